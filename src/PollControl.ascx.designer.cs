namespace WeeklyPollDemoWebApps
{
    public partial class PollControl
    {
        protected global::System.Web.UI.WebControls.Substitution sub2;
    }
}
