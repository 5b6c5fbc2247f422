/*
 * Drives the asset pages through SiteClient as a logged-in user and checks both the HTML that
 * comes back and, after saves, the rows in the database. The asset list is checked for its Excel,
 * Word and PDF exports and for the script calls its buttons emit. The asset form is checked for a
 * new save and for a location change with its history rows. The location master is checked for
 * adding a location through its form and deleting it by its check box.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace FixedAssets.Tests
{
    public class AssetTests
    {
        [Fact]
        public void AssetListExportsItsRowsAndItsButtonsOpenTheForms()
        {
            SiteClient site = SiteClient.LoggedIn();
            Assert.Contains("Infusion Pump 1", site.Html);
            // The Excel export is reached by posting a click on ImageButton1 to the export URL.
            // The expected table has a header row of captions and then one cell per field.
            site.Post("AssetManagement.aspx?Export=Yes&Type=Excel", site.ImageClick("ImageButton1"));
            Assert.Equal("application/vnd.ms-excel", site.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains("<tr><th>Description</th><th>Model No</th><th>Make</th><th>Location</th></tr>", site.Html);
            Assert.Contains("<tr><td>Infusion Pump 1</td><td>IP-200</td><td>Medex</td><td>ICU</td></tr>", site.Html);
            site.Get("AssetManagement.aspx?Export=Yes&Type=Word");
            Assert.Equal("application/vnd.ms-word", site.Response.Content.Headers.ContentType.MediaType);
            site.Get("AssetManagement.aspx?Export=Yes&Type=pdf");
            Assert.Equal("application/pdf", site.Response.Content.Headers.ContentType.MediaType);
            // A PDF body begins with its version header, and Tj is the PDF operator that draws a
            // string, so the asset name must appear as text drawn on the page.
            Assert.StartsWith("%PDF-1.4", site.Html);
            Assert.Contains("(Infusion Pump 1) Tj", site.Html);

            site.Get("AssetManagement.aspx");
            // With no grid row selected, Open emits no ShowForm call at all, while New emits it
            // with an empty code.
            site.PostBack("AssetManagement.aspx", "cmdOpen", "");
            Assert.Equal(System.Net.HttpStatusCode.OK, site.Response.StatusCode);
            Assert.DoesNotContain("ShowForm(\"", site.Html);
            site.PostBack("AssetManagement.aspx", "cmdNew", "");
            Assert.Contains("ShowForm(\"\")", site.Html);
            // Select$1 is the GridView select command for row index 1, the second row. Open then
            // passes that row's code to ShowForm.
            site.PostBack("AssetManagement.aspx", "maingrida", "Select$1");
            site.PostBack("AssetManagement.aspx", "cmdOpen", "");
            Assert.Matches("ShowForm\\(\"[A-Z]+\\d+\"\\)", site.Html);
            // The selected row is found by its highlight colour and its first cell, so the code
            // passed to ShowForm must be that row's code and not just any code.
            string selected = System.Text.RegularExpressions.Regex.Match(site.Html, "#FFEE99;\">\\s*<td>([A-Z]+\\d+)</td>").Groups[1].Value;
            Assert.Contains("ShowForm(\"" + selected + "\")", site.Html);
            site.PostBack("AssetManagement.aspx", "cmdimport", "");
            Assert.EndsWith("/frmimport.aspx", site.Response.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void AssetFormSavesANewAssetAndRecordsEachLocationChange()
        {
            SiteClient site = SiteClient.LoggedIn();
            site.Get("AssetForm.aspx?Code=");
            site.Post("AssetForm.aspx?Code=", new Dictionary<string, string> { { "Name:txtDescription", "Defibrillator 1" }, { "Name:ddItem", "IT002" }, { "Name:ddLocation", "LC0001" }, { "Name:txtCost", "120000" }, { "Name:btnSave", "Save" } });
            Assert.Contains("Data Saved Successfully.", site.Html);
            // The new code is read back from the database because the form assigns it itself.
            string code = (string)SiteClient.Query("select code from ERP_FA_FixedAssets where description = 'Defibrillator 1'").Rows[0][0];

            site.Get("AssetForm.aspx?Code=" + code);
            Assert.Contains("value=\"Defibrillator 1\"", site.Html);
            site.Post("AssetForm.aspx?Code=" + code, new Dictionary<string, string> { { "Name:ddLocation", "LC0002" }, { "Name:txtReason", "Moved for the ward" }, { "Name:btnSave", "Save" } });
            DataTable history = SiteClient.Query("select location, changereason, changedate from ERP_FA_LocationTR where facode = @p0 order by code", code);
            // Changing the location keeps the old row and closes it. The first row, LC0001, gets a
            // change date, and the second, LC0002 with the reason, stays open with a null change
            // date.
            Assert.Equal(2, history.Rows.Count);
            Assert.Equal("LC0001", history.Rows[0]["location"]);
            Assert.NotEqual(System.DBNull.Value, history.Rows[0]["changedate"]);
            Assert.Equal("Moved for the ward", history.Rows[1]["changereason"]);
            Assert.Equal(System.DBNull.Value, history.Rows[1]["changedate"]);
            site.Get("AssetForm.aspx?Code=" + code);
            // LC0002 reads as Ward A, so the form shows the name of the asset's latest location.
            Assert.Contains("Ward A", site.Html);
            // A fresh login's asset list already includes the saved asset.
            Assert.Contains("Defibrillator 1", SiteClient.LoggedIn().Html);
        }

        [Fact]
        public void LocationMasterAddsAndDeletesCheckedLocations()
        {
            SiteClient site = SiteClient.LoggedIn();
            site.Get("LocationMaster.aspx");
            site.Post("LocationMaster.aspx", new Dictionary<string, string> { { "Name:cmdNew", "New" } });
            Assert.Contains("LocationTrans(\"\")", site.Html);
            site.Get("LocationForm.aspx");
            site.Post("LocationForm.aspx", new Dictionary<string, string> { { "Name:txtName", "Physiotherapy" }, { "Name:btnSave", "Save" } });
            site.Get("LocationMaster.aspx");
            Assert.Contains("Physiotherapy", site.Html);

            string code = (string)SiteClient.Query("select acode from ERP_FA_LocationMasterNew where locname = 'Physiotherapy'").Rows[0][0];
            // Counts the locations whose code sorts before the new one, which gives the new
            // location's zero-based place in code order and so picks its check box. For example,
            // with two codes before it, the third check box, index 2, is ticked. This holds only
            // while the grid lists locations in acode order.
            int row = SiteClient.Query("select acode from ERP_FA_LocationMasterNew order by acode").Select("acode < '" + code + "'").Length;
            site.Post("LocationMaster.aspx", new Dictionary<string, string> { { site.Names("check")[row], "on" }, { "Name:cmddelete", "Delete" } });
            Assert.DoesNotContain("Physiotherapy", site.Html);
            Assert.Contains("Ward A", site.Html);
        }
    }
}
