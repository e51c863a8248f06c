<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="WeeklyPollDemoWebApps._Default" %>
<html>
<head><title>Connection Check</title></head>
<body>
    <form id="form1" runat="server">
        <input type="button" value="Check connection" onclick="CallServer('', '');" />
        <span id="status"></span>
    </form>
    <script type="text/javascript">
        function ReceiveServerData(arg, context) {
            document.getElementById('status').innerHTML = arg;
        }
    </script>
</body>
</html>
