/*
 * Handles unhandled request errors for the whole application. It writes a stylesheet link and an
 * error table built from the last exception into the response, then clears the error.
 */
using System;
using System.Web;

namespace WeeklyPollDemoWebApps
{
    public class Global : System.Web.HttpApplication
    {
        #region Application Events

        protected void Application_Start(object sender, EventArgs e)
        {

        }
        #endregion

        protected void Application_End(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // Get the reference of the HttpContext.
            HttpContext ctx = HttpContext.Current;

            // Get the last server error.
            Exception ex = ctx.Server.GetLastError();


            Response.Write("<link href=\"Stylesheet1.css\" rel=\"stylesheet\" type=\"text/css\" />");
            Response.Write(TableHelper.GenerateErrorTable(ex));

            // Clearing the error stops ASP.NET from showing its default error page, so the written
            // table is what the user sees.
            ctx.Server.ClearError();



        }
    }
}
