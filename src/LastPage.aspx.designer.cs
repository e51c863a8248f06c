namespace WeeklyPollDemoWebApps
{
    public partial class LastPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pn1;
    }
}
