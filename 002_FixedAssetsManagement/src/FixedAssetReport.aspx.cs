/*
 * Lists fixed assets with optional location and item filters and a sort choice, caches the last
 * result in Session["data"] for paging, and exports the filtered list as an Excel, Word or PDF
 * download. On the first request the lists are filled, every asset is shown ordered by icode, and
 * a code query-string value, when present, narrows the grid to that item and preselects it.
 * getQuery turns the radios and drop-downs into a where and order clause for
 * clsFixedAssets.getQueryforAsset; showData reuses the cached table until cmdShow_Click clears it.
 * The Export and Type query-string values trigger an export on any request.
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
using System.Data.SqlClient;
using AISWebCommon;

namespace FixedAssetsManagement
{
    public partial class FixedAssetReport : System.Web.UI.Page
    {
        string query;
        DataTable table;
        System.Data.Common.DbConnection conn;
        /// <summary>
        /// Assigned only on the first request and cleared right after use, so the lookup by code
        /// runs once; on a postback it is never assigned.
        /// </summary>
        string code;
        string isExport, type;

        protected void Page_Load(object sender, EventArgs e)
        {
            conn = Common.GetConnection("conn");
            // Enablement has to be set from the radios before getQuery or showData runs, because
            // both read Enabled.
            if (rbAll.Checked == true)
                ddlocation.Enabled = false;
            else
                ddlocation.Enabled = true;

            if (rbAllItem.Checked == true)
                ddItems.Enabled = false;
            else
                ddItems.Enabled = true;
            // The full list is bound and cached before code is read, so when code is present the
            // grid is bound twice and the code lookup replaces the cached table.
            if (IsPostBack == false)
            {
                addLocations();
                addItem();
                loadData();
                code = Common.MyCStr(Request.QueryString["code"]).Trim();
            }

            if (Common.MyLen(code) > 0)
            {
                // The code value is quoted with single quotes doubled, like the other filters.
                query = " where icode = '" + code.Replace("'", "''") + "'";
                table = clsFixedAssets.getQueryforAsset(query, conn);
                Session["data"] = table;
                maingrida.DataSource = table;
                maingrida.DataBind();
                // Checking the item radio and selecting the matching entry makes the controls show
                // the filter that produced the grid, so a later Show uses the same item.
                rbSelectItem.Checked = true;
                ddItems.Enabled = true;
                ddItems.Text = code;
                ddItems.SelectedIndex = ddItems.Items.IndexOf(ddItems.Items.FindByValue(code));
                code = "";
            }
            // Client handlers get the clicked radio's ClientID; GetLocation, GetSelection and
            // GetItemSelection must exist in the page's script.
            ddlocation.Attributes["onChange"] = "GetLocation()";
            rbAll.Attributes["onclick"] = "GetSelection('" + rbAll.ClientID + "')";
            rbSelect.Attributes["onclick"] = "GetSelection('" + rbSelect.ClientID + "')";
            rbAllItem.Attributes["onclick"] = "GetItemSelection('" + rbAllItem.ClientID + "')";
            rbSelectItem.Attributes["onclick"] = "GetItemSelection('" + rbSelectItem.ClientID + "')";
            isExport = Common.MyCStr(Request.QueryString["Export"]).Trim();
            type = Common.MyCStr(Request.QueryString["Type"]).Trim();
            // An export is requested by query string, on a first request or a postback alike.
            if (isExport == "Yes")
            {
                ExportData_Click(type);
            }
        }

        /// <summary>
        /// Binds every asset ordered by icode and caches it, so paging before any Show reuses this
        /// full list.
        /// </summary>
        public void loadData()
        {
            query = " order by icode";
            table = clsFixedAssets.getQueryforAsset(query, conn);
            maingrida.DataSource = table;
            maingrida.DataBind();
            Session["data"] = table;
        }

        /// <summary>
        /// Bound items follow a placeholder at index 0, which getQuery treats as no choice.
        /// </summary>
        public void addItem()
        {
            DataTable dt = clsFixedAssets.GetDistinctAsset(conn);
            ddItems.DataSource = dt;
            ddItems.DataBind();
            ddItems.Items.Insert(0, "Select Item");
        }

        /// <summary>
        /// Same placeholder rule as addItem for the location list.
        /// </summary>
        public void addLocations()
        {
            DataTable dt = clsLocationMasterNew.GetAllLocationNew(conn);
            ddlocation.DataSource = dt;
            ddlocation.DataBind();
            ddlocation.Items.Insert(0, "Select Location");
        }


        /// <summary>
        /// Clearing the cache makes showData build a new query from the current controls.
        /// </summary>
        protected void cmdShow_Click(object sender, EventArgs e)
        {
            Session["data"] = null;
            showData();
        }

        /// <summary>
        /// Returns the cached table when one exists. The cache is replaced only by loadData, the
        /// code lookup or a Show, so paging keeps the filter that filled the cache even if the
        /// controls have changed since.
        /// </summary>
        protected void showData()
        {
            if (Session["data"] == null)
            {
                query = getQuery();
                table = clsFixedAssets.getQueryforAsset(query, conn);
                Session["data"] = table;
            }
            else { table = (DataTable)Session["data"]; }

            maingrida.DataSource = table;

            maingrida.DataBind();
        }

        /// <summary>
        /// Defaults to icode; if both sort radios were checked, location would win because it is
        /// tested last.
        /// </summary>
        public String getSortBy()
        {
            string sort = " order by icode";
            if (sortByItem.Checked == true)
                sort = " order by icode";
            if (sortByLoc.Checked == true)
                sort = " order by currloccode";
            return sort;
        }

        /// <summary>
        /// Joins location and item conditions with the sort clause. The first three branches split
        /// on which lists are enabled; the fourth covers both enabled with one still on its
        /// placeholder and filters by whichever has a choice. Example: both lists enabled, a
        /// location chosen and the item list on Select Item gives " where CURRLOCCODE =
        /// '&lt;value&gt;' " followed by the sort. With no usable filter the result is just the
        /// sort clause.
        /// </summary>
        public string getQuery()
        {
            string Query = "";
           string sort = "";
           string selloc = Common.MyCStr(ddlocation.SelectedValue).Replace("'", "''");
                sort = getSortBy();
                if (ddlocation.Enabled == true && ddItems.Enabled == false && ddlocation.SelectedIndex > 0)
                    Query = " where CURRLOCCODE = '" + selloc + "' " + sort;
                else if (ddItems.Enabled == true && ddlocation.Enabled == false && ddItems.SelectedIndex > 0)
                    Query = " where icode = '" + ddItems.SelectedValue.Replace("'", "''") + "' " + sort;
                else if (ddItems.Enabled == true && ddlocation.Enabled == true && ddlocation.SelectedIndex > 0 && ddItems.SelectedIndex > 0)
                    Query = " where CURRLOCCODE = '" + selloc + "' and icode = '" + ddItems.SelectedValue.Replace("'", "''") + "' " + sort;
                else if (ddItems.Enabled == true && ddlocation.Enabled == true && (ddlocation.SelectedIndex > 0 || ddItems.SelectedIndex > 0))
                {
                    if (ddlocation.SelectedIndex > 0)
                        Query = " where CURRLOCCODE = '" + selloc + "' " + sort;
                    if (ddItems.SelectedIndex > 0)
                        Query = " where icode = '" + ddItems.SelectedValue.Replace("'", "''") + "' " + sort;
                }
                else
                    Query = sort;
                return Query;
        }


        /// <summary>
        /// Builds the column list, queries with the current controls rather than the session cache,
        /// and sends the rendered report. The body is the ShowReportOutput text for every type;
        /// Type only picks the content type and file name.
        /// </summary>
        protected void ExportData_Click(string type)
        {
            ArrayList arr = new ArrayList();
            clsAisReportSetting.AddRep(arr, "Name", "Description", 10, false);
            clsAisReportSetting.AddRep(arr, "Make", "Make", 10, false);
            clsAisReportSetting.AddRep(arr, "Serial No", "SERIAL", 10, false);
            clsAisReportSetting.AddRep(arr, "Our Sno", "OurSNO", 10, false);
            clsAisReportSetting.AddRep(arr, "Batch No", "BatchNo", 10, false);
            clsAisReportSetting.AddRep(arr, "Location", "Location", 10, false);
            clsAisReportSetting.AddRep(arr, "Vendor", "lastvendor", 10, false);

            DataTable dt;
            string Query = this.getQuery();
            dt = clsFixedAssets.getQueryforAsset(Query, conn);
            // With no rows nothing is written and the method only redirects.
            if (dt.Rows.Count > 0)
            {
                StringBuilder reportText = clsAisReportSetting.ShowReportOutput("Excel", "Assets Report", arr, dt, "Fixed Assets Report", new ArrayList(), new ArrayList(), "", "", "", "", "", "", 0, dt.Rows.Count, false, false);

                UTF8Encoding encoding = new UTF8Encoding();
                Byte[] reportBytes = encoding.GetBytes(reportText.ToString());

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

                    clsAisReportSetting.ShowReportOutputPDF("Excel", "Fixed_Assets_Report", arr, dt, "Fixed Assets Report", new ArrayList(), new ArrayList(), "", "", null, null, "", "", null, null, "", "", null, null, "", "", null, null, false, false);
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=PdfReport.pdf");
                }

                Response.Charset = "";
                Response.Cache.SetCacheability(HttpCacheability.Private);
                Response.BinaryWrite(reportBytes);
                // Response.End stops the request, so after a download the redirect below is not
                // reached.
                Response.End();
            }

            // AbsolutePath drops the query string, so the target page does not export again.
            Response.Redirect((Request.UrlReferrer ?? Request.Url).AbsolutePath, false);
        }



        /// <summary>
        /// Fills the grid on a request where nothing has bound it yet, going through the session
        /// cache.
        /// </summary>
        protected void gvLocation_DataBound(object sender, EventArgs e)
        {
            if (table == null)
                showData();
        }

        protected void gvLocation_PageIndexChanged(object sender, EventArgs e)
        {

        }

        protected void cmdRefresh_Click(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// The new page is cut from the cached table, so it shows the filter that filled the cache.
        /// </summary>
        protected void maingrida_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            maingrida.PageIndex = e.NewPageIndex;
            showData();
        }



        protected void maingrida_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
