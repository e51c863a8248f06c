<%@ Page Language="C#" %>
<%@ Register Src="~/PollControl.ascx" TagPrefix="uc" TagName="PollControl" %>
<html>
<head>
    <title>Weekly Poll</title>
    <link href="Stylesheet1.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <uc:PollControl ID="PollControl1" runat="server" />
    </form>
</body>
</html>
