/*
 * Shows assets in a paged grid, filtered by a location drop-down and an item drop-down. Each
 * request sets each list's Enabled from its All radio button. getQuery then turns the enabled
 * lists' chosen values into a where clause plus an optional order by. Rows are cached in
 * Session["data"]: Show clears the cache so showData runs a new query, while paging and the
 * DataBound handler reuse it. The first load fills both lists and binds every asset ordered by
 * icode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;
using System.Data.Common;
using System.Data;
using AjaxControlToolkit;
using SomeVBFunctions;
using Microsoft.VisualBasic;  

namespace FixedAssetsManagement
{
    public partial class UsageEntry : System.Web.UI.Page
    {
       
        /// <summary>
        /// Rows bound in this request; null until loadData or showData assigns it.
        /// </summary>
        private DataTable table;

        string query;
        DbConnection conn;

        protected void Page_Load(object sender, EventArgs e)
        {
            conn = Common.GetConnection("conn");

            // Enabled is set from the radios on every request, before any handler calls getQuery,
            // because getQuery branches on Enabled rather than on the radios.
            if (rbAll.Checked == true)
                ddlocation.Enabled = false;
            else
                ddlocation.Enabled = true;
            if (rbAllItem.Checked == true)
                ddItems.Enabled = false;
            else
                ddItems.Enabled = true;

            if (IsPostBack == false)
            {
                addLocations();
                addItem();
                loadData();
            }
            rbAll.Attributes["onclick"] = "GetSelection('" + rbAll.ClientID + "')";
            rbSelect.Attributes["onclick"] = "GetSelection('" + rbSelect.ClientID + "')";
            rbAllItem.Attributes["onclick"] = "GetItemSelection('" + rbAllItem.ClientID + "')";
            rbSelectItem.Attributes["onclick"] = "GetItemSelection('" + rbSelectItem.ClientID + "')";
        }

        public void loadData()
        {
            // The first load applies no filter, only an ordering by icode.
            query = " order by icode";
            table = clsFixedAssets.getQueryforAsset(query, conn, null);
            maingrida.DataSource = table;
            maingrida.DataBind();
            // The unfiltered rows are cached, so paging before the first Show pages through all
            // assets.
            Session["data"] = table;
        }
        
        public void addItem()
        {
            DataTable dt = clsFixedAssets.GetDistinctAsset(conn, null);
            ddItems.DataSource = dt;
            ddItems.DataBind();
            // Index 0 is this placeholder, which is why getQuery counts only SelectedIndex > 0 as
            // a real choice.
            ddItems.Items.Insert(0, "Select Item");
        }

        public void addLocations()
        {
            DataTable dt = clsLocationMasterNew.GetAllLocationNew(conn, null);
            ddlocation.DataSource = dt;
            ddlocation.DataBind();
            ddlocation.Items.Insert(0, "Select Location");
        }

        /// <summary>
        /// Builds the filter from the lists. For example, with only location enabled and value L'1
        /// chosen, it returns " where CURRLOCCODE = 'L''1' ". With no filter and location sorting
        /// checked, it returns " order by CURRLOCCODE".
        /// </summary>
        public string getQuery()
        {
          
            string ls_query = "";
            // Single quotes are doubled so each value stays inside its quoted SQL literal.
            string ls_location = Common.MyCStr(ddlocation.SelectedValue).Replace("'", "''");
            string ls_item = ddItems.SelectedValue.Replace("'", "''");

            if (ddlocation.Enabled == true && ddItems.Enabled == false && ddlocation.SelectedIndex > 0)
                ls_query = " where CURRLOCCODE = '" + ls_location + "' ";
            else if (ddItems.Enabled == true && ddlocation.Enabled == false && ddItems.SelectedIndex > 0)
                ls_query = " where icode = '" + ls_item + "' ";
            else if (ddItems.Enabled == true && ddlocation.Enabled == true && ddlocation.SelectedIndex > 0 && ddItems.SelectedIndex > 0)
                ls_query = " where CURRLOCCODE = '" + ls_location + "' and icode = '" + ls_item + "' ";
            else if (ddItems.Enabled == true && ddlocation.Enabled == true && (ddlocation.SelectedIndex > 0 || ddItems.SelectedIndex > 0))
            {
                // Reached when both lists are enabled but only one has a choice, since both chosen
                // is handled above; so only one of these two ifs matches.
                if (ddlocation.SelectedIndex > 0)
                    ls_query = " where CURRLOCCODE = '" + ls_location + "' ";
                if (ddItems.SelectedIndex > 0)
                    ls_query = " where icode = '" + ls_item + "' ";
            }
            else
                ls_query = "";

            // Only location sorting appends a clause; sortByItem adds nothing here.
            if (sortByLoc.Checked == true)
                ls_query += " order by CURRLOCCODE";
            return ls_query;
        }

        protected void showData()
        {
            // A null cache means Show was pressed, so the current filters are applied; otherwise
            // the stored rows are reused.
            if (Session["data"] == null)
            {
                query = getQuery();
                table = clsFixedAssets.getQueryforAsset(query, conn, null);
                Session["data"] = table;
            }
            else
            {

                table = (DataTable)Session["data"];
            }
            maingrida.DataSource = table;
            maingrida.DataBind();
        }

        protected void cmdShow_Click(object sender, EventArgs e)
        {
            // Dropping the cache forces showData to rebuild the query from the current selections.
            Session["data"] = null;
            showData();
        }

        protected void gvLocation_DataBound(object sender, EventArgs e)
        {
            // Binds from cache or query when this request has not loaded table yet.
            if (table == null)
                showData();

        }

        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The page is set before rebinding; showData reuses the cached rows, so paging keeps
            // the last filter.
            maingrida.PageIndex = e.NewPageIndex;
            showData();
        }

        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
