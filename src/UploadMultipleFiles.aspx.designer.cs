namespace WeeklyPollDemoWebApps
{
    public partial class UploadMultipleFiles
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button Btn_Upload;
    }
}
