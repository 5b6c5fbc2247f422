namespace FixedAssetsManagement
{
    public partial class FA_workingDetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label lblItem;
        protected global::System.Web.UI.WebControls.TextBox txtItem;
        protected global::System.Web.UI.WebControls.Label lblLocation;
        protected global::System.Web.UI.WebControls.TextBox txtLocation;
        protected global::System.Web.UI.WebControls.Label lblregno;
        protected global::System.Web.UI.WebControls.TextBox txtregno;
        protected global::System.Web.UI.WebControls.ImageButton btnshow;
        protected global::System.Web.UI.WebControls.Label lblage;
        protected global::System.Web.UI.WebControls.TextBox txtage;
        protected global::System.Web.UI.WebControls.Label lblpatname;
        protected global::System.Web.UI.WebControls.TextBox txtpatName;
        protected global::System.Web.UI.WebControls.Label lblroomno;
        protected global::System.Web.UI.WebControls.TextBox txtroomNo;
        protected global::System.Web.UI.WebControls.Label lblsex;
        protected global::System.Web.UI.WebControls.TextBox txtsex;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::AjaxControlToolkit.CalendarExtender txtFrom_CalendarExtender;
        protected global::System.Web.UI.WebControls.TextBox txtFromHH;
        protected global::System.Web.UI.WebControls.TextBox txtFromMM;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtto;
        protected global::AjaxControlToolkit.CalendarExtender txtto_CalendarExtender;
        protected global::System.Web.UI.WebControls.TextBox txtToHH;
        protected global::System.Web.UI.WebControls.TextBox txtToMM;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.Label lbluser;
        protected global::System.Web.UI.WebControls.TextBox txtuser;
        protected global::System.Web.UI.WebControls.Label lblremarks;
        protected global::System.Web.UI.WebControls.TextBox txtremarks;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    }
}
