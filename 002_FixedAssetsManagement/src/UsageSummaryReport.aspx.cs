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
            System.Data.Common.DbConnection conn = Common.GetConnection("conn");
            try
            {
                gvSummary.DataSource = clsFixedAssets.GetAssetSummary(conn, null);
                gvSummary.DataBind();
            }
            finally { conn.Close(); }
        }
    }
}
