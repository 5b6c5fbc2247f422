using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;
using System.Data.Common;

namespace FixedAssetsManagement
{
    /// <summary>
    /// The new-location popup that LocationMaster opens.
    /// </summary>
    public partial class LocationForm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack == false)
            {
                SetFocus(txtName);
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            DbConnection conn = Common.GetConnection("conn");
            try
            {
                clsLocationMasterNew.SaveLocation(txtName.Text.Trim(), conn, null);
            }
            finally { conn.Close(); }
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:alert(\"Data Saved Successfully.\");if(window.opener){window.opener.location.href=window.opener.location.href;}close();", true);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:close();", true);
        }
    }
}
