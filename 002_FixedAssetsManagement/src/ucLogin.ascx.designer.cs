namespace FixedAssetsManagement
{
    public partial class ucLogin
    {
        protected global::AISWebCommon.AisControls.AisWebTextBox txtUserName;
        protected global::AISWebCommon.AisControls.AisWebTextBox txtPWD;
        protected global::System.Web.UI.WebControls.Button btnLogin;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    }
}
