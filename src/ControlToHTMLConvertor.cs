/*
 * Renders any server control to its HTML markup by writing it through an HtmlTextWriter backed by
 * an in-memory StringWriter.
 */
using System.Web.UI;
using System.IO;

namespace WeeklyPollDemoWebApps
{
    public class ControlToHTMLConvertor
    {
        public static string ConvertControlToHTML(Control control)
        {
            StringWriter strWrite = new StringWriter();

            HtmlTextWriter htmlWriter = new HtmlTextWriter(strWrite);

            control.RenderControl(htmlWriter);

            return strWrite.ToString();
        }
    }
}
