/*
 * Drives the fixed-asset report, AMC due report, complaint register and usage summary pages
 * through a logged-in SiteClient, then checks the returned HTML and the export responses. Post
 * resubmits the form of the page the client last loaded, changing only the listed fields, so a Get
 * or an earlier Post must always come first. A radio-button change is posted on its own, so the
 * next post, which sets the dropdown and clicks Show, starts from the page the server returns for
 * that choice. Some tests insert rows or count them directly in the database, so the expected
 * counts follow whatever data is already there.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using AISWebCommon;
using Xunit;

namespace FixedAssets.Tests
{
    public class ReportTests
    {
        [Fact]
        public void FixedAssetReportFiltersByItemAddressAndLocationAndExportsTheFilter()
        {
            // The client keeps one cookie container, so the session from the login post carries
            // into every later request.
            SiteClient site = SiteClient.LoggedIn();
            // The code query filters the list to one item code: IT001 covers the pump asset but
            // not the wheel chair.
            site.Get("FixedAssetReport.aspx?code=IT001");
            Assert.Contains("Infusion Pump 1", site.Html);
            Assert.DoesNotContain("Wheel Chair 1", site.Html);
            // Reloads the unfiltered page so the next post carries that page's form, not the form
            // of the code-filtered view.
            site.Get("FixedAssetReport.aspx");
            // "Name:loc" resolves to the first field named loc or ending in $loc; the value
            // rbSelect picks that radio option.
            site.Post("FixedAssetReport.aspx", new Dictionary<string, string> { { "Name:loc", "rbSelect" } });
            site.Post("FixedAssetReport.aspx", new Dictionary<string, string> { { "Name:ddlocation", "LC0002" }, { "Name:cmdShow", "Show" } });
            Assert.Contains("Wheel Chair 1", site.Html);
            Assert.DoesNotContain("Infusion Pump 1", site.Html);
            // ImageClick adds .x and .y coordinates for the image button, which is how a browser
            // submits an image input; Fields skips image inputs, so without these the server sees
            // no click.
            site.Post("FixedAssetReport.aspx?Export=Yes&Type=Excel", site.ImageClick("ImageButton3", new Dictionary<string, string> { { "Name:ddlocation", "LC0002" } }));
            Assert.Equal("application/vnd.ms-excel", site.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains("<th>Vendor</th>", site.Html);
            // Asserting the whole run of cells pins the column order: description, then vendor,
            // then the next column.
            Assert.Contains("<td>Wheel Chair 1</td><td>Movo</td><td>S3001</td>", site.Html);
            Assert.DoesNotContain("Infusion Pump 1", site.Html);
            // A plain GET with Type=pdf carries no form fields; a PDF body always starts with the
            // %PDF header.
            site.Get("FixedAssetReport.aspx?Export=Yes&Type=pdf");
            Assert.StartsWith("%PDF", site.Html);
        }

        [Fact]
        public void FixedAssetReportPagesThroughTheFilteredList()
        {
            using (DbConnection conn = SiteClient.OpenDatabase())
            {
                // Inserts 21 rows, codes PG000 to PG020, all at LC0002, so the filtered list is
                // sure to run onto a second page.
                for (int i = 0; i < 21; i++)
                {
                    ColumnDataCollection cols = new ColumnDataCollection();
                    cols.Add("code", "PG" + i.ToString("000"));
                    cols.Add("description", "Paged Bed " + i);
                    cols.Add("icode", "IT004");
                    cols.Add("currloccode", "LC0002");
                    Common.UpdateTable("ERP_FA_FixedAssets", cols, AisUpdateTableType.Insert, "", conn, null);
                }
            }
            // Counted after the inserts, so the total includes any LC0002 assets that were already
            // there.
            long inWard = (long)SiteClient.Query("select count(*) from ERP_FA_FixedAssets where currloccode = 'LC0002'").Rows[0][0];
            SiteClient site = SiteClient.LoggedIn();
            site.Get("FixedAssetReport.aspx");
            // The onclick handler is HTML-encoded (&#39; for quotes), and \w* allows for the
            // generated id prefix.
            Assert.Matches("onclick=\"GetSelection\\(&#39;\\w*rbSelect&#39;\\)\"", site.Html);
            site.Post("FixedAssetReport.aspx", new Dictionary<string, string> { { "Name:loc", "rbSelect" } });
            site.Post("FixedAssetReport.aspx", new Dictionary<string, string> { { "Name:ddlocation", "LC0002" }, { "Name:cmdShow", "Show" } });
            // PostBack finds the __doPostBack target ending in maingrida and sends Page$2 as the
            // event argument. The dropdown value posted with it keeps the location filter.
            site.PostBack("FixedAssetReport.aspx", "maingrida", "Page$2");
            Assert.Contains("selected=\"selected\" value=\"LC0002\"", site.Html);
            // Each LC0002 row renders a Ward A cell, so the count equals the rows on page 2. With
            // 20 rows on page 1, a total of 24 would leave 4 here.
            Assert.Equal(inWard - 20, System.Text.RegularExpressions.Regex.Matches(site.Html, "<td>Ward A</td>").Count);
            Assert.DoesNotContain("<td>ICU</td>", site.Html);
        }

        [Fact]
        public void AmcDueReportShowsAndExportsContractsEndingInThePresetRange()
        {
            using (DbConnection conn = SiteClient.OpenDatabase())
            {
                ColumnDataCollection cols = new ColumnDataCollection();
                cols.Add("code", "AMCR01");
                cols.Add("facode", "FA000001");
                cols.Add("vendor", "V001");
                // The contract ends today, inside the range the page shows on first load, which
                // the next Get relies on.
                cols.Add("enddate", DateTime.Today.AddHours(9));
                Common.UpdateTable("ERP_FA_AMCS", cols, AisUpdateTableType.Insert, "", conn, null);
            }
            SiteClient site = SiteClient.LoggedIn();
            site.Get("AMC_Due_Report1.aspx");
            Assert.Contains("Infusion Pump 1", site.Html);
            // Picking Custom is posted alone, before the date fields are filled and Show is
            // clicked.
            site.Post("AMC_Due_Report1.aspx", new Dictionary<string, string> { { "Name:days", "Custom" } });
            // The range ends yesterday, so today's contract drops out. Dates use the M/d/yyyy
            // form.
            site.Post("AMC_Due_Report1.aspx", new Dictionary<string, string> { { "Name:txtFromDate", "1/1/2020" }, { "Name:txtToDate", DateTime.Today.AddDays(-1).ToString("M/d/yyyy") }, { "Name:btnShow", "Show" } });
            Assert.DoesNotContain("Infusion Pump 1", site.Html);
            site.Get("AMC_Due_Report1.aspx?Export=Yes&Type=pdf");
            Assert.Equal("application/pdf", site.Response.Content.Headers.ContentType.MediaType);
            // Tj is the PDF text-showing operator, so this checks that the literal item name
            // appears in the body.
            Assert.Contains("(Infusion Pump 1) Tj", site.Html);
            // Reloads the page to return to the first-load range before the Excel export is
            // clicked.
            site.Get("AMC_Due_Report1.aspx");
            site.Post("AMC_Due_Report1.aspx?Export=Yes&Type=Excel", site.ImageClick("ImageButton1"));
            Assert.Contains("<tr><td>Infusion Pump 1</td><td>ICU</td><td>IP-200</td><td>MediServ Ltd</td>", site.Html);
        }

        [Fact]
        public void ComplaintRegisterFiltersByRangeStatusAndItem()
        {
            SiteClient site = SiteClient.LoggedIn();
            site.Get("Complain_Register.aspx");
            // The first-load range shows the jammed-wheel complaint but not the pump complaint,
            // which the wider range below adds.
            Assert.Contains("Wheel jammed", site.Html);
            Assert.Matches("onclick=\"GetStatusSelection\\(&#39;\\w*rdbpending&#39;\\)\"", site.Html);
            Assert.DoesNotContain("Pump alarm not working", site.Html);
            site.Post("Complain_Register.aspx", new Dictionary<string, string> { { "Name:days", "Last Month" } });
            Assert.Contains("Pump alarm not working", site.Html);
            Assert.Contains("Display flickers", site.Html);
            // The Last Month range stays in the posted form, so only the status filter changes
            // here.
            site.Post("Complain_Register.aspx", new Dictionary<string, string> { { "Name:status", "rdbcompleted" }, { "Name:btnShow", "Show" } });
            Assert.Contains("Display flickers", site.Html);
            Assert.DoesNotContain("Wheel jammed", site.Html);
            // Status and item mode change together, with no Show click; the item itself is chosen
            // in the export post.
            site.Post("Complain_Register.aspx", new Dictionary<string, string> { { "Name:status", "rdbpending" }, { "Name:item", "rdbSelectedItem" } });
            site.Post("Complain_Register.aspx?Export=Yes&Type=Word", site.ImageClick("ImageButton2", new Dictionary<string, string> { { "Name:ddItems", "IT003" } }));
            Assert.Equal("application/vnd.ms-word", site.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains("<td>Wheel Chair</td><td>Ward A</td><td>MediServ Ltd</td><td>Wheel jammed</td>", site.Html);
            Assert.DoesNotContain("Pump alarm not working", site.Html);
        }

        [Fact]
        public void UsageSummaryCountsAssetsPerItemAndLinksToTheReport()
        {
            // Counted before the page loads, so the expected count matches the data the page
            // reads.
            long pumps = (long)SiteClient.Query("select count(*) from ERP_FA_FixedAssets where icode = 'IT001'").Rows[0][0];
            SiteClient site = SiteClient.LoggedIn();
            site.Get("UsageSummaryReport.aspx");
            // The ? in the link is escaped for the regex, and the count cell must equal the
            // database count.
            Assert.Matches("<td>IT001</td><td><a href=\"FixedAssetReport.aspx\\?code=IT001\">Infusion Pump</a></td><td>" + pumps + "</td>", site.Html);
        }
    }
}
