namespace FixedAssetsManagement
{
    public partial class TrasectionForm
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager SMTrans;
        protected System.Web.UI.UpdatePanel upTrans;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
