<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FileServer.aspx.cs" Inherits="WeeklyPollDemoWebApps.FileServer" %>
<html>
<head><title>File Server</title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
