/*
 * Shows a register of complaints filtered by date range, item, location and resolution status, and
 * exports the same rows as an Excel, Word or PDF download. Page_Load runs the whole flow on every
 * request: it gets the connection, enables the drop-downs from their radio buttons, fills the
 * lists only on first load, resets the date boxes from the preset in days, wires client-side click
 * handlers, runs an export when the query string asks for one, and finally rebinds the grid.
 * loadData and ExportData_Click both build a filter from getQuery and getStatus and pass it with
 * the two dates to clsComplaints.GetComplaintsRegister. The instance fields hold the query, dates
 * and table for the current request only.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AISWebCommon;

namespace FixedAssetsManagement 
{
    public partial class Complain_Register : System.Web.UI.Page
    {
        /// <summary>
        /// Read from the query string on every load; only an isExport of "Yes" starts an export,
        /// and type then picks the content type and file name.
        /// </summary>
        string isExport, type;
        string query;
        DateTime fromDate;
        DateTime toDate;
        /// <summary>
        /// Stays null until loadData runs in this request; gvComplainRegister_DataBound relies on
        /// that to load only when nothing has been bound yet.
        /// </summary>
        DataTable table;
        System.Data.Common.DbConnection conn;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The connection is fetched fresh on each request, before any of the data methods
            // below read conn.
            conn = Common.GetConnection("conn");
            // Enablement follows the radio buttons on every request, and getQuery decides on
            // Enabled, so this has to run before loadData.
            if (rdbAllLocation.Checked == true)
                ddLocation.Enabled = false;
            else

                ddLocation.Enabled = true;
            if (rdbAllItem.Checked == true)
                ddItems.Enabled = false;
            else

                ddItems.Enabled = true;
            // The lists are filled only on the first request; on a postback view state keeps their
            // items and selection, and rebinding here would reset the selection.
            if (IsPostBack == false)
            {
                addItem();
                addLocations();
                SetFocus(days);
            }

            // Preset index 0 is today only, 1 starts yesterday, 2 starts seven days back and 3 one
            // month back, each ending today; any other index keeps the typed dates and enables the
            // boxes. Because this runs on every postback, a chosen preset overwrites whatever was
            // typed into the boxes.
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
               
                    txtFromDate.Enabled = true;
                    txtToDate.Enabled = true;
                
            }

            // Each handler gets the clicked radio's ClientID so the client function knows which
            // option was picked; GetItemSelection, GetLocationSelection and GetStatusSelection
            // must exist in the page's script.
            rdbAllItem.Attributes["onclick"] = "GetItemSelection('" + rdbAllItem.ClientID + "')";
            rdbSelectedItem.Attributes["onclick"] = "GetItemSelection('" + rdbSelectedItem.ClientID + "')";
            rdbAllLocation.Attributes["onclick"] = "GetLocationSelection('" + rdbAllLocation.ClientID + "')";
            rdbSelectedLocation.Attributes["onclick"] = "GetLocationSelection('" + rdbSelectedLocation.ClientID + "')";

            rdbAllstatus.Attributes["onclick"] = "GetStatusSelection('" + rdbAllstatus.ClientID + "')";
            rdbpending.Attributes["onclick"] = "GetStatusSelection('" + rdbpending.ClientID + "')";
            rdbcompleted.Attributes["onclick"] = "GetStatusSelection('" + rdbcompleted.ClientID + "')";
            isExport = Common.MyCStr(Request.QueryString["Export"]).Trim();
            type = Common.MyCStr(Request.QueryString["Type"]).Trim();
            // An export is requested by query string rather than by a button event. When rows
            // exist the export ends the response, so the loadData call below runs only when the
            // export found nothing or was not requested.
            if (isExport == "Yes")
            {
                ExportData_Click(type);
            }
            loadData();
        }

        /// <summary>
        /// Inserts a placeholder at index 0 after binding; getQuery treats SelectedIndex 0 as no
        /// choice, so the placeholder must stay first.
        /// </summary>
        public void addLocations()
        {
            DataTable dt = clsLocationMasterNew.GetAllLocationNew(conn);
            ddLocation.DataSource = dt;
            ddLocation.DataBind();
            ddLocation.Items.Insert(0, "Select Location");
        }

        /// <summary>
        /// Same pattern as addLocations: bound items follow a placeholder at index 0 that getQuery
        /// ignores.
        /// </summary>
        public void addItem()
        {
            DataTable dt = clsFixedAssets.GetDistinctAsset(conn);
            ddItems.DataSource = dt;
            ddItems.DataBind();
            ddItems.Items.Insert(0, "Select Item");
        }

        /// <summary>
        /// Compares expresolvedate with the end date: pending keeps rows expected to be resolved
        /// after it, completed keeps rows on or before it, and with all statuses checked the result
        /// is an empty string. The date is put into the SQL text through DateTime.ToString, so its
        /// format follows the server culture.
        /// </summary>
        protected string getStatus(DateTime to)
        {
            string statusQuery = "";
            if (rdbpending.Checked == true)
                statusQuery = " and expresolvedate > '" + to + "'";
            if (rdbcompleted.Checked == true)
                statusQuery = " and expresolvedate <= '" + to + "'";
            return statusQuery;
        }

        /// <summary>
        /// Adds item and location conditions with single quotes in the values doubled. A list
        /// counts only when it is enabled and past the placeholder; if both lists are enabled but
        /// only one has a choice, or the only enabled list still shows the placeholder, no
        /// condition is added.
        /// </summary>
        protected string getQuery()
        {
            string Query = "";
            string item = ddItems.SelectedValue.Replace("'", "''");
            string loc = ddLocation.SelectedValue.Replace("'", "''");

            if (ddItems.Enabled == true && ddItems.SelectedIndex > 0 && ddLocation.Enabled == false)
                Query = " and icode = '" + item + "' ";
            else if (ddLocation.Enabled == true && ddLocation.SelectedIndex > 0 && ddItems.Enabled == false)
                Query = " and currloccode = '" + loc + "' ";
            else if (ddItems.Enabled == true && ddItems.SelectedIndex > 0 && ddLocation.Enabled == true && ddLocation.SelectedIndex > 0)
                Query = " and icode = '" + item + "'  and currloccode = '" + loc + "'";
            return Query;
        }

        /// <summary>
        /// Parses the date boxes, joins the item/location filter with the status filter and binds
        /// the grid from a fresh query; nothing is cached, so every show and page change queries
        /// again.
        /// </summary>
        protected void loadData()
        {
            
            fromDate = Common.MyCDate(txtFromDate.Text);
            toDate = Common.MyCDate(txtToDate.Text);
            query = getQuery() + " " + getStatus(toDate);
            table = clsComplaints.GetComplaintsRegister(conn, null, query, fromDate, toDate);
            maingrida.DataSource = table;
            maingrida.DataBind();
            SetFocus(days);
        }



        /// <summary>
        /// Page_Load has already called loadData on this postback, so this second call rebinds with
        /// the same control values.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            Session["Data"] = null;
            loadData();
        }



        /// <summary>
        /// Defines the report columns as header, data field and width, reruns the same query as
        /// loadData and, when rows come back, sends the rendered report as an attachment. The body
        /// is the UTF-8 text from ShowReportOutput for every type; type only sets the content type
        /// and file name, and any other value sends the bytes without setting either.
        /// </summary>
        protected void ExportData_Click(string type)
        {

            System.Collections.ArrayList arr = new System.Collections.ArrayList();

            clsAisReportSetting.AddRep(arr, "Item Description", "ItemName", 10, false);
            clsAisReportSetting.AddRep(arr, "Location", "locname", 10, false);
            clsAisReportSetting.AddRep(arr, "Vendor", "VendorName", 10, false);
            clsAisReportSetting.AddRep(arr, "Complain", "remarks", 10, false);
            clsAisReportSetting.AddRep(arr, "Complain Date", "idate", 10, false);
            clsAisReportSetting.AddRep(arr, "Completed Date", "completedate", 35, false);
            clsAisReportSetting.AddRep(arr, "Status", "Status", 10, false);

            DataTable dt;
            fromDate = Common.MyCDate(txtFromDate.Text);
            toDate = Common.MyCDate(txtToDate.Text);
            // Both filter fragments begin with a space, so joining them without the extra space
            // used in loadData gives the same SQL.
            query = getQuery() + getStatus(toDate);
            dt = clsComplaints.GetComplaintsRegister(conn, null, query, fromDate, toDate);


            // With no rows nothing is written and control falls through to the redirect.
            if (dt.Rows.Count > 0)
            {

                StringBuilder reportText = clsAisReportSetting.ShowReportOutput("Excel", "Compalints Register", arr, dt, "Compalints Register", new System.Collections.ArrayList(), new System.Collections.ArrayList(), "", "", "", "", "", "", 0, dt.Rows.Count, false, false);

                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                Byte[] reportBytes = encoding.GetBytes(reportText.ToString());

                // Clearing drops any output produced so far, so the attachment holds only the
                // report.
                Response.Clear();
                Response.Buffer = true;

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
                else if (type == "pdf")
                {

                    clsAisReportSetting.ShowReportOutputPDF("Excel", "Compalints Register", arr, dt, "Compalints Register", new System.Collections.ArrayList(), new System.Collections.ArrayList(), "", "", null, null, "", "", null, null, "", "", null, null, "", "", null, null, false, false);
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=PdfReport.pdf");

                }

                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.Private);
                Response.BinaryWrite(reportBytes);
                // Response.End stops the request here, so after a download neither the redirect
                // below nor the loadData call in Page_Load runs.
                Response.End();

            }

            // AbsolutePath drops the query string, so the redirect target does not carry
            // Export=Yes and will not export again; passing false lets the current request finish.
            Response.Redirect((Request.UrlReferrer ?? Request.Url).AbsolutePath, false);
        }



        /// <summary>
        /// Loads only when nothing has been bound in this request; once loadData has set table,
        /// later DataBound events do not query again.
        /// </summary>
        protected void gvComplainRegister_DataBound(object sender, EventArgs e)
        {
            if (table == null)
                loadData();
        }



        /// <summary>
        /// The grid keeps no data source between requests, so the new page index needs a fresh
        /// query.
        /// </summary>
        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            maingrida.PageIndex = e.NewPageIndex;
            loadData();
        }



        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
