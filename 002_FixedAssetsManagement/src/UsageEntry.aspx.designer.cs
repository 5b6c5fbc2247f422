namespace FixedAssetsManagement
{
    public partial class UsageEntry
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton3;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton4;
        protected global::System.Web.UI.WebControls.RadioButton rbAll;
        protected global::System.Web.UI.WebControls.RadioButton rbSelect;
        protected global::System.Web.UI.WebControls.DropDownList ddlocation;
        protected global::System.Web.UI.WebControls.Button cmdShow;
        protected global::System.Web.UI.WebControls.RadioButton rbAllItem;
        protected global::System.Web.UI.WebControls.RadioButton rbSelectItem;
        protected global::System.Web.UI.WebControls.DropDownList ddItems;
        protected global::System.Web.UI.WebControls.RadioButton sortByItem;
        protected global::System.Web.UI.WebControls.RadioButton sortByLoc;
        protected global::System.Web.UI.WebControls.GridView maingrida;
    }
}
