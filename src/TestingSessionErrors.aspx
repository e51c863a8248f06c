<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestingSessionErrors.aspx.cs" Inherits="WeeklyPollDemoWebApps.TestingSessionErrors" %>
<html>
<head><title>Testing Session Errors</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Read UserName from session" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="Perform a forbidden operation" OnClick="Button2_Click" />
        <asp:Button ID="Button3" runat="server" Text="Divide by zero" OnClick="Button3_Click" />
        <asp:Button ID="Button4" runat="server" Text="Open database BABA" OnClick="Button4_Click" />
    </form>
</body>
</html>
