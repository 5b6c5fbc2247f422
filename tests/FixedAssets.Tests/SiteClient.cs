using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace FixedAssets.Tests
{
    /// <summary>
    /// A browser-like client of the started site (FA_URL): keeps cookies and posts a page's form
    /// back as a browser would, with every enabled field's current value.
    /// </summary>
    public class SiteClient
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("FA_URL") ?? "http://localhost:8090/";
        private static readonly Regex Attribute = new Regex("([\\w:.-]+)\\s*=\\s*\"([^\"]*)\"");
        private readonly HttpClient http;
        public string Html = "";
        public HttpResponseMessage Response;

        public SiteClient(bool followRedirects = true)
        {
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = followRedirects }) { BaseAddress = new Uri(BaseUrl) };
        }

        public static SiteClient LoggedIn()
        {
            SiteClient site = new SiteClient();
            site.Get("Login.aspx");
            site.Post("Login.aspx", new Dictionary<string, string> { { "Name:txtUserName", "admin" }, { "Name:txtPWD", "admin123" }, { "Name:btnLogin", "Login" } });
            return site;
        }

        public string Send(HttpRequestMessage request)
        {
            request.Headers.Referrer = Response == null ? null : Response.RequestMessage.RequestUri;
            Response = http.SendAsync(request).Result;
            Html = Response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path));
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Attribute.Matches(tag))
            {
                attributes[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            return attributes;
        }

        /// <summary>
        /// The name of the field whose name ends with the given suffix; "Name:" + suffix in a field list.
        /// </summary>
        public string Name(string suffix)
        {
            return Regex.Matches(Html, "name=\"([^\"]*)\"").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value))
                .First(n => n == suffix || n.EndsWith("$" + suffix));
        }

        /// <summary>
        /// Every field name that ends with the suffix, in the page's order.
        /// </summary>
        public List<string> Names(string suffix)
        {
            return Regex.Matches(Html, "name=\"([^\"]*\\$" + Regex.Escape(suffix) + ")\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        /// <summary>
        /// The changes plus a click on the image button whose id ends with imageButton.
        /// </summary>
        public Dictionary<string, string> ImageClick(string imageButton, Dictionary<string, string> changes = null)
        {
            changes = changes ?? new Dictionary<string, string>();
            changes[Name(imageButton) + ".x"] = "1";
            changes[Name(imageButton) + ".y"] = "1";
            return changes;
        }

        /// <summary>
        /// Posts back as a link of the control whose id ends with controlId does, with that argument.
        /// </summary>
        public string PostBack(string path, string controlId, string argument, Dictionary<string, string> changes = null)
        {
            string target = Regex.Match(WebUtility.HtmlDecode(Html), "__doPostBack\\('([^']*" + Regex.Escape(controlId) + ")'").Groups[1].Value;
            Dictionary<string, string> fields = new Dictionary<string, string>(changes ?? new Dictionary<string, string>());
            fields["__EVENTTARGET"] = target;
            fields["__EVENTARGUMENT"] = argument;
            return Post(path, fields);
        }

        /// <summary>
        /// An open connection to the site's database (FA_TEST_CONN) through the SQL Server stand-in.
        /// </summary>
        public static System.Data.Common.DbConnection OpenDatabase()
        {
            System.Data.Common.DbConnection conn = new SqlServerStandIn.StandInConnection(Environment.GetEnvironmentVariable("FA_TEST_CONN") ?? "Host=localhost;Database=fixedassets_test;Username=fixedassets;Password=fixedassets");
            conn.Open();
            return conn;
        }

        /// <summary>
        /// A table of the query's rows on the site's database.
        /// </summary>
        public static System.Data.DataTable Query(string sql, params object[] values)
        {
            using (System.Data.Common.DbConnection conn = OpenDatabase())
            {
                return AISWebCommon.Common.GetTable(sql, "t", conn, null, 1, values);
            }
        }

        /// <summary>
        /// The fields the current page's form posts: enabled inputs, checked boxes, selected options.
        /// </summary>
        public Dictionary<string, string> Fields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                Dictionary<string, string> a = Attributes(m.Value);
                string type = a.ContainsKey("type") ? a["type"].ToLowerInvariant() : "text";
                if (!a.ContainsKey("name") || a.ContainsKey("disabled") || type == "submit" || type == "image" || type == "button" || type == "file"
                    || ((type == "radio" || type == "checkbox") && !a.ContainsKey("checked")))
                {
                    continue;
                }
                fields[a["name"]] = a.ContainsKey("value") ? a["value"] : (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                Dictionary<string, string> a = Attributes(m.Groups[1].Value);
                List<Dictionary<string, string>> options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(o => Attributes(o.Value)).ToList();
                if (a.ContainsKey("disabled") || options.Count == 0)
                {
                    continue;
                }
                fields[a["name"]] = (options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options[0])["value"];
            }
            foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                fields[Attributes(m.Groups[1].Value)["name"]] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            return fields;
        }

        private Dictionary<string, string> Merge(Dictionary<string, string> changes)
        {
            Dictionary<string, string> fields = Fields();
            foreach (KeyValuePair<string, string> change in changes)
            {
                string name = change.Key.StartsWith("Name:") ? Name(change.Key.Substring(5)) : change.Key;
                if (change.Value == null)
                {
                    fields.Remove(name);
                }
                else
                {
                    fields[name] = change.Value;
                }
            }
            return fields;
        }

        /// <summary>
        /// Posts the current page's form to path with the changed fields ("Name:id" names a field by
        /// the end of its name; a null value leaves the field out).
        /// </summary>
        public string Post(string path, Dictionary<string, string> changes)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(Merge(changes)) });
        }

        /// <summary>
        /// Posts the current page's form with a file in the field that ends with fileField.
        /// </summary>
        public string PostFile(string path, Dictionary<string, string> changes, string fileField, string fileName, string contentType, string content)
        {
            MultipartFormDataContent body = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in Merge(changes))
            {
                body.Add(new StringContent(field.Value), field.Key);
            }
            ByteArrayContent file = new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(content));
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
            body.Add(file, Name(fileField), fileName);
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = body });
        }
    }
}
