namespace FixedAssetsManagement
{
    public partial class frmimport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager scriptmanager;

        protected global::System.Web.UI.WebControls.FileUpload fileupload;

        protected global::System.Web.UI.WebControls.Button btnvalidate;

        protected global::System.Web.UI.WebControls.Button btnsvdb;

        protected global::System.Web.UI.WebControls.Button btncncl;

        protected global::System.Web.UI.WebControls.Button btnupload;

        protected global::System.Web.UI.WebControls.GridView gv_GridView;

        protected global::System.Web.UI.WebControls.GridView GridCol;
    }
}
