<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AJAXSessionCheck.aspx.cs" Inherits="WeeklyPollDemoWebApps.AJAXSessionCheck" %>
<html>
<head><title>AJAX Session Check</title></head>
<body>
    <form id="form1" runat="server">
        <input type="button" value="Insert item in session (AJAX)" onclick="WeeklyPollDemoWebApps.AJAXSessionCheck.InsertItemInSession();" />
        <input type="button" value="Do nothing (AJAX)" onclick="WeeklyPollDemoWebApps.AJAXSessionCheck.DoNothing();" />
        <br />
        <asp:Button ID="Button1" runat="server" Text="Store SomeVal" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="Show SomeValue" OnClick="Button2_Click" />
        <asp:Label ID="Label1" runat="server" />
        <br />
        <asp:Button ID="Button3" runat="server" Text="Show server time" OnClick="Button3_Click" />
        <asp:Label ID="Label2" runat="server" />
        <br />
        <asp:Button ID="Button4" runat="server" Text="Sign in DemoUser" OnClick="Button4_Click" />
    </form>
</body>
</html>
