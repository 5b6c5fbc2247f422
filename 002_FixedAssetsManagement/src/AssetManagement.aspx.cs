/*
 * Lists fixed assets in a paged grid and exports them as a downloadable report. On first load the
 * asset table from clsFixedAssets.GetAllAsset is cached in Session["Data"], and LoadData, paging
 * and the DataBound handler reuse that cache until Refresh clears it. A query string of Export=Yes
 * sends every request, postbacks included, into ExportData_Click. That method builds the report
 * text, writes it as an attachment whose content type follows the Type parameter, and ends the
 * response. The New and Open buttons register a ShowForm startup script, passing an empty code or
 * the selected row's first cell text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon; 
using System.Data;
using System.Data.Common;

namespace FixedAssetsManagement
{
    public partial class AssetManagement : System.Web.UI.Page
    {
        /// <summary>
        /// Trimmed Export query string value; only the exact text "Yes" starts an export.
        /// </summary>
        private string isExport;
        /// <summary>
        /// Trimmed Type query string value, compared case-sensitively with "Excel", "Word" and
        /// "pdf" in ExportData_Click.
        /// </summary>
        private string type;

        /// <summary>
        /// Rows bound to the grid in this request; it stays null until LoadData runs, and
        /// mainGrid_DataBound uses that null as its cue to load.
        /// </summary>
        private DataTable table;
        DbConnection conn;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET clears the session cache, so postbacks keep the rows already
            // fetched.
            if (!IsPostBack)
            {
                Session["Data"] = null;
                LoadData();
            } 
            conn =  Common.GetConnection("conn");

            isExport = Common.MyCStr(Request.QueryString["Export"]).Trim();
            type = Common.MyCStr(Request.QueryString["Type"]).Trim();
            // Checked on every request, postbacks included, so a page opened with Export=Yes runs
            // the export again on each postback.
            if (isExport == "Yes")
            {
                ExportData_Click(type);
            }

        }

        protected void cmdNew_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:ShowForm(\"\");", true);

        }
        protected void cmdRefresh_Click(object sender, EventArgs e)
        {
            // Clearing the cache makes LoadData query the database again instead of rebinding the
            // session copy.
            Session["Data"] = null;
            LoadData();

        }
        private void LoadData()
        {
             
            // Session["Data"] carries the DataTable between requests; only a null entry causes a
            // fresh GetAllAsset call.
            if (Session["Data"] == null)
            {
                table = clsFixedAssets.GetAllAsset(conn, null);
                Session["Data"] = table;
            }
            else
            {
                table = (DataTable)Session["Data"];
            }

            maingrida.DataSource = table;
            maingrida.DataBind();
        }

        protected void mainGrid_SelectionChanged(object sender, EventArgs e)
        {
            GridViewRow row = maingrida.SelectedRow;
            LoadAMCDATA(Common.MyCStr(row.Cells[0]));
        }

        private void LoadAMCDATA(string FACODE)
        {

        }
        protected void cmdLoadTr_Click(object sender, EventArgs e)
        {
            // The index is saved before LoadAMCDATA and restored after it, so the same row stays
            // selected.
            int selectedIndex = maingrida.SelectedIndex;
            GridViewRow row = maingrida.SelectedRow;
            // SelectedRow is null when no row is selected, and the button then does nothing.
            if (row != null)
            {
                LoadAMCDATA(Common.MyCStr(row.Cells[0]));
                maingrida.SelectedIndex = selectedIndex;
            }

        }
        protected void cmdOpen_Click(object sender, EventArgs e)
        {
            // Opens the form for the selected asset by passing its first cell's text to ShowForm;
            // with no selection nothing is registered.
            GridViewRow row = maingrida.SelectedRow;
            if (row != null)
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:ShowForm(\"" + Common.MyCStr(row.Cells[0].Text) + "\");", true);
        }
        protected void ExportData_Click(string type)
        {
            // Each AddRep call adds one report column, a display caption and a field name, in the
            // order the columns appear.
            System.Collections.ArrayList reportColumnDetails = new System.Collections.ArrayList();
            clsAisReportSetting.AddRep(reportColumnDetails, "Description", "Description", 10, false);
            clsAisReportSetting.AddRep(reportColumnDetails, "Model No", "ModelNo", 10, false);

            clsAisReportSetting.AddRep(reportColumnDetails, "Make", "Make", 10, false);

            clsAisReportSetting.AddRep(reportColumnDetails, "Location", "Location", 10, false);
            DataTable dtDataToDisplay;
            // Queries the database directly rather than reading the session cache, so the export
            // reflects current data.
            dtDataToDisplay = clsFixedAssets.GetAllAsset(conn, null);
            // With no rows nothing is written, and control falls through to the redirect.
            if (dtDataToDisplay.Rows.Count > 0)
            {
                System.Text.StringBuilder sb = clsAisReportSetting.ShowReportOutput("Excel", "Fixed Assets Details", reportColumnDetails, dtDataToDisplay, "Fixed Assets Details", new System.Collections.ArrayList(), new System.Collections.ArrayList(), "", "", "", "", "", "", 0, dtDataToDisplay.Rows.Count, false, false);
                System.Text.UTF8Encoding u = new System.Text.UTF8Encoding();
                // Whatever Type is, the bytes sent are this report string encoded as UTF-8.
                byte[] buffer = u.GetBytes(sb.ToString());
                Response.Clear();
                Response.Buffer = true;
                // A Type other than Excel, Word or pdf sends the bytes without a content type or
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
                else if (type == "pdf")
                {
                    clsAisReportSetting.ShowReportOutputPDF("Excel", "Fixed_Assets_Details", reportColumnDetails, dtDataToDisplay, "Fixed Assets Report", new System.Collections.ArrayList(), new System.Collections.ArrayList(), "", "", null, null, "", "", null, null, "", "", null, null, "", "", null, null, false, false);
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=PdfReport.pdf");

                }

                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.Private);
                Response.BinaryWrite(buffer);
                // Response.End aborts the rest of the request, so the redirect below only runs
                // when the table is empty.
                Response.End();
            }
            // Returns the browser to the referrer's path, or to this page's path when there is no
            // referrer; AbsolutePath drops the query string, and false lets the page lifecycle
            // continue.
            Response.Redirect((Request.UrlReferrer ?? Request.Url).AbsolutePath, false);
        }

        protected void mainGrid_DataBound(object sender, EventArgs e)
        {
            // If the grid was bound without LoadData in this request, table is still null, and
            // LoadData binds again from the session cache.
            if (table == null)
                LoadData();
        }

        protected void cmdimport_Click(object sender, EventArgs e)
        {
            Response.Redirect("frmimport.aspx");
        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
           
        }

        protected void maingrida_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            

        }
        /// <summary>
        /// Sets the new page, then rebinds from the session copy without running a query.
        /// </summary>
        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            maingrida.PageIndex = e.NewPageIndex;
            maingrida.DataSource = (DataTable)Session["Data"];
            maingrida.DataBind();

        }
        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
