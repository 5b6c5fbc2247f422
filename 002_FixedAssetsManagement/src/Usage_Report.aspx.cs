/*
 * Produces a usage report filtered by date range, location and item, shown in a paged grid and
 * exportable as a file. Every request sets each drop-down's Enabled from its All radio and refills
 * the date boxes from the days preset. It then calls loadData, so the grid is requeried each time
 * rather than cached. GetQuery yields an and-clause that clsUserTR.GetUsageReport receives
 * together with the parsed from and to dates. With Export=Yes, ExportData_Click runs the same
 * query and writes the rows as an attachment before the grid is loaded.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;
using System.Data.Common;
using System.Data;
using System.Text;


namespace FixedAssetsManagement
{
    public partial class Usage_Report : System.Web.UI.Page
    {
        /// <summary>
        /// Trimmed Export query string value; only "Yes" starts an export.
        /// </summary>
        private string isExport;
        /// <summary>
        /// Trimmed Type query string value; only "Excel" and "Word" set a content type and file
        /// name.
        /// </summary>
        private string type;
        private string query;
        /// <summary>
        /// Parsed from the date boxes by loadData and ExportData_Click just before each report
        /// query.
        /// </summary>
        DateTime fromDate;
        DateTime toDate;
        private DataTable table;
        DbConnection conn;

        protected void Page_Load(object sender, EventArgs e)
        {
            conn = Common.GetConnection("conn");
            // Enabled is set before GetQuery runs later in this request, because GetQuery branches
            // on Enabled rather than on the radios.
            if (rdbAllLocation.Checked == true)
                ddLocation.Enabled = false;
            else
                ddLocation.Enabled = true;
            if (rdbAllItem.Checked == true)
                ddItems.Enabled = false;
            else
                ddItems.Enabled = true;

            // Lists are filled only on first load; their items then persist through view state, so
            // the user's selection is kept.
            if (IsPostBack == false)
            {
                addItem();
                addLocations();
                SetFocus(days);
            }

             

            // Preset by index: 0 is today to today, 1 is yesterday to today, 2 starts seven days
            // back, and 3 starts one month back, each ending today. Because this runs on every
            // request, a preset replaces any typed dates.
            if (days.SelectedIndex == 0)
            {
                txtFromDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").ToShortDateString();
                txtToDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").ToShortDateString();
            }
            else if (days.SelectedIndex == 1)
            {
                txtFromDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").AddDays(-1).ToShortDateString();
                txtToDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").ToShortDateString();
            }
            else if (days.SelectedIndex == 2)
            {

                txtFromDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").AddDays(-7).ToShortDateString();
                txtToDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").ToShortDateString();
            }
            else if (days.SelectedIndex == 3)
            {

                txtFromDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").AddMonths(-1).ToShortDateString();
                txtToDate.Text = Common.MyCDate(DateTime.Now, "dd/MMM/yyyy").ToShortDateString();
            }
            else
            {
                // Index 4 or higher leaves the typed dates as entered and enables both boxes for
                // manual entry.
                txtFromDate.Enabled = true;
                txtToDate.Enabled = true;

            }

            // Each radio calls a client-side function with its own ClientID, so the script knows
            // which button was clicked.
            rdbAllItem.Attributes["onclick"] = "GetItemSelection('" + rdbAllItem.ClientID + "')";
            rdbSelectedItem.Attributes["onclick"] = "GetItemSelection('" + rdbSelectedItem.ClientID + "')";
            rdbAllLocation.Attributes["onclick"] = "GetLocationSelection('" + rdbAllLocation.ClientID + "')";
            rdbSelectedLocation.Attributes["onclick"] = "GetLocationSelection('" + rdbSelectedLocation.ClientID + "')";

            isExport = Common.MyCStr(Request.QueryString["Export"]).Trim();
            type = Common.MyCStr(Request.QueryString["Type"]).Trim();
            // The export runs before loadData. When it finds rows, Response.End stops the request,
            // so the grid load below never runs.
            if (isExport == "Yes")
            {
                
                    ExportData_Click(type);
            }
            SetFocus(days);
            // loadData runs on every request, so the grid always reflects the filters as they
            // stand.
            loadData();
        }

        public void addLocations()
        {
            DataTable dt = clsLocationMasterNew.GetAllLocationNew(conn, null);
            ddLocation.DataSource = dt;
            ddLocation.DataBind();
            // Index 0 is this placeholder, so GetQuery treats only SelectedIndex > 0 as a choice.
            ddLocation.Items.Insert(0, "Select Location");
        }
        public void addItem()
        {
            DataTable dt = clsFixedAssets.GetDistinctAsset(conn, null);
            ddItems.DataSource = dt;
            ddItems.DataBind();
            ddItems.Items.Insert(0, "Select Item");
        }
        /// <summary>
        /// Returns a clause starting with " and ", or an empty string when no filter applies. For
        /// example, with only items enabled and A1 chosen, it gives " and icode = 'A1'". When both
        /// lists are enabled, a clause is built only if both have a choice, and the location is
        /// then matched by its display text against locname.
        /// </summary>
        public string GetQuery()
        {
            string lstrqry = "";

            if (ddLocation.Enabled == true && ddItems.Enabled == false && ddLocation.SelectedIndex > 0)
            {
                lstrqry = " and currloccode = '" + ddLocation.SelectedValue.Replace("'", "''") + "'";

            }
            else if (ddItems.Enabled == true && ddLocation.Enabled == false && ddItems.SelectedIndex > 0)
                lstrqry = " and icode = '" + ddItems.SelectedValue.Replace("'", "''") + "'";
            else if (ddItems.Enabled == true && ddItems.SelectedIndex > 0 && ddLocation.Enabled == true && ddLocation.SelectedIndex > 0)
                lstrqry = " and locname = '" + ddLocation.SelectedItem.Text.Replace("'", "''") + "' and icode = '" + ddItems.SelectedValue.Replace("'", "''") + "'";

            return lstrqry;


        }
        public void loadData()
        {
 
            string query = GetQuery();
            // Dates are read from the boxes after Page_Load has applied the days preset.
            fromDate = Common.MyCDate(txtFromDate.Text);
            toDate = Common.MyCDate(txtToDate.Text);
            table = clsUserTR.GetUsageReport(query, fromDate, toDate, conn, null);
            maingrida.DataSource = table;
            maingrida.DataBind();
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            Session["Data"] = null;
            loadData();
        }

        protected void ExportData_Click(string type)
        {

            // Each AddRep call adds one column, a caption and a field name, in the order they are
            // exported.
            System.Collections.ArrayList reportColumnDetails = new System.Collections.ArrayList();           
            clsAisReportSetting.AddRep(reportColumnDetails, "Item", "description", 10, false);            
            clsAisReportSetting.AddRep(reportColumnDetails, "Location", "locname", 10, false);           
            clsAisReportSetting.AddRep(reportColumnDetails, "Patient Name", "name", 10, false);           
            clsAisReportSetting.AddRep(reportColumnDetails, "From Date", "fromdate", 10, false);            
            clsAisReportSetting.AddRep(reportColumnDetails, "To Date", "todate", 10, false);
            DataTable dtDataToDisplay;
            string query = GetQuery();
            fromDate = Common.MyCDate(txtFromDate.Text);
            toDate = Common.MyCDate(txtToDate.Text);
            dtDataToDisplay = clsUserTR.GetUsageReport(query, fromDate, toDate, conn, null);
            // With no rows nothing is written, and control falls through to the redirect.
            if (dtDataToDisplay.Rows.Count > 0)
            {
                System.Text.StringBuilder sb = clsAisReportSetting.ShowReportOutput("Excel", "Usage Report", reportColumnDetails, dtDataToDisplay, "Usage Report", new System.Collections.ArrayList(), new System.Collections.ArrayList(), "", "", "", "", "", "", 0, dtDataToDisplay.Rows.Count, false, false);
                System.Text.UTF8Encoding u = new System.Text.UTF8Encoding();
                // The bytes sent are the report string encoded as UTF-8, whatever Type is.
                byte[] buffer = u.GetBytes(sb.ToString());
                Response.Clear();
                Response.Buffer = true;
                // A Type other than Excel or Word sends the bytes without a content type or
                // attachment header set here.
                if (type == "Excel")
                {
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AddHeader("content-disposition", "attachment;filename=ExcelReport.xls");
                }
                else if (type == "Word")
                {
                    Response.ContentType = "application/vnd.ms-word";
                    Response.AddHeader("content-disposition", "attachment;filename=WordReport.doc");
                } 

                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.Private);
                Response.BinaryWrite(buffer);
                // Response.End aborts the rest of the request after the bytes are sent.
                Response.End();

            }
            // Goes back to the referrer's path, or to this page's path when there is none;
            // AbsolutePath drops the query string, so Export=Yes is not carried along.
            Response.Redirect((Request.UrlReferrer ?? Request.Url).AbsolutePath, false);
        }

        protected void gvUsageReport_DataBound(object sender, EventArgs e)
        {
            if (table == null)
                loadData();
        }

        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Sets the new page, then queries again, since this page keeps no cached rows.
            maingrida.PageIndex = e.NewPageIndex;
            loadData();
        }

        protected void maingrida_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
        {

        }

        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
