/*
 * Shows the fixed-asset AMC entries due between two dates in a grid and can send the same rows as
 * a downloadable report. Page_Load reads the Export and Type query values and opens the
 * connection. It then fills the date boxes from the range dropdown, optionally exports, and
 * finally binds the grid through loadData. loadData parses whatever text the date boxes hold and
 * queries clsAMC.GetAMCdue. The Show button and grid paging both rebind by calling loadData again.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AISWebCommon;
using System.Data.Common;
using System.Text;

namespace FixedAssetsManagement
{
    public partial class AMC_Due_Report1 : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the table last bound by loadData; btnShow_Click copies it into
        /// Session["reportData"].
        /// </summary>
        private DataTable dt;
        private string isExport;
        private string type;
        private DateTime fromDate;
        private DateTime toDate;
        private DbConnection conn;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the exact, case-sensitive value "Yes" triggers an export further down.
            isExport = Common.MyCStr(Request.QueryString["Export"]).Trim();

            // A connection is fetched on every request and shared by loadData and
            // ExportData_Click.
            conn = Common.GetConnection("conn");
            type = Common.MyCStr(Request.QueryString["Type"]).Trim();

            if (!IsPostBack)
            {
                SetFocus(days);
            }
            // This runs on postbacks as well, so for indexes 0 to 3 any typed dates are
            // overwritten. For example, index 2 sets From to today minus 7 days and To to today.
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
                // Any other index only enables the boxes for manual entry and keeps their current
                // text.
                txtFromDate.Enabled = true;
                txtToDate.Enabled = true;
            }
            // Export runs once the preset range fills the date boxes. When rows exist,
            // Response.End inside it stops the request.
            if (isExport == "Yes")
            {
                ExportData_Click(type);
            }
            // After an export that finds no rows, the redirect does not end the request, so the
            // grid is still bound here.
            loadData();
        }

        protected void loadData()
        {
            // Both bounds come from the text boxes, whether a preset wrote them or the user typed
            // them.
            fromDate = Common.MyCDate(txtFromDate.Text);
            toDate = Common.MyCDate(txtToDate.Text);

            // Passing null runs the query without a transaction.
            dt = clsAMC.GetAMCdue(conn, null, fromDate, toDate);
            maingrida.DataSource = dt;
            maingrida.DataBind();
        }


        protected void btnShow_Click(object sender, EventArgs e)
        {
            loadData();
            Session["reportData"] = dt;
            SetFocus(days);
        }
        protected void ExportData_Click(string type)
        {
            ArrayList lst = new ArrayList();
            // Each AddRep call appends one report column: the heading text and the dtExp field it
            // reads.
            clsAisReportSetting.AddRep(lst, "Item Description", "description", 10, false);
            clsAisReportSetting.AddRep(lst, "Location", "currloc", 10, false);
            clsAisReportSetting.AddRep(lst, "Model No", "modelno", 10, false);
            clsAisReportSetting.AddRep(lst, "Vendor", "vendor", 10, false);
            clsAisReportSetting.AddRep(lst, "AMC Expiry Date", "ExpiryDate", 35, false);
            DataTable dtExp;
            // Rereads the date boxes and queries again instead of using dt, so the export follows
            // the current range.
            fromDate = Common.MyCDate(txtFromDate.Text);
            toDate = Common.MyCDate(txtToDate.Text);
            dtExp = clsAMC.GetAMCdue(conn, null, fromDate, toDate);
            if (dtExp.Rows.Count > 0)
            {
                // The report text is built once in the "Excel" form and UTF-8 encoded; these same
                // bytes are written for every Type value.
                StringBuilder sb = clsAisReportSetting.ShowReportOutput("Excel", "AMC Due Report", lst, dtExp, "AMC Due Report", new ArrayList(), new ArrayList(), "", "", "", "", "","", 0, dtExp.Rows.Count, false, false);
                UTF8Encoding enc = new UTF8Encoding();
                byte[] data = enc.GetBytes(sb.ToString());
                Response.Clear();
                Response.Buffer = true;
                // The comparisons are case-sensitive ("Excel", "Word", lowercase "pdf"); any other
                // value leaves the content type and file name unset.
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
                    clsAisReportSetting.ShowReportOutputPDF("Excel", "AMC_Due_Report", lst, dtExp, "AMC Due Report", new ArrayList(), new ArrayList(), "", "", null, null,
                        "", "", null,
                     null, "", "", null, null, "", "", null, null, false, false);
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=PdfReport.pdf");
                }
                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.Private);
                Response.BinaryWrite(data);
                Response.End();
            }
            else
            {
                // With no rows, the user is sent back to the referring path, or this page's path
                // when there is no referrer. The query string is dropped, so Export=Yes is not
                // repeated; false lets the request continue.
                Response.Redirect((Request.UrlReferrer ?? Request.Url).AbsolutePath, false);
            }
        }
        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The grid's data source is not kept across postbacks, so the new page index needs a
            // fresh query and bind.
            maingrida.PageIndex = e.NewPageIndex;
            loadData();
        }
        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
