/*
 * Exercises the usage entry list, the per-asset usage record page and the usage report through a
 * logged-in SiteClient. The record test is one ordered sequence: it looks up a patient, saves a
 * use, confirms the saved row in ERP_FA_UserTR, and only then expects that patient on the report
 * with its filters and exports.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace FixedAssets.Tests
{
    public class UsageTests
    {
        [Fact]
        public void UsageEntryFiltersBySelectedLocationAndOpensTheUsageRecord()
        {
            SiteClient site = SiteClient.LoggedIn();
            site.Get("UsageEntry.aspx");
            Assert.Contains("Wheel Chair 1", site.Html);
            // Each listed asset links to its usage record page by asset code.
            Assert.Contains("FA_workingDetails.aspx?Code=FA000001", site.Html);
            Assert.Matches("onclick=\"GetSelection\\(&#39;\\w*rbAll&#39;\\)\"", site.Html);
            // The location radio is posted alone first; the dropdown and Show follow in the next
            // post.
            site.Post("UsageEntry.aspx", new Dictionary<string, string> { { "Name:loc", "rbSelect" } });
            site.Post("UsageEntry.aspx", new Dictionary<string, string> { { "Name:ddlocation", "LC0001" }, { "Name:cmdShow", "Show" } });
            Assert.Contains("Infusion Pump 1", site.Html);
            Assert.DoesNotContain("Wheel Chair 1", site.Html);
        }

        [Fact]
        public void UsageRecordLooksUpThePatientAndSavesTheUseForTheReport()
        {
            SiteClient site = SiteClient.LoggedIn();
            site.Get("FA_workingDetails.aspx?Code=FA000001");
            Assert.Contains("value=\"Infusion Pump 1\"", site.Html);
            Assert.Contains("value=\"ICU\"", site.Html);
            // The registration number goes in both the text box and the hidden field before the
            // lookup image button is clicked. The lookup then fills the patient name and room
            // fields.
            site.Post("FA_workingDetails.aspx?Code=FA000001", site.ImageClick("btnshow", new Dictionary<string, string> { { "Name:txtregno", "P0002" }, { "Name:HiddenField1", "P0002" } }));
            Assert.Contains("value=\"Anita Das\"", site.Html);
            Assert.Contains("value=\"R205\"", site.Html);
            // Post resends the current form, so the looked-up patient fields travel with the save
            // along with the user and start time.
            site.Post("FA_workingDetails.aspx?Code=FA000001", new Dictionary<string, string> { { "Name:txtuser", "Nurse Mary" }, { "Name:txtFromHH", "0" }, { "Name:txtFromMM", "5" }, { "Name:btnSave", "Save" } });
            Assert.Contains("Data Saved Successfully.", site.Html);
            // The saved row is matched by asset, patient number and user name.
            Assert.NotEmpty(SiteClient.Query("select code from ERP_FA_UserTR where facode = 'FA000001' and patno = 'P0002' and username = 'Nurse Mary'").Rows);

            site.Get("Usage_Report.aspx");
            Assert.Contains("Anita Das", site.Html);
            Assert.Matches("onclick=\"GetLocationSelection\\(&#39;\\w*rdbAllLocation&#39;\\)\"", site.Html);
            // Both radios switch to selected mode in one post, and the dropdowns are set in the
            // next one.
            site.Post("Usage_Report.aspx", new Dictionary<string, string> { { "Name:loc", "rdbSelectedLocation" }, { "Name:item", "rdbSelectedItem" } });
            site.Post("Usage_Report.aspx", new Dictionary<string, string> { { "Name:ddLocation", "LC0001" }, { "Name:ddItems", "IT001" }, { "Name:btnShow", "Show" } });
            Assert.Contains("Anita Das", site.Html);
            // Here the assertion expects text/html rather than a spreadsheet type for this
            // location and item pair.
            site.Post("Usage_Report.aspx?Export=Yes&Type=Excel", site.ImageClick("ImageButton1", new Dictionary<string, string> { { "Name:ddLocation", "LC0002" }, { "Name:ddItems", "IT001" } }));
            Assert.Equal("text/html", site.Response.Content.Headers.ContentType.MediaType);
            site.Post("Usage_Report.aspx?Export=Yes&Type=Word", site.ImageClick("ImageButton2", new Dictionary<string, string> { { "Name:ddLocation", "LC0001" } }));
            Assert.Equal("application/vnd.ms-word", site.Response.Content.Headers.ContentType.MediaType);
            // The Word export is expected to be marked private, not public, for caching.
            Assert.True(site.Response.Headers.CacheControl.Private);
            Assert.False(site.Response.Headers.CacheControl.Public);
            Assert.Contains("<th>Item</th><th>Location</th><th>Patient Name</th><th>From Date</th><th>To Date</th></tr><tr><td>Infusion Pump 1</td><td>ICU</td><td>Anita Das</td>", site.Html);
        }
    }
}
