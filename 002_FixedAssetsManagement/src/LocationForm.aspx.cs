/*
 * Popup that adds a location. Save passes the trimmed name to clsLocationMasterNew.SaveLocation,
 * which stores it under the next LC0 code. A script then alerts, reloads the opener and closes the
 * window; Cancel only closes it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;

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
            // A null transaction is passed, so the code lookup and the insert run as separate
            // statements.
            clsLocationMasterNew.SaveLocation(txtName.Text.Trim(), Common.GetConnection("conn"), null);
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:alert(\"Data Saved Successfully.\");if(window.opener){window.opener.location.href=window.opener.location.href;}close();", true);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:close();", true);
        }
    }
}
