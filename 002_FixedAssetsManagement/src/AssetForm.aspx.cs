/*
 * Shows one fixed asset in an edit popup and saves it back. The first load fills the item and
 * location lists. When the query string carries a code, it also shows the asset's fields and
 * location history. Saving builds a clsFixedAssets from the inputs and, in one transaction, reads
 * the stored location, saves the asset and, if the location changed, records the change through
 * clsLocationTr. After the commit, a script alerts, reloads the opener and closes the popup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;
using System.Data.Common;

namespace FixedAssetsManagement
{
    /// <summary>
    /// The asset popup that AssetManagement opens as AssetForm.aspx?Code=code (Code empty for a new asset).
    /// </summary>
    public partial class AssetForm : System.Web.UI.Page
    {
        /// <summary>
        /// Read again from the query string on every request, postbacks included. It is empty for a
        /// new asset.
        /// </summary>
        private string code;
        /// <summary>
        /// Opened on every request by Page_Load, since btnSave_Click needs it too.
        /// Common.GetConnection closes it when the page unloads.
        /// </summary>
        DbConnection conn;

        protected void Page_Load(object sender, EventArgs e)
        {
            conn = Common.GetConnection("conn");
            code = Common.MyCStr(Request.QueryString["Code"]).Trim();
            if (IsPostBack == false)
            {
                ddItem.DataSource = clsFixedAssets.GetStoredItems(conn, null);
                ddItem.DataBind();
                // Inserted after DataBind, which would otherwise replace it. The blank first entry
                // stands for no item.
                ddItem.Items.Insert(0, "");
                ddLocation.DataSource = clsLocationMasterNew.GetAllLocationNew(conn);
                ddLocation.DataBind();
                ddLocation.Items.Insert(0, "");
                // Runs after both lists are bound, because ShowAsset selects entries in them.
                if (Common.MyLen(code) > 0)
                {
                    ShowAsset();
                }
                SetFocus(txtDescription);
            }
        }

        private void ShowAsset()
        {
            clsFixedAssets obj = new clsFixedAssets();
            obj.FillData(code, conn, null);
            txtCode.Text = Common.MyCStr(obj.CODE);
            txtDescription.Text = Common.MyCStr(obj.Description);
            // FindByValue gives null for a value missing from the list. IndexOf then gives -1,
            // which leaves no entry selected.
            ddItem.SelectedIndex = ddItem.Items.IndexOf(ddItem.Items.FindByValue(Common.MyCStr(obj.ICODE)));
            txtModelNo.Text = Common.MyCStr(obj.ModelNo);
            txtSerial.Text = Common.MyCStr(obj.SERIALTAG);
            txtMake.Text = Common.MyCStr(obj.Make);
            txtBatchNo.Text = Common.MyCStr(obj.BatchNo);
            txtOurTag.Text = Common.MyCStr(obj.OurTag);
            txtCost.Text = Common.MyCStr(obj.Cost);
            txtLife.Text = Common.MyCStr(obj.LifeInYear);
            txtCostAfterLife.Text = Common.MyCStr(obj.CostAfterLife);
            // A missing costing date shows as empty text.
            txtCostingDate.Text = obj.CostingDate.HasValue ? obj.CostingDate.Value.ToShortDateString() : "";
            ddLocation.SelectedIndex = ddLocation.Items.IndexOf(ddLocation.Items.FindByValue(Common.MyCStr(obj.CurrLocCode)));
            gvLocations.DataSource = clsLocationTr.getLocationsForAsset(code, conn, null);
            gvLocations.DataBind();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            bool isNew = Common.MyLen(code) == 0;
            clsFixedAssets obj = new clsFixedAssets();
            obj.CODE = code;
            obj.Description = txtDescription.Text;
            obj.ICODE = ddItem.SelectedValue;
            obj.ModelNo = txtModelNo.Text;
            obj.SERIALTAG = txtSerial.Text;
            obj.Make = txtMake.Text;
            obj.BatchNo = txtBatchNo.Text;
            obj.OurTag = txtOurTag.Text;
            obj.Cost = Common.MyCDbl(txtCost.Text);
            obj.LifeInYear = Common.MyCDbl(txtLife.Text);
            obj.CostAfterLife = Common.MyCDbl(txtCostAfterLife.Text);
            // A blank date is saved as null rather than the DateTime.MinValue that MyCDate gives
            // for unreadable text.
            obj.CostingDate = Common.MyLen(txtCostingDate.Text.Trim()) > 0 ? Common.MyCDate(txtCostingDate.Text) : (DateTime?)null;
            obj.CurrLocCode = ddLocation.SelectedValue;
            obj.LocationChangeReason = txtReason.Text;

            // The asset save and the location record commit or roll back together.
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Stays empty for a new asset, so any chosen location counts as a change.
                string prevLoc = "";
                if (isNew == false)
                {
                    clsFixedAssets old = new clsFixedAssets();
                    // Read inside the transaction and before SaveData, so it still holds the
                    // location stored before this save.
                    old.FillData(code, conn, trans);
                    prevLoc = Common.MyCStr(old.CurrLocCode);
                }
                obj.SaveData(isNew, conn, trans);
                // No location record is written when the location is blank or unchanged.
                if (Common.MyLen(obj.CurrLocCode) > 0 && obj.CurrLocCode != prevLoc)
                {
                    clsLocationTr tr = new clsLocationTr();
                    tr.FACODE = obj.CODE;
                    tr.ChangeDate = DateTime.Now;
                    // updateDate runs with only FACODE and ChangeDate set, before the new location
                    // fields are filled in.
                    tr.updateDate(conn, trans);
                    tr.Location = obj.CurrLocCode;
                    tr.ChangeReason = obj.LocationChangeReason;
                    tr.FromDate = DateTime.Now;
                    tr.SaveLocation(conn, trans);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The exception is logged, rolled back and rethrown, so the success script below
                // is not registered on failure.
                Common.logException(ex);
                trans.Rollback();
                throw;
            }
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:alert(\"Data Saved Successfully.\");if(window.opener){window.opener.location.href=window.opener.location.href;}close();", true);
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the popup without saving anything.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "", "JavaScript:close();", true);
        }
    }
}
