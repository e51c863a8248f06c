namespace WeeklyPollDemoWebApps
{
    public partial class GridViewDelima
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView gvProducts;
    }
}
