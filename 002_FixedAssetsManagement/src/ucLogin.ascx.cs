/*
 * Logs a user in from credentials posted by another page on first load or typed and submitted with
 * the login button. ProceedForLogin counts attempts in Session, calls VerifyLogin, and on success
 * stores the user and login session string in Session and redirects to the requested page if
 * IsLocalUrl accepts it, otherwise to AssetManagement.aspx. VerifyLogin checks the password, then
 * either validates a carried-over session id or records a new login state with the client host and
 * IP, closing conn whether it succeeds or throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using AISWebCommon;
using SomeVBFunctions;

namespace FixedAssetsManagement
{
    public partial class ucLogin : System.Web.UI.UserControl
    {
        System.Data.Common.DbConnection conn;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every load, overriding whatever Global.asax chose from the marker files.
            Common.ISINDEBUGMODE = true;
            conn = Common.GetConnection("conn");
            if (IsPostBack == false)
            {
                this.txtUserName.Text = Request.Form["UID"];
                this.txtPWD.Text = Request.Form["PWD"];
                String SessionID = Request.Form["SESSIONID"];
                Session["RequestedPage"] = Request.Form["REQUESTEDPAGE"];
                // When the posting form names no target, the URL of a cross-page post's source
                // page is used instead.
                if (Common.MyLen(Session["RequestedPage"]) == 0 && Page.PreviousPage != null)
                {
                    Session["RequestedPage"] = Page.PreviousPage.Request.Url.AbsoluteUri;
                }
                // Logs in automatically only when both fields arrived non-empty; otherwise focus
                // goes to the user name box.
                if (Common.MyLen(this.txtUserName.Text) > 0 && Common.MyLen(this.txtPWD.Text) > 0)
                {
                    ProceedForLogin(SessionID);
                }
                else
                    this.txtUserName.Focus();
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // A button login carries no earlier session id, so VerifyLogin records a new login
            // state.
            ProceedForLogin("");
        }

        /// <summary>
        /// Returns the login session string, or an empty string when the credentials fail; with a
        /// session id it returns whatever VerifyPreSession gives, which ProceedForLogin treats as
        /// success only if non-empty. Exceptions are logged and rethrown to the caller.
        /// </summary>
        public String VerifyLogin(String UID, String pwd, String reqFromSessionID)
        {
            try
            {
                if (clsCommon.VerifyLogin(UID, pwd, conn))
                {
                    if (Common.MyLen(reqFromSessionID) > 0)
                        return clsCommon.VerifyPreSession(UID, reqFromSessionID, conn);
                    else
                    {
                        String HostName = System.Web.HttpContext.Current.Request.UserHostName;
                        String IP = System.Web.HttpContext.Current.Request.UserHostAddress;
                        return clsCommon.SaveLoginState(UID, HostName, IP, conn);
                    }
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Common.logException(ex);
                Common.logquery(ex.Message);
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Accepts absolute http or https URLs whose host equals the current request host, ignoring
        /// case, and relative paths with no leading //, \ or /\ and no colon anywhere. Example:
        /// /Assets/List.aspx passes, //other/x fails, and null or empty returns false.
        /// </summary>
        private bool IsLocalUrl(String url)
        {
            if (String.IsNullOrEmpty(url))
                return false;
            Uri absolute;
            if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
            {
                return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                    && String.Equals(absolute.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            }
            return !url.StartsWith("//") && !url.StartsWith("\\") && !url.StartsWith("/\\") && url.IndexOf(':') < 0;
        }

        private void ProceedForLogin(String SessionID)
        {
            String errorMessage = "";
            Boolean loggedIn = false;
            // The counter lives in Session and is never reset here. Example: on the fourth try
            // localLogin becomes 4, the alert reports 3, and no verification runs.
            Int32 localLogin = (Int32)Common.MyCDbl(Session["LoginTry"]);
            Session["LoginTry"] = ++localLogin;
            if (localLogin > 3)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "", "JavaScript:alert(\"You already try for " + Common.MyCStr(localLogin - 1) + ". Please try after sometimes...\");", true);
                return;
            }
            try
            {
                String loginSession = VerifyLogin(this.txtUserName.Text, this.txtPWD.Text, SessionID);
                if (Common.MyLen(loginSession) > 0)
                {
                    Session["UserID"] = this.txtUserName.Text;
                    Session["LoginSession"] = loginSession;
                    loggedIn = true;
                }
            }
            catch (Exception ex)
            {
                // The error is logged, kept for the alert and cleared so the page still renders.
                Common.logException(ex);
                Common.logquery(ex.Message);
                errorMessage = ex.Message;
                Server.ClearError();
            }
            if (loggedIn)
            {
                String ToPage = "~/AssetManagement.aspx";
                // The requested page is followed only when IsLocalUrl accepts it; the entry is
                // removed either way, and Redirect with true ends the response.
                if(Common.MyLen(Session["RequestedPage"]) > 0 && IsLocalUrl(Common.MyCStr(Session["RequestedPage"]))) {
                    ToPage = Common.MyCStr(Session["RequestedPage"]);
                }
                Session.Remove("RequestedPage");
                Response.Redirect(ToPage, true);
            }
            else
            { //write Javascript alert message for invalid login
                String script = "Username and Password combination was invalid! Please try again.";
                if (Common.MyLen(errorMessage) > 0)
                {
                    // The message sits inside the alert's double quotes, so it is escaped as a
                    // JavaScript string.
                    script = "Login Faild due to error \\n" + HttpUtility.JavaScriptStringEncode(errorMessage);
                }
                script = "JavaScript:alert(\"" + script + "\");";
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "", script, true);
            }
        }
    }
}
