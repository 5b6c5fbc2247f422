/*
 * Unit checks of the shared helpers in Common and of the report writer in clsAisReportSetting,
 * called directly without the site.
 */
using System;
using System.Collections;
using System.Data;
using AISWebCommon;
using Xunit;

namespace FixedAssets.Tests
{
    public class CommonTests
    {
        [Fact]
        public void IncvalGivesTheNextCodeKeepingItsWidth()
        {
            // incval adds one to the trailing number and pads back to the old width, so FA000009
            // gives FA000010. An all-digit 99 widens to 100, and LC, with no digits, gains a 1.
            Assert.Equal("FA000010", Common.incval("FA000009"));
            Assert.Equal("TR0000000000001", Common.incval("TR0000000000000"));
            Assert.Equal("100", Common.incval("99"));
            Assert.Equal("LC1", Common.incval("LC"));
        }

        [Fact]
        public void CompareStringIgnoresCase()
        {
            Assert.Equal(AISCompareStringResult.Equal, Common.AISCompareString("StartDate", Common.AISUCase("startdate")));
            Assert.Equal(AISCompareStringResult.Less, Common.AISCompareString("code", "vcode"));
            // A null compares below any string.
            Assert.Equal(AISCompareStringResult.Greater, Common.AISCompareString("vcode", null));
        }

        [Fact]
        public void MyCDateReadsTextAndCutsToTheFormat()
        {
            DateTime now = new DateTime(2026, 12, 18, 15, 30, 0);
            // With a format, the value is cut to what the format shows, here the day, so 15:30 is
            // dropped. Without one, the time stays.
            Assert.Equal(new DateTime(2026, 12, 18), Common.MyCDate(now, "dd/MMM/yyyy "));
            Assert.Equal(now, Common.MyCDate(now));
            Assert.Equal(new DateTime(2026, 12, 18), Common.MyCDate(new DateTime(2026, 12, 18).ToShortDateString()));
            // Empty text gives DateTime.MinValue rather than throwing. MycInt rounds 2.6 up to 3,
            // and MyLen counts DBNull as zero.
            Assert.Equal(DateTime.MinValue, Common.MyCDate(""));
            Assert.Equal(3, Common.MycInt("2.6"));
            Assert.Equal(0, Common.MyLen(DBNull.Value));
        }

        [Fact]
        public void ReportHasTheCaptionsThenTheRowsFieldsInOrder()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Description");
            dt.Columns.Add("Make");
            dt.Rows.Add("Pump <1>", "Medex");
            dt.Rows.Add("Monitor", "Cardia");
            ArrayList cols = new ArrayList();
            // Field names are matched to columns without regard to case, as make finds Make, and
            // the output follows this list's order, not the table's.
            clsAisReportSetting.AddRep(cols, "Make", "make", 10, false);
            clsAisReportSetting.AddRep(cols, "Name", "Description", 10, false);
            // With the arguments 1 and 2 the test expects only the second data row, Monitor, so
            // the first row's Medex and its angle brackets never appear.
            string html = clsAisReportSetting.ShowReportOutput("Excel", "r", cols, dt, "Assets", new ArrayList(), new ArrayList(), "", "", "", "", "", "", 1, 2, false, false).ToString();
            Assert.Contains("<h3>Assets</h3>", html);
            Assert.Contains("<tr><th>Make</th><th>Name</th></tr><tr><td>Cardia</td><td>Monitor</td></tr></table>", html);
            Assert.DoesNotContain("Medex", html);
        }
    }
}
