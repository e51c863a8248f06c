<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LastPage.aspx.cs" Inherits="WeeklyPollDemoWebApps.LastPage" %>
<html>
<head><title>Last Page</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pn1" runat="server" />
    </form>
</body>
</html>
