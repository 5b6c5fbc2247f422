namespace FixedAssetsManagement
{
    public partial class AssetForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.TextBox txtDescription;
        protected global::System.Web.UI.WebControls.DropDownList ddItem;
        protected global::System.Web.UI.WebControls.TextBox txtModelNo;
        protected global::System.Web.UI.WebControls.TextBox txtSerial;
        protected global::System.Web.UI.WebControls.TextBox txtMake;
        protected global::System.Web.UI.WebControls.TextBox txtBatchNo;
        protected global::System.Web.UI.WebControls.TextBox txtOurTag;
        protected global::System.Web.UI.WebControls.TextBox txtCost;
        protected global::System.Web.UI.WebControls.TextBox txtLife;
        protected global::System.Web.UI.WebControls.TextBox txtCostAfterLife;
        protected global::System.Web.UI.WebControls.TextBox txtCostingDate;
        protected global::System.Web.UI.WebControls.DropDownList ddLocation;
        protected global::System.Web.UI.WebControls.TextBox txtReason;
        protected global::System.Web.UI.WebControls.GridView gvLocations;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
