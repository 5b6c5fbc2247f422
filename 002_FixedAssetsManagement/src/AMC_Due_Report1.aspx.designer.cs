namespace FixedAssetsManagement
{
    public partial class AMC_Due_Report1
    {
        protected System.Web.UI.WebControls.Label lblexport;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.WebControls.DropDownList days;
        protected System.Web.UI.WebControls.TextBox txtFromDate;
        protected AjaxControlToolkit.CalendarExtender txtFromDate_CalendarExtender;
        protected System.Web.UI.WebControls.TextBox txtToDate;
        protected AjaxControlToolkit.CalendarExtender txtToDate_CalendarExtender;
        protected System.Web.UI.WebControls.Button btnShow;
        protected System.Web.UI.WebControls.GridView maingrida;
    }
}
