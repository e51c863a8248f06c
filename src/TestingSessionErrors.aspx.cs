/*
 * Each button raises an exception to exercise the global error page: a missing session user name,
 * a denied operation, a divide-by-zero and a failed database connection. Each message marks its
 * advice with <res> tags, which the error table turns into a styled span.
 */
using System;
using System.Data.SqlClient;

namespace WeeklyPollDemoWebApps
{
    public partial class TestingSessionErrors : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            GetObjectFromSession();
        }

        /// <summary>
        /// Throws when the session has no UserName. The two-argument ArgumentNullException takes
        /// the parameter name first, so "UserName is null" is appended to the shown message.
        /// </summary>
        string GetObjectFromSession()
        {
            // check if the object exists.
            if (Session["UserName"] == null)
                throw new ArgumentNullException("UserName is null", 
                    "UserName is null. Your session has expired. <res> Please log on to the system to start a new session </res>");
            
            // Cast and return the value.
            return Session["UserName"] as string;
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            throw new InvalidOperationException("You can not allowed to perform this operation. <res> Please check with your system administrator for your rights </res>");

        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            throw new DivideByZeroException("Divide by Zero Error. <res> You are trying to divide a number by zero </res>");
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            string connectionString = "Server=localhost;Database=BABA;Trusted_Connection=true";

            SqlConnection con = null;
             try
            {
                con = new SqlConnection(connectionString);
                con.Open();
            }
            catch
            {
                // Replaces whatever the connection attempt threw, so the original exception does
                // not reach the error page.
                throw new ArgumentNullException("The database does not exist. <res> Please make sure the database you are trying to connect exists. </res>");
            }
            finally
            {
                con.Close();
            }
        }
    }
}
