/*
 * Adds a raw HTML checkbox literal to panel pn1 on each load. The checkbox is marked checked when
 * isChecked is true, which here it always is.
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
    public partial class LastPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            bool isChecked = true;

            Literal li1= new Literal();
            li1.Text = "<input type=\"checkbox\" " + (isChecked ? "Checked" : string.Empty )+"/>";
            pn1.Controls.Add(li1);
            pn1.DataBind();
        }
    }
}
