namespace FixedAssetsManagement
{
    public partial class AssetManagement
    {
        protected global::System.Web.UI.WebControls.LinkButton cmdimport;
        protected global::System.Web.UI.WebControls.LinkButton cmdNew;
        protected global::System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected global::System.Web.UI.WebControls.Label lblexport;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
        protected global::System.Web.UI.WebControls.GridView maingrida;
    }
}
