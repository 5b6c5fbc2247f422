/*
 * Records one usage entry for an asset. The asset named by the Code query string is shown by its
 * description and location. Patient details are filled from the code left in HiddenField1. Save
 * writes a clsUserTR row inside a transaction, with each date rebuilt from its hour and minute
 * boxes by getDateTime. On first load the from and to fields default to the current date, hour and
 * minute. A successful save shows an alert and closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;
using System.Data;
using System.Data.Common;

namespace FixedAssetsManagement
{
    public partial class FA_workingDetails : System.Web.UI.Page
    {
        /// <summary>
        /// Asset code from the query string. It is read again on every request because a new page
        /// instance is created for each one.
        /// </summary>
        private string facode;
        private string code;
        DbConnection conn;
        protected void Page_Load(object sender, EventArgs e)
        {
            conn = Common.GetConnection("conn");
            // Runs on every request, postbacks included, and refills the item and location boxes
            // each time.
            if (Request.QueryString["Code"] != null)
            {

                facode = Common.MyCStr(Request.QueryString["Code"]);
                clsFixedAssets obj = GetAsset(facode);
                txtItem.Text = Common.MyCStr(obj.Description);
                txtLocation.Text = Common.MyCStr(obj.Location);
            }
            // Defaults are set only on first load, so values the user has edited survive
            // postbacks.
            if (IsPostBack == false)
            {
                txtFrom.Text = DateTime.Now.ToShortDateString();
                txtto.Text = DateTime.Now.ToShortDateString();
                // Hour and minute are kept in separate boxes and recombined by getDateTime when
                // saving.
                txtFromHH.Text = Common.MyCStr(DateTime.Now.Hour);
                txtFromMM.Text = Common.MyCStr(DateTime.Now.Minute);
                txtToHH.Text = Common.MyCStr(DateTime.Now.Hour);
                txtToMM.Text = Common.MyCStr(DateTime.Now.Minute);
                SetFocus(txtregno);

            }
            // A non-empty HiddenField1 holds a patient code; the first row returned fills the
            // patient boxes on each request.
            if (Common.MyLen(HiddenField1.Value) > 0)
            {
                
                code = HiddenField1.Value;
                DataTable table = clsPatient.GetPatientByCode(code, conn, null);
                txtregno.Text = Common.MyCStr(table.Rows[0]["PATNO"]);
                txtpatName.Text = Common.MyCStr(table.Rows[0]["NAME"]);
                txtage.Text = Common.MyCStr(table.Rows[0]["AGE"]);
                txtsex.Text = Common.MyCStr(table.Rows[0]["SEX"]);
                txtroomNo.Text = Common.MyCStr(table.Rows[0]["ROOMNO"]);
            }

        }
        /// <summary>
        /// Loads one asset through FillData on the page's conn. The finally block closes conn
        /// whether FillData returns or throws.
        /// </summary>
        public clsFixedAssets GetAsset(string code)
        {
            try
            {
                clsFixedAssets assets = new clsFixedAssets();

                assets.FillData(code, conn, null);
                return assets;
            }
            catch (Exception ex)
            {
                // Logs the exception and its message, then rethrows it to the caller.
                Common.logException(ex);
                Common.logquery(ex.Message);
                throw ex;
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Adds hh hours and mm minutes to the parsed date; for example, hh "9" and mm "30" move it
        /// 9.5 hours later.
        /// </summary>
        protected DateTime getDateTime(string date, string hh, string mm)
        {
            DateTime ldt_mydate = Common.MyCDate(date);
            ldt_mydate = ldt_mydate.AddHours(Common.MyCDbl(hh));
            return ldt_mydate.AddMinutes(Common.MyCDbl(mm));
        }
       

        /// <summary>
        /// Uses its own connection. A true result from SaveData commits, false rolls back, and an
        /// exception is logged, rolled back and rethrown. The finally block closes the connection
        /// in each case.
        /// </summary>
        public bool SaveUserTR(clsUserTR obj, bool isNew)
        {
            DbConnection con = Common.GetConnection("Conn");
            try
            {
                DbTransaction trans = con.BeginTransaction();
                try
                {
                    if (obj.SaveData(isNew, con, trans))
                    {
                        trans.Commit();
                        return true;
                    }
                     
                    trans.Rollback();
                    return false;

                }

                catch (Exception ex)
                {
                    Common.logException(ex);
                    Common.logquery(ex.Message);
                    trans.Rollback();
                    throw ex;
                }
            }
            finally
            {
                con.Close();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            clsUserTR obj = new clsUserTR();
            obj.Facode = Common.MyCStr(facode);
            obj.FromTime = getDateTime(txtFrom.Text, txtFromHH.Text, txtFromMM.Text);
            obj.ToTime = getDateTime(txtto.Text, txtToHH.Text, txtToMM.Text);
            obj.UserName = Common.MyCStr(txtuser.Text);
            obj.Remarks = Common.MyCStr(txtremarks.Text);
            obj.PatNo = Common.MyCStr(txtregno.Text);
          
                // isNew is true when obj.Code has length zero.
                if (SaveUserTR(obj, Common.MyLen(obj.Code) == 0))
                {
                    // The alert appears first; close() then shuts the browser window once it is
                    // dismissed.
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:alert(\"Data Saved Successfully.\");close();", true);
                   
                }
           
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the window without saving anything.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:close();", true);
        }
        
    }
}
