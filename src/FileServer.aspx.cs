using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace WeeklyPollDemoWebApps
{
    public partial class FileServer : System.Web.UI.Page
    {
        /// <summary>
        /// Saves every file posted to this page; UploadMultipleFiles posts its files here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The folder and file name are joined by plain concatenation, so the setting must end
            // with a path separator.
            string directory = System.Configuration.ConfigurationManager.AppSettings["UploadFolder"];

            // Get all the file names.
            string[] keys = Request.Files.AllKeys;

            // Loop through each file; a name may be posted with several files.
            for (int i = 0; i < keys.Length; i++)
            {
                // Get the posted file.
                HttpPostedFile file = Request.Files[i];

                // Save it to local directory.
                file.SaveAs(directory + Path.GetFileName(file.FileName));
            }
        }
    }
}
