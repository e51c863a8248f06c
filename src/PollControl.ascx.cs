/*
 * Loads the weekly poll through a client callback. Page load registers a CallServer script that
 * fires 100 ms after it runs. The callback returns either the voting table or the results table. A
 * vote arrives as "questionId:choiceId", is counted in the database and sets a one-minute
 * PollCookie; while that cookie is sent, the callback returns results instead of the form.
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
    public partial class PollControl : System.Web.UI.UserControl, ICallbackEventHandler
    {

        #region Page Event

        protected void Page_Load(object sender, EventArgs e)
        {
            RegisterCallbacks();
        }

        #endregion

        #region CallBack Registeration

        private void RegisterCallbacks()
        {

            string cbReference = this.Page.ClientScript.GetCallbackEventReference(this,
                "arg", "ReceiveServerData", "context");

            string callbackScript = string.Empty;

            // The check keeps the script block from being emitted again when the key is already
            // registered on the page.
            if (!(this.Page.ClientScript.IsClientScriptBlockRegistered("CallServer")))
            {
                // The setTimeout call invokes CallServer without an argument, so that first
                // request loads the poll rather than casting a vote.
                callbackScript = " function CallServer(arg,context) { "

                    + cbReference
                    + "} window.setTimeout(CallServer,100); ";

                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "CallServer",
                                callbackScript, true);
            }
        }

        #endregion

        #region ICallback Method

        public string GetCallbackResult()
        {

            string returnValue = string.Empty;

            // Create an instance of the IPoll.
            IPoll poll = new WeeklyPoll();

            // Check if the cookie exists.
            if (DoesCookieExists())
            {
                returnValue = poll.GetStats();
            }
            else
            {
                returnValue = poll.Create();
            }

            return returnValue;
        }

        bool DoesCookieExists()
        {
            if (Request.Cookies["PollCookie"] != null)
                return true;
            else
                return false;
        }

        void CreatePollCookie()
        {
            // Create a new cookie instance.
            HttpCookie cookie = new HttpCookie("PollCookie");
            cookie.Value = "PollCookie";

            // Make this cookie expire in 1 minute.
            cookie.Expires = DateTime.Now.AddMinutes(1);

            // Attach it to the user browser.
            Response.Cookies.Add(cookie);
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            string[] strArr = eventArgument.Split(':');

            // Arguments without a colon, such as an empty one, are ignored. For "3:7", choice 7 of
            // question 3 gets one more vote. A non-numeric part makes int.Parse throw.
            if (strArr.Length > 1)
            {
                // Update the database.
                PollQuestion.Update(int.Parse(strArr[0]), int.Parse(strArr[1]));

                // Create the new cookie.
                CreatePollCookie();
            }
        }

        #endregion
    }
}
