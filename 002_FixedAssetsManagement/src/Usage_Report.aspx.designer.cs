namespace FixedAssetsManagement
{
    public partial class Usage_Report
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label lblexport;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton1;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton2;
        protected global::System.Web.UI.WebControls.DropDownList days;
        protected global::System.Web.UI.WebControls.TextBox txtFromDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.TextBox txtToDate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.RadioButton rdbAllLocation;
        protected global::System.Web.UI.WebControls.RadioButton rdbSelectedLocation;
        protected global::System.Web.UI.WebControls.DropDownList ddLocation;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.RadioButton rdbAllItem;
        protected global::System.Web.UI.WebControls.RadioButton rdbSelectedItem;
        protected global::System.Web.UI.WebControls.DropDownList ddItems;
        protected global::System.Web.UI.WebControls.GridView maingrida;
    }
}
