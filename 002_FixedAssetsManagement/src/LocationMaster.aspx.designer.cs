namespace FixedAssetsManagement
{
    public partial class LocationMaster
    {
        protected global::AISWebCommon.AisControls.AisButton cmdNew;
        protected global::AISWebCommon.AisControls.AisButton cmdRefresh;
        protected global::System.Web.UI.WebControls.GridView maingrida;
    }
}
