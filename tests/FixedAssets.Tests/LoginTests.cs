/*
 * Checks the login page and the session gate: the wrong-password count, the blank-field
 * validators, and a login handed over from another module with a recorded session id. It also
 * checks the redirect to Login.aspx for visitors without a session and the debug log switched by
 * marker files in the site folder. Most tests post the login form through SiteClient, while the
 * hand-over test builds its own POST.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.Common;
using AISWebCommon;
using Xunit;

namespace FixedAssets.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Form values for the login page's user name, password and Login button.
        /// </summary>
        private static Dictionary<string, string> Login(string user, string password)
        {
            return new Dictionary<string, string> { { "Name:txtUserName", user }, { "Name:txtPWD", password }, { "Name:btnLogin", "Login" } };
        }

        [Fact]
        public void GoodLoginOpensTheAssetListAndWrongOnesAreRefusedUntilTheFourthTry()
        {
            SiteClient site = new SiteClient();
            // The site root sends a new visitor to Login.aspx.
            site.Get("");
            Assert.EndsWith("/Login.aspx", site.Response.RequestMessage.RequestUri.AbsolutePath);
            site.Post("Login.aspx", Login("admin", "wrong"));
            Assert.Contains("Username and Password combination was invalid!", site.Html);
            // An unknown user counts as a failed try as well, making this the second.
            site.Post("Login.aspx", Login("nobody", "admin123"));
            site.Post("Login.aspx", Login("admin", "wrong"));
            // The third failure gives no lock message yet.
            Assert.DoesNotContain("Please try after sometimes", site.Html);
            site.Post("Login.aspx", Login("admin", "wrong"));
            // From the fourth try on, the page reports the failures so far and logs nobody in.
            Assert.Contains("You already try for 3. Please try after sometimes...", site.Html);
            site.Post("Login.aspx", Login("admin", "admin123"));
            // Even the right password is refused now, and the count keeps rising. A new SiteClient
            // below logs in normally.
            Assert.Contains("You already try for 4. Please try after sometimes...", site.Html);
            Assert.EndsWith("/Login.aspx", site.Response.RequestMessage.RequestUri.AbsolutePath);

            site = SiteClient.LoggedIn();
            Assert.EndsWith("/AssetManagement.aspx", site.Response.RequestMessage.RequestUri.AbsolutePath);
            Assert.Contains("FA000001", site.Html);
        }

        [Fact]
        public void BlankFieldsAreStoppedByTheValidators()
        {
            SiteClient site = new SiteClient();
            site.Get("Login.aspx");
            site.Post("Login.aspx", Login("", ""));
            Assert.Contains("Enter the user name", site.Html);
            Assert.Contains("Enter the password", site.Html);
            Assert.EndsWith("/Login.aspx", site.Response.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void AnotherModuleLogsInWithARecordedSession()
        {
            string session;
            using (DbConnection conn = SiteClient.OpenDatabase())
            {
                // Records the session directly in the database, as another module would, so the
                // site must find it in ERP_LoginSessions.
                session = clsCommon.SaveLoginState("admin", "other", "127.0.0.1", conn);
            }
            SiteClient site = new SiteClient();
            // The right password with an unrecorded session id is still refused.
            site.Send(HttpPost("Login.aspx", "admin", "admin123", "unknown", ""));
            Assert.Contains("Username and Password combination was invalid!", site.Html);
            // With the recorded id the site logs the user in and goes to the page named in
            // REQUESTEDPAGE.
            site.Send(HttpPost("Login.aspx", "admin", "admin123", session, "UsageEntry.aspx"));
            Assert.EndsWith("/UsageEntry.aspx", site.Response.RequestMessage.RequestUri.AbsolutePath);
        }

        /// <summary>
        /// Builds the hand-over POST with its four raw fields instead of the login page's form
        /// fields.
        /// </summary>
        private static System.Net.Http.HttpRequestMessage HttpPost(string path, string uid, string pwd, string session, string page)
        {
            return new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, path)
            {
                Content = new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { { "UID", uid }, { "PWD", pwd }, { "SESSIONID", session }, { "REQUESTEDPAGE", page } })
            };
        }

        [Fact]
        public void PagesAndExportsSendAVisitorWithoutASessionToLogin()
        {
            // The 302 response itself is checked below, so this client must not follow redirects.
            SiteClient site = new SiteClient(false);
            foreach (string page in new[] { "AssetManagement.aspx?Export=Yes&Type=Excel", "LocationMaster.aspx", "Complain_Register.aspx?Export=Yes&Type=pdf" })
            {
                site.Get(page);
                // Exports are gated too, and no asset data appears in the redirect's body.
                Assert.Equal(System.Net.HttpStatusCode.Found, site.Response.StatusCode);
                Assert.EndsWith("/Login.aspx", site.Response.Headers.Location.ToString());
                Assert.DoesNotContain("FA000001", site.Html);
            }
        }

        [Fact]
        public void DebugFilesInTheSiteFolderSwitchTheLogForNewSessions()
        {
            // FA_SITE names the site's folder and must be set, or Path.Combine throws.
            string folder = Environment.GetEnvironmentVariable("FA_SITE"), log = Path.Combine(folder, "Debug.log");
            try
            {
                // With EndDebug.txt present, a new session's request writes nothing to Debug.log.
                // Each request uses a new SiteClient because the switch applies to new sessions.
                File.WriteAllText(Path.Combine(folder, "EndDebug.txt"), "");
                new SiteClient().Get("UsageSummaryReport.aspx");
                long before = File.Exists(log) ? new FileInfo(log).Length : 0;
                new SiteClient().Get("UsageSummaryReport.aspx");
                Assert.Equal(before, File.Exists(log) ? new FileInfo(log).Length : 0);
                File.Delete(Path.Combine(folder, "EndDebug.txt"));
                File.WriteAllText(Path.Combine(folder, "StartDebug.txt"), "");
                new SiteClient().Get("UsageSummaryReport.aspx");
                // Only the text written after the saved length is searched, so older log lines
                // cannot satisfy the check.
                Assert.Contains("count(icode) as Quantity", File.ReadAllText(log).Substring((int)before));
            }
            finally
            {
                // Both markers are removed even when an assertion fails, so they do not affect
                // later sessions.
                File.Delete(Path.Combine(folder, "EndDebug.txt"));
                File.Delete(Path.Combine(folder, "StartDebug.txt"));
            }
        }
    }
}
