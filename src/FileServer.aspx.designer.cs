namespace WeeklyPollDemoWebApps
{
    public partial class FileServer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
