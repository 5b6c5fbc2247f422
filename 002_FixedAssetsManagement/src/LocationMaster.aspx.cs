/*
 * Lists locations in a grid and deletes the checked rows. LoadData binds
 * clsLocationMasterNew.GetAllLocationNew on the first request, on refresh and after a delete, and
 * paging rebinds the same source. The new button asks the browser to run LocationTrans with an
 * empty argument.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AISWebCommon;
using AISWebCommon.AisControls;

namespace FixedAssetsManagement
{
    public partial class LocationMaster : System.Web.UI.Page
    {
        System.Data.Common.DbConnection conn;
        protected void Page_Load(object sender, EventArgs e)
        {
            conn = Common.GetConnection("conn");
            if (this.IsPostBack == false)
            {
                LoadData();
            }
        }

        protected void cmdNew_Click(object sender, EventArgs e)
        {
            // The script runs in the browser after the postback that handled the click.
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "", "JavaScript:LocationTrans(\"\");", true);
        }

        protected void cmdRefresh_Click(object sender, EventArgs e)
        {
            LoadData();
        }


        private void LoadData()
        {
            maingrida.DataSource = clsLocationMasterNew.GetAllLocationNew(conn);
            maingrida.DataBind();
        }

        protected void LocationGrid_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void LoadLocation(String FACODE)
        {
        }

        protected void cmdLoadTr_Click(object sender, EventArgs e)
        {

        }

        protected void cmdOpen_Click(object sender, EventArgs e)
        {

        }





        protected void cmdDelete_Click(object sender, EventArgs e)
        {

        }



        protected void cmdDelete_Click1(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// The grid keeps no data source between requests, so the full list is fetched again for
        /// the new page.
        /// </summary>
        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            maingrida.PageIndex = e.NewPageIndex;
            maingrida.DataSource = clsLocationMasterNew.GetAllLocationNew(conn);
            maingrida.DataBind();
        }



        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Only rows on the current grid page are visited, so checked rows are deleted one page at
        /// a time.
        /// </summary>
        protected void cmddelete_Click2(object sender, EventArgs e)
        {
            foreach (GridViewRow gr in maingrida.Rows)
            {

                // The row template must hold a CheckBox with ID check; if FindControl finds none,
                // chk is null and reading Checked throws.
                CheckBox chk = (CheckBox)gr.FindControl("check");

                if (chk.Checked == true)
                {
                    // The first cell must hold the location code as plain text. Each checked row
                    // gets its own delete through Common.AisExecuteQuery rather than conn, with
                    // single quotes in the code doubled.
                    Common.AisExecuteQuery("Delete from ERP_FA_LocationMasterNew where acode='" + gr.Cells[0].Text.Replace("'", "''") + "'");
                }
            }
            // Rebinding afterwards drops the deleted rows from the grid.
            LoadData();
        }
    }
}
