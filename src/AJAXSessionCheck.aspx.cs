/*
 * Demonstrates session and login behavior. AjaxPro exposes an empty method and a method that
 * writes a string into session state to client script. Postback buttons write to session, read it
 * back into Label1, stamp the time into Label2 and issue a forms authentication cookie.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxPro;

namespace WeeklyPollDemoWebApps
{
    public partial class AJAXSessionCheck : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
             // Registration emits the AjaxPro client proxy script, which client code needs in
             // order to call the methods marked AjaxMethod.
             AjaxPro.Utility.RegisterTypeForAjax(typeof(AJAXSessionCheck));
        }

        [AjaxPro.AjaxMethod]
        public void DoNothing()
        {          
        }

        [AjaxPro.AjaxMethod]
        public void InsertItemInSession()
        {
            // Button2_Click reads this same key back.
            HttpContext.Current.Session["SomeValue"] = "Hello World";
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Session["SomeVal"] = "Hello World";
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            string myValue  = string.Empty;

            // Label1 shows an empty string when the key is absent.
            if (Session["SomeValue"] != null)
            {
                myValue = (string)Session["SomeValue"];
            }

            Label1.Text = myValue;
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            Label2.Text = DateTime.Now.ToLongTimeString();
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            // Passing false makes the authentication cookie non-persistent, so it lasts only for
            // the browser session.
            FormsAuthentication.SetAuthCookie("DemoUser", false);
        }
    }
}
