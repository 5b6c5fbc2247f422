/*
 * Binds the result of clsFixedAssets.GetAssetSummary to a grid on every request, postbacks
 * included, with no filter or caching.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AISWebCommon;

namespace FixedAssetsManagement
{
    public partial class UsageSummaryReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            gvSummary.DataSource = clsFixedAssets.GetAssetSummary(Common.GetConnection("conn"), null);
            gvSummary.DataBind();
        }
    }
}
