/*
 * Uploads files through a client callback. The callback argument holds file paths separated by
 * "|". The server posts each path's file to the FileServer page with WebClient, then answers
 * "Completed!". WebClient reads the paths from the web server's own file system, not from the
 * browser.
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
    public partial class UploadMultipleFiles : System.Web.UI.Page,ICallbackEventHandler
    {

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            RegisterCallbacks();
        }

        #endregion


        #region CallBback registeration code

        private void RegisterCallbacks()
        {

            string cbReference = this.Page.ClientScript.GetCallbackEventReference(this,
                "arg", "ReceiveServerData", "context");

            string callbackScript = string.Empty;

            if (!(this.Page.ClientScript.IsClientScriptBlockRegistered("CallServer")))
            {
                callbackScript = " function CallServer(arg,context) { "

                    + cbReference
                    + "} ";

                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "CallServer",
                                callbackScript, true);
            }
        }

        protected void Btn_Upload_Click(object sender, EventArgs e)
        {

        }

        #endregion


        #region Implementation of ICallbackEventHandler

        public string GetCallbackResult()
        {
            return "Completed!";
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // TrimEnd drops a trailing separator, so "a.txt|b.txt|" yields two names rather than
            // an empty third. An empty argument still yields one empty name.
            string[] fileNames = eventArgument.TrimEnd('|').Split('|');

            System.Net.WebClient client = new System.Net.WebClient();

            foreach (string fileName in fileNames)
            {
                // Each call blocks until FileServer responds, so the files are sent one after
                // another.
                client.UploadFile("http://localhost:1566/FileServer.aspx", "POST", fileName);
            }
        } 
        #endregion
    }
}
