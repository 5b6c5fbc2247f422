namespace FixedAssetsManagement
{
    public partial class UsageSummaryReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
