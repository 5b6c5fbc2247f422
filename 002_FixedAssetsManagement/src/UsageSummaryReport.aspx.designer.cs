namespace FixedAssetsManagement
{
    public partial class UsageSummaryReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.GridView gvSummary;
    }
}
