/*
 * Code-behind for a master page whose Page_Load is empty; it adds no server-side behaviour to the
 * form and content placeholder it declares.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Common;
using AISWebCommon;

namespace FixedAssetsManagement
{
    public partial class LoginNew : System.Web.UI.MasterPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
