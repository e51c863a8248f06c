<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PollControl.ascx.cs" Inherits="WeeklyPollDemoWebApps.PollControl" %>
<asp:Substitution ID="sub2" runat="server" />
<div id="pollArea"></div>
<script type="text/javascript">
    var voted = false;

    // Shows the poll or its totals; after a vote it asks once more, as the vote's cookie counts from the next request on.
    function ReceiveServerData(arg, context) {
        document.getElementById('pollArea').innerHTML = arg;
        if (voted) {
            voted = false;
            CallServer('', '');
        }
    }

    // Sends the checked choice's id (questionId:choiceId).
    function vote() {
        var choices = document.getElementsByName('pollChoiceRadio');
        for (var i = 0; i < choices.length; i++) {
            if (choices[i].checked) {
                voted = true;
                CallServer(choices[i].id, '');
            }
        }
    }
</script>
