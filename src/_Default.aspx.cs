/*
 * Reports through a client callback whether the server can reach the internet. The callback
 * downloads a fixed public web page and answers "Connected" if any bytes came back, otherwise "Not
 * Connected". The callback argument is ignored.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WeeklyPollDemoWebApps
{
    public partial class _Default : System.Web.UI.Page, ICallbackEventHandler
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RegisterCallbacks();
        }


        #region ICallbackEvent Methods

        public string GetCallbackResult()
        {
            if (CanDownloadData())
                return "Connected";
            else
                return "Not Connected";

        }

        bool CanDownloadData()
        {
            System.Net.WebClient wc = new System.Net.WebClient();

            byte[] data = null;
            // Any download failure is swallowed, which leaves data null and the result "Not
            // Connected". The call holds up the callback until it succeeds or fails.
            try
            {
                data = wc.DownloadData("http://www.google.com");
            }
            catch (Exception)
            {
            }

            // An empty response also counts as not connected.
            if (data != null && data.Length > 0)
                return true;
            else
                return false;

        }

        #endregion

        private void RegisterCallbacks()
        {

            string cbReference = ClientScript.GetCallbackEventReference(this,
                "arg", "ReceiveServerData", "context");

            string callbackScript = string.Empty;

            if (!(ClientScript.IsClientScriptBlockRegistered("CallServer")))
            {
                callbackScript = " function CallServer(arg,context) { "

                    + cbReference
                    + "}";

                ClientScript.RegisterClientScriptBlock(GetType(), "CallServer",
                                callbackScript, true);
            }
        }


        public void RaiseCallbackEvent(string eventArgument)
        {
        }
    }
}
