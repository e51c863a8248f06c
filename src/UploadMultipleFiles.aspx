<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UploadMultipleFiles.aspx.cs" Inherits="WeeklyPollDemoWebApps.UploadMultipleFiles" %>
<html>
<head><title>Upload Multiple Files</title></head>
<body>
    <form id="form1" runat="server">
        <p>Paths of files on the server's machine:</p>
        <input type="text" name="filePath" size="60" /><br />
        <input type="text" name="filePath" size="60" /><br />
        <input type="text" name="filePath" size="60" /><br />
        <asp:Button ID="Btn_Upload" runat="server" Text="Upload" OnClick="Btn_Upload_Click" OnClientClick="upload(); return false;" />
        <span id="result"></span>
    </form>
    <script type="text/javascript">
        // Joins the filled paths as path|path| and sends them to the server.
        function upload() {
            var inputs = document.getElementsByName('filePath'), paths = '';
            for (var i = 0; i < inputs.length; i++) {
                if (inputs[i].value) paths += inputs[i].value + '|';
            }
            CallServer(paths, '');
        }

        function ReceiveServerData(arg, context) {
            document.getElementById('result').innerHTML = arg;
        }
    </script>
</body>
</html>
