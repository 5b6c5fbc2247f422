/*
 * Imports fixed assets from an uploaded comma-separated sheet over three postbacks that must run
 * in order. Upload parses the file into a DataTable kept in Session["Dataval"] and shows one
 * mapping row per sheet column, each with a drop-down of target fields. Validate copies the chosen
 * mappings to clsFAMenu.colldata and checks the mapped cells against the database. Save reads the
 * same session table and mappings and writes every row inside one transaction: one
 * ERP_FA_FixedAssets insert per row, plus an ERP_FA_AMCS service contract when the row has a
 * non-blank vendor code. Validation and save both stop at the first problem and report it in a
 * browser alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using AjaxControlToolkit;
using AISWebCommon;

namespace FixedAssetsManagement
{
    public partial class frmimport : System.Web.UI.Page
    {
        /// <summary>
        /// Holds one row per header field of the sheet, in column order. ReadToEnd fills it during
        /// the upload request and it is bound to GridCol there, so it is only populated within that
        /// request.
        /// </summary>
        DataTable sheetColumns = new DataTable();
        /// <summary>
        /// In validation, a non-blank vendor cell sets this flag and turns on the start date, end
        /// date and reference checks. In save, it marks that a contract may be written. Page_Load
        /// resets it, so it never carries from one request to the next.
        /// </summary>
        bool isservicecontract;
        /// <summary>
        /// In save, records whether the vendor cell of the current row was non-blank; a contract is
        /// inserted only when it is true.
        /// </summary>
        bool vendorcode;
        System.Data.Common.DbConnection conn;
        /// <summary>
        /// Fixed asset code of the row being saved, taken from the column mapped to "code" and
        /// written as facode on that row's contract.
        /// </summary>
        String facode;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The connection is looked up on every request, postbacks included, because page
            // fields do not survive between requests.
            conn = Common.GetConnection("conn");
            isservicecontract = false;
        }

        protected void btnvalidate_Click(object sender, EventArgs e)
        {
            // The mappings must be captured before validated runs, because validated reads them
            // from clsFAMenu.colldata. Save stays disabled until a sheet passes.
            initialization();
            if (validated())
            {
                btnsvdb.Enabled = true;

                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Error", "javascript:alert('Sheet Validated Successfully');", true);

            }

            else
            {
                btnsvdb.Enabled = false;
                // Every path in validated that returns false sets clsFAMenu.Error first, so this
                // text always describes the failure found in this call.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Error", "javascript:alert('Not A Valid Sheet :- " + clsFAMenu.Error + "');", true);
            }
        }
        /// <summary>
        /// Rebuilds the mapping list from scratch, one coldata per GridCol row, pairing the sheet
        /// column name in the first cell with the field code chosen in that row's drop-down. Rows
        /// still on "Select" are included. The list lives on clsFAMenu rather than on the page, so
        /// btnsvdb_Click can read it on a later postback.
        /// </summary>
        public void initialization()
        {
            clsFAMenu.colldata = new List<coldata>();

            foreach (GridViewRow dr in GridCol.Rows)
            {
                coldata coll = new coldata();
                ComboBox cmb = (ComboBox)dr.FindControl("ddl");
                coll.Code = Common.MyCStr(cmb.SelectedValue);
                coll.text = Common.MyCStr(dr.Cells[0].Text);
                clsFAMenu.colldata.Add(coll);
            }

        }
        /// <summary>
        /// Walks every data row and every grid column, finds the mapping whose column name matches
        /// the header text, and applies the check for that field. It returns false at the first
        /// failure and true only if nothing failed. Row and column numbers in messages are
        /// zero-based, so the first line under the header is row 0.
        /// </summary>
        public bool validated()
        {
            DataTable data = (DataTable)Session["Dataval"];
            // Assumes header cell i of the grid shows data column i, which is why the cell is read
            // as data.Rows[row][col].
            int colcount = gv_GridView.HeaderRow.Cells.Count;
            for (int row = 0; row < data.Rows.Count; row++)
            {
                for (int col = 0; col < colcount; col++)
                {
                    string cells = string.Empty;
                    DataTable dt = null;
                    string sqlstr = string.Empty;

                    string colhv = Common.MyCStr(gv_GridView.HeaderRow.Cells[col].Text);

                    foreach (coldata item in clsFAMenu.colldata)
                    {
                        if (Common.AISCompareString(colhv, item.text) == AISCompareStringResult.Equal)
                        {
                            // Field codes are compared after upper-casing both sides, so the
                            // drop-down value "Code" matches "code". A non-blank asset code must
                            // not already exist in ERP_FA_FixedAssets, and a blank one fails.
                            if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("code")) == AISCompareStringResult.Equal)
                            {
                                cells = Common.MyCStr(data.Rows[row][col]);
                                // Literal "&nbsp;" text is removed and spaces are trimmed first,
                                // so a cell holding only those counts as blank.
                                cells = cells.Replace("&nbsp;", "").Trim();
                                if (Common.MyLen(cells) > 0)
                                {

                                    sqlstr = "select * from ERP_FA_FixedAssets where code='" + cells.Replace("'", "''") + "'";
                                    dt = Common.GetTable(sqlstr, "temp", conn, null, 0);
                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {
                                            clsFAMenu.Error = " Fixed Asset Code  At Row" + row + " And Column" + col + "All Ready Exist";
                                            return false;
                                        }
                                    }
                                }

                                else
                                {
                                    clsFAMenu.Error = " Fixed Asset Code Couldn't Be Blank At Row" + row + " And Column" + col;
                                    return false;
                                }
                            }
                            if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("icode")) == AISCompareStringResult.Equal)
                            {
                                cells = Common.MyCStr(data.Rows[row][col]);
                                cells = cells.Replace("&nbsp;", "").Trim();
                                if (Common.MyLen(cells) > 0)
                                {

                                    sqlstr = "select * from ERP_Store_ItemMaster where code='" + cells.Replace("'", "''") + "'";

                                    dt = Common.GetTable(sqlstr, "temp", conn, null, 0);
                                    if (dt != null)
                                    {
                                        // The item must exist in ERP_Store_ItemMaster and its
                                        // first matching row must have fixedassets equal to 1. An
                                        // item that exists but lacks that flag gets the same "does
                                        // not exist" message.
                                        if (dt.Rows.Count > 0 && Common.MyCDbl(dt.Rows[0]["fixedassets"]) == 1)
                                        {

                                        }
                                        else
                                        {
                                            clsFAMenu.Error = " Item Code  At Row" + row + " And Column" + col + "Dors not Exist";
                                            return false;
                                        }

                                    }
                                }
                                else
                                {
                                    clsFAMenu.Error = " Item Code Couldn't Be Blank At Row" + row + " And Column" + col;
                                    return false;
                                }
                            }

                            // Location is optional: a blank cell passes, and only a non-blank one
                            // is looked up by acode.
                            if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("CurrLocCode")) == AISCompareStringResult.Equal)
                            {
                                cells = Common.MyCStr(data.Rows[row][col]);
                                cells = cells.Replace("&nbsp;", "").Trim();
                                if (Common.MyLen(cells) > 0)
                                {

                                    sqlstr = "select * from ERP_FA_LocationMasternew where acode='" + cells.Replace("'", "''") + "'";

                                    dt = Common.GetTable(sqlstr, "temp", conn, null, 0);
                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {

                                        }
                                        else
                                        {
                                            clsFAMenu.Error = " Location Code  At Row" + row + " And Column" + col + "Does not Exist";
                                            return false;
                                        }

                                    }
                                }
                            }
                            // A non-blank vendor code sets isservicecontract and must exist in
                            // ERP_Vendor. A blank one clears the flag, so the contract fields are
                            // not required.
                            if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("vcode")) == AISCompareStringResult.Equal)
                            {
                                cells = Common.MyCStr(data.Rows[row][col]);
                                cells = cells.Replace("&nbsp;", "").Trim();
                                if (Common.MyLen(cells) > 0)
                                {
                                    isservicecontract = true;
                                    sqlstr = "select * from ERP_Vendor where code='" + cells.Replace("'", "''") + "'";
                                    dt = Common.GetTable(sqlstr, "temp", conn, null, 0);
                                    if (dt != null)
                                    {
                                        if (dt.Rows.Count > 0)
                                        {

                                        }
                                        else
                                        {
                                            clsFAMenu.Error = " Vender Code  At Row" + row + " And Column" + col + "Dors not Exist";
                                            return false;
                                        }

                                    }
                                }
                                else
                                {
                                    isservicecontract = false;
                                }
                            }
                            // Start date, end date and reference number are required only while
                            // isservicecontract is set by a non-blank vendor cell met earlier in
                            // the loop.
                            if (isservicecontract == true)
                            {
                                if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("StartDate")) == AISCompareStringResult.Equal)
                                {
                                    cells = Common.MyCStr(data.Rows[row][col]);
                                    cells = cells.Replace("&nbsp;", "").Trim();
                                    if (Common.MyLen(cells) > 0)
                                    {

                                    }
                                    else
                                    {
                                        clsFAMenu.Error = " Start Date  At Row" + row + " And Column" + col + "Cant be blank";
                                        return false;
                                    }

                                }
                                if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("EndDate")) == AISCompareStringResult.Equal)
                                {
                                    cells = Common.MyCStr(data.Rows[row][col]);
                                    cells = cells.Replace("&nbsp;", "").Trim();
                                    if (Common.MyLen(cells) > 0)
                                    {

                                    }
                                    else
                                    {
                                        clsFAMenu.Error = " End  Date  At Row" + row + " And Column" + col + "Cant be blank";
                                        return false;
                                    }

                                }
                                if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("VRefNo")) == AISCompareStringResult.Equal)
                                {
                                    cells = Common.MyCStr(data.Rows[row][col]);
                                    cells = cells.Replace("&nbsp;", "").Trim();
                                    if (Common.MyLen(cells) > 0)
                                    {

                                    }
                                    else
                                    {
                                        clsFAMenu.Error = " Reffer No  At Row" + row + " And Column" + col + "Cant be blank";
                                        return false;
                                    }

                                }
                            }
                            // Name is checked on the raw cell text, without the "&nbsp;" removal
                            // or trimming used by the checks above.
                            if (Common.AISCompareString(Common.AISUCase(item.Code), Common.AISUCase("Name")) == AISCompareStringResult.Equal)
                            {
                                if (Common.MyLen(Common.MyCStr(data.Rows[row][col])) > 0)
                                {

                                }
                                else
                                {
                                    clsFAMenu.Error = "Item Name Can Not Be Blank At Row " + row + " And Column " + col;
                                    return false;
                                }
                            }
                        }



                    }



                }
            }

            // Reached only when no mapped cell in any row failed; an empty sheet also passes.
            return true;
        }

        #region read
        /// <summary>
        /// An empty file returns an empty table and leaves sheetColumns empty. In that case
        /// btnupload_Click binds no mapping grid and leaves validation disabled.
        /// </summary>
        private DataTable ReadToEnd(string filePath)
        {
            DataTable data = new DataTable();

            var Lines = System.IO.File.ReadAllLines(filePath);
            if (Lines.Count() > 0)
            {
                sheetColumns.Columns.Add("ColumnName");
                string[] Columns = SplitCsvLine(Lines[0]);

                // DataTable rejects duplicate column names, so two header fields with the same
                // text make Columns.Add throw and the upload fails.
                for (int i = 0; i < Columns.Count(); i++)
                {
                    data.Columns.Add(Columns[i]);

                    DataRow dr = sheetColumns.NewRow();
                    dr["ColumnName"] = Columns[i];
                    sheetColumns.Rows.Add(dr);

                }

                // Each line is split on its own, so a quoted field must not contain a line break.
                for (int i = 1; i < Lines.Count(); i++)
                {
                    string[] rows = SplitCsvLine(Lines[i]);
                    // A line with more fields than the header is cut to the header's width. A line
                    // with fewer fields leaves the remaining columns at their default value.
                    data.Rows.Add(rows.Take(data.Columns.Count).ToArray());

                }
            }

            return data;
        }

        /// <summary>
        /// The fields of one line of the sheet; a field in double quotes may hold commas.
        /// </summary>
        private static string[] SplitCsvLine(string line)
        {
            // Parses the single line with the VisualBasic TextFieldParser, so quoted fields keep
            // embedded commas and doubled quotes become one quote.
            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(new System.IO.StringReader(line)))
            {
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                // Whitespace around fields is kept here; validated trims the cells it checks.
                parser.TrimWhiteSpace = false;
                // ReadFields gives null when there is no field to read. That case becomes one
                // empty field, so the caller still adds a row with its first column empty.
                return parser.ReadFields() ?? new string[] { "" };
            }
        }
        #endregion


        /// <summary>
        /// Builds the drop-down of target fields. Code holds the database column name written on
        /// save, and Name holds the text shown. The first entry, "Select", marks a sheet column
        /// that save skips. The codes that validated and btnsvdb_Click match by name must stay in
        /// step with these values.
        /// </summary>
        public DataTable fillcombo()
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("Code");
            dt.Columns.Add("Name");

            int inc = 0;

            DataRow drr = dt.NewRow();
            drr["Code"] = "Select";
            drr["Name"] = "--Select--";
            // inc gives each new row the next position, so the list keeps the order written here.
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "Code";
            drr["Name"] = "Fixed Asset Code";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "ICODE";
            drr["Name"] = "Item Code";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "Description";
            drr["Name"] = "Description";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "ModelNo";
            drr["Name"] = "Model No";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "SERIAL";
            drr["Name"] = "SERIAL No";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "Make";
            drr["Name"] = "Make";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "BatchNo";
            drr["Name"] = "Batch No";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "OurSNO";
            drr["Name"] = "Our SNO";
            dt.Rows.InsertAt(drr, inc++);



            drr = dt.NewRow();
            drr["Code"] = "FACost";
            drr["Name"] = "Cost";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "FALife";
            drr["Name"] = "Life";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "AfterLifeCost";
            drr["Name"] = "Cost After Life";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "CurrLocCode";
            drr["Name"] = "Current Location";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            // "vcode" is not written to the asset table. Save stores it on the contract as vendor
            // and uses it to decide whether a contract row is written.
            drr["Code"] = "vcode";
            drr["Name"] = "vendor code";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            // VRefNo, Remarks, SerContractTyp, StartDate and EndDate go to the service contract
            // record instead of the asset.
            drr["Code"] = "VRefNo";
            drr["Name"] = "Refer No";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "Remarks";
            drr["Name"] = "Remarks";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "SerContractTyp";
            drr["Name"] = "Service Contract Type";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "StartDate";
            drr["Name"] = "Start Date";
            dt.Rows.InsertAt(drr, inc++);

            drr = dt.NewRow();
            drr["Code"] = "EndDate";
            drr["Name"] = "End Date";
            dt.Rows.InsertAt(drr, inc++);

            return dt;
        }

        protected void btnupload_Click(object sender, EventArgs e)
        {
            string filePath = string.Empty;
            // Only uploads whose reported content type is application/vnd.ms-excel are read;
            // anything else is ignored without a message.
            if (fileupload.HasFile == true)
            {
                if (fileupload.PostedFile.ContentType.Equals("application/vnd.ms-excel"))
                {
                    // The upload is written to a temporary file for parsing, and the finally block
                    // deletes that file even when parsing throws.
                    filePath = System.IO.Path.GetTempFileName();
                    try
                    {
                        fileupload.SaveAs(filePath);
                        Session["Dataval"] = ReadToEnd(filePath);
                        gv_GridView.DataSource = Session["Dataval"];

                        gv_GridView.DataBind();
                    }
                    finally
                    {
                        System.IO.File.Delete(filePath);
                    }
                    // sheetColumns was filled by ReadToEnd earlier in this request. Every GridCol
                    // row gets a drop-down bound to the same field list.
                    if (sheetColumns.Rows.Count > 0)
                    {
                        GridCol.DataSource = sheetColumns;
                        GridCol.DataBind();
                        DataTable dtcmb = fillcombo();
                        if (dtcmb != null)
                        {
                            foreach (GridViewRow dr in GridCol.Rows)
                            {
                                ComboBox cmb = (ComboBox)dr.FindControl("ddl");
                                cmb.DataSource = dtcmb;
                                cmb.DataValueField = "Code";
                                cmb.DataTextField = "Name";
                                cmb.DataBind();

                            }
                        }
                        btnvalidate.Enabled = true;
                    }



                }
            }

        }

        #region Save
        /// <summary>
        /// Inserts one asset row from the collected values within the caller's transaction. It
        /// either returns true or logs and rethrows, so a failure reaches btnsvdb_Click and rolls
        /// back the whole import.
        /// </summary>
        public bool saveassetimport(ColumnDataCollection coll, System.Data.Common.DbTransaction trans)
        {
            try
            {
                Common.UpdateTable("ERP_FA_FixedAssets", coll, AisUpdateTableType.Insert, "", conn, trans);

                return true;
            }
            catch (Exception ex)
            {
                Common.logquery(ex.Message);
                Common.logException(ex);
                throw;
            }
        }
        public bool savescimport(ColumnDataCollection coll, System.Data.Common.DbTransaction trans)
        {
            try
            {
                string Code;

                // Finds the highest existing contract code starting with "AMC0". The query runs
                // inside the same transaction, so contracts inserted for earlier rows of this
                // import are counted.
                string sqlstr = "Select Max(Code) as NewCode from ERP_FA_AMCS where Code like 'AMC0%'";

                DataTable dt = Common.GetTable(sqlstr, "ERP_FA_AMCS", conn, trans, 1);
                Code = Common.MyCStr(dt.Rows[0]["NewCode"]);
                // With no existing code, AMC000000 is used as the base, and Common.incval derives
                // the new code from it.
                if (Common.MyLen(Code) == 0) Code = "AMC000000";
                Code = Common.incval(Code);
                coll.Add("code", Code);
                // facode was set by btnsvdb_Click from the row being saved, linking the contract
                // to its asset.
                coll.Add("facode", facode);
                coll.Add("idate", DateTime.Today);
                Common.UpdateTable("ERP_FA_AMCS", coll, AisUpdateTableType.Insert, "", conn, trans);
                return true;
            }
            catch (Exception ex)
            {
                Common.logquery(ex.Message);
                Common.logException(ex);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Runs the whole import in one transaction on conn. For each session row it splits mapped
        /// cells into asset values (coll) and contract values (colls), inserts the asset, then
        /// inserts the contract when a vendor was given. Any exception rolls back every row and
        /// shows its message; otherwise a success alert is shown. Save is then disabled, so saving
        /// again needs another validation.
        /// </summary>
        protected void btnsvdb_Click(object sender, EventArgs e)
        {
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                isservicecontract = false;
                ColumnDataCollection coll = null;
                ColumnDataCollection colls = null;
                string cellText = null;
                DataTable data = (DataTable)Session["Dataval"];
                // Header cell i is read as data column i, the same pairing validated used.
                int colcount = gv_GridView.HeaderRow.Cells.Count;
                for (int row = 0; row < data.Rows.Count; row++)
                {
                    // Fresh collections for each row, so values from the previous row are not
                    // reused.
                    coll = new ColumnDataCollection();
                    colls = new ColumnDataCollection();

                    for (int col = 0; col < colcount; col++)
                    {
                        string colhv = Common.MyCStr(gv_GridView.HeaderRow.Cells[col].Text);

                        foreach (coldata item in clsFAMenu.colldata)
                        {
                            // Columns still mapped to "Select" are skipped.
                            if (Common.AISCompareString(colhv, Common.MyCStr(item.text)) == AISCompareStringResult.Equal && Common.AISCompareString(Common.MyCStr(item.Code), "Select") != AISCompareStringResult.Equal)
                            {

                                cellText = Common.MyCStr(data.Rows[row][col]);
                                cellText = cellText.Replace("&nbsp;", "");

                                // The code is wrapped in commas before the search, so it matches
                                // only a whole entry. For example, "DATE" would search for
                                // ",DATE," and not be found.
                                if (",VREFNO,REMARKS,SERCONTRACTTYP,STARTDATE,ENDDATE,".Contains("," + Common.AISUCase(item.Code) + ","))
                                {
                                    if (Common.AISCompareString(Common.MyCStr(item.Code), Common.AISUCase("StartDate")) == AISCompareStringResult.Equal || Common.AISCompareString(Common.MyCStr(item.Code), Common.AISUCase("EndDate")) == AISCompareStringResult.Equal)
                                    {
                                        // Start and end dates are converted with MyCDate; the
                                        // other contract fields are stored as text.
                                        colls.Add(Common.MyCStr(item.Code), Common.MyCDate(cellText));
                                    }
                                    else
                                    {
                                        colls.Add(Common.MyCStr(item.Code), cellText);
                                    }
                                }
                                else
                                {
                                    // Every other mapped field except vcode goes to the asset
                                    // insert, using its code as the column name.
                                    if (Common.AISCompareString(Common.MyCStr(item.Code), Common.AISUCase("vcode")) != AISCompareStringResult.Equal)
                                        coll.Add(Common.MyCStr(item.Code), cellText);

                                }

                                // The vendor cell is stored as vendor on the contract, and
                                // vendorcode records whether it is blank. isservicecontract marks
                                // that the row had a vendor column.
                                if (Common.AISCompareString(Common.MyCStr(item.Code), Common.AISUCase("vcode"))==AISCompareStringResult.Equal)
                                {
                                    colls.Add("vendor", cellText);
                                    if (Common.MyLen(cellText) > 0)
                                    {
                                        vendorcode = true;
                                    }
                                    else
                                    {
                                        vendorcode = false;
                                    }
                                    isservicecontract = true;
                                }
                                if (Common.AISCompareString(Common.MyCStr(item.Code), Common.AISUCase("code")) == AISCompareStringResult.Equal && Common.MyLen(cellText) > 0)
                                {
                                    // A blank code cell leaves facode as it was; validation
                                    // rejects blank codes before save is enabled.
                                    facode = cellText;
                                }


                            }
                        }


                    }
                    // saveassetimport returns true or throws, so this branch runs for every saved
                    // asset. Clearing isservicecontract means the next row must set it again.
                    if (saveassetimport(coll, trans))
                    {
                        if (isservicecontract == true)
                        {
                            if (vendorcode == true)
                            {
                                savescimport(colls, trans);
                            }
                            isservicecontract = false;
                        }
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                Common.logquery(ex.Message);
                Common.logException(ex);
                trans.Rollback();
                // The message is JavaScript-encoded because it is embedded in the alert script
                // below.
                clsFAMenu.Errormsg = HttpUtility.JavaScriptStringEncode(ex.Message);
            }
            if (clsFAMenu.Errormsg.Length > 0)
            {

                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Alert", "javascript:alert('" + clsFAMenu.Errormsg + "');", true);
            }
            else
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Alert", "javascript:alert('Data Saved Successfully');", true);
            btnsvdb.Enabled = false;
            // Cleared so the next save does not show an old message.
            clsFAMenu.Errormsg = "";
        }

        protected void gv_GridView_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        protected void gv_GridView_PageIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The grid keeps no data between postbacks, so each page change rebinds from the table in
        /// Session["Dataval"].
        /// </summary>
        protected void gv_GridView_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gv_GridView.PageIndex = e.NewPageIndex;
            gv_GridView.DataSource = Session["Dataval"];
            gv_GridView.DataBind();
        }
    }
}
