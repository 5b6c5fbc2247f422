/*
 * Master page for transaction forms that redirects to Login.aspx on init when the session holds no
 * UserID or an empty one.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using AISWebCommon;


namespace FixedAssetsManagement
{
    public partial class TrasectionForm : System.Web.UI.MasterPage
    {
        protected void Page_Init(object sender, EventArgs e)
        {

            if (Session["UserID"] == null || Common.MyLen(Session["UserID"])==0)
            {
                Response.Redirect("~/Login.aspx", true);
            }
        }
    }
}
