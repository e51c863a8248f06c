<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GridViewDelima.aspx.cs" Inherits="WeeklyPollDemoWebApps.GridViewDelima" %>
<html>
<head><title>Products</title></head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="gvProducts" runat="server" AllowPaging="true" PageSize="5" OnPageIndexChanging="gvProducts_PageIndexChanging" />
    </form>
</body>
</html>
