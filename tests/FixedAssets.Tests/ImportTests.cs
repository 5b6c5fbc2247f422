/*
 * End-to-end checks of the CSV import page: a sheet is uploaded, each column is mapped to an asset
 * field, the sheet is validated and then saved. The tests then read ERP_FA_FixedAssets and the
 * contract table ERP_FA_AMCS back. They cover a mixed sheet with and without contracts, the
 * validation messages, a sheet with its columns in another order, two users importing at once, and
 * a sheet that fails on save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Xunit;

namespace FixedAssets.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Default mapping targets, in the order of the default header's columns; the i-th dropdown
        /// gets the i-th name.
        /// </summary>
        private static readonly string[] Fields = { "Code", "ICODE", "Description", "CurrLocCode", "vcode", "VRefNo", "StartDate", "EndDate" };

        /// <summary>
        /// Uploads the CSV as a Windows browser sends it, maps its columns in order, and validates.
        /// </summary>
        private static SiteClient UploadAndValidate(string rows, string header = "Code,Item,Description,Location,Vendor,Ref,Start,End", params string[] fields)
        {
            // There must be at least as many field names as dropdowns on the page, or the loop
            // below runs past the array.
            fields = fields.Length > 0 ? fields : Fields;
            SiteClient site = SiteClient.LoggedIn();
            site.Get("frmimport.aspx");
            // The CSV goes up with the Excel MIME type, the type a Windows browser gives a .csv
            // file, with the header as its first line.
            site.PostFile("frmimport.aspx", new Dictionary<string, string> { { "Name:btnupload", "Upload" } }, "fileupload", "assets.csv", "application/vnd.ms-excel",
                header + "\n" + rows);
            Dictionary<string, string> mapping = new Dictionary<string, string> { { "Name:btnvalidate", "Validate" } };
            // Each dropdown found for ddl stands for one uploaded column, in order, and is set to
            // the field that column feeds.
            List<string> combos = site.Names("ddl");
            for (int i = 0; i < combos.Count; i++)
            {
                mapping[combos[i]] = fields[i];
            }
            site.Post("frmimport.aspx", mapping);
            return site;
        }

        [Fact]
        public void ImportSavesAssetsAtTheirLocationWithTheirServiceContracts()
        {
            string today = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            // The end date is today in month/day/year, so the saved contract must end exactly
            // today. The second row quotes a description holding a comma and an ampersand and
            // leaves the vendor and contract columns blank.
            SiteClient site = UploadAndValidate("IMP001,IT003,Imported Chair,LC0001,V002,R-1,01/01/2026," + today + "\nIMP002,IT001,\"Imported Pump, 2 & 3\",LC0002,,,,");
            Assert.Contains("Sheet Validated Successfully", site.Html);
            site.Post("frmimport.aspx", new Dictionary<string, string> { { "Name:btnsvdb", "Save" } });
            Assert.Contains("Data Saved Successfully", site.Html);

            DataTable assets = SiteClient.Query("select code, currloccode, icode, description from ERP_FA_FixedAssets where code like 'IMP0%' order by code");
            Assert.Equal("LC0001", assets.Rows[0]["currloccode"]);
            Assert.Equal("LC0002", assets.Rows[1]["currloccode"]);
            Assert.Equal("Imported Pump, 2 & 3", assets.Rows[1]["description"]);
            DataTable contracts = SiteClient.Query("select facode, vendor, vrefno, enddate from ERP_FA_AMCS where facode like 'IMP0%'");
            // Only the row with a vendor yields a contract, so there is one row, not two.
            Assert.Single(contracts.Rows);
            Assert.Equal("V002", contracts.Rows[0]["vendor"]);
            Assert.Equal(DateTime.Today, contracts.Rows[0]["enddate"]);
        }

        [Fact]
        public void ValidationStopsBlankCodesUnknownLocationsAndVendors()
        {
            // Rows are counted from zero without the header, so the blank code on the second data
            // row is reported as Row1, Column0.
            Assert.Contains("Fixed Asset Code Couldn't Be Blank At Row1 And Column0", UploadAndValidate("IMP101,IT003,Chair,LC0001,,,,\n,IT003,Chair,LC0001,,,,").Html);
            Assert.Contains("Location Code  At Row0 And Column3Does not Exist", UploadAndValidate("IMP102,IT003,Chair,LC9999,,,,").Html);
            // IT004 is refused as an item; GetStoredItems in ModelTests leaves it out too.
            Assert.Contains("Item Code  At Row0 And Column1Dors not Exist", UploadAndValidate("IMP103,IT004,Paper,LC0001,,,,").Html);
            Assert.Contains("Vender Code  At Row0 And Column4Dors not Exist", UploadAndValidate("IMP104,IT003,Chair,LC0001,V999,R,01/01/2026,01/01/2027").Html);
            Assert.Contains("Fixed Asset Code  At Row0 And Column0All Ready Exist", UploadAndValidate("FA000001,IT003,Chair,LC0001,,,,").Html);
            // Save is never posted in these runs, so this checks that validation alone writes no
            // asset rows.
            Assert.Empty(SiteClient.Query("select code from ERP_FA_FixedAssets where code like 'IMP1%'").Rows);
        }

        [Fact]
        public void ImportSavesEveryRowOfALongSheetWhereverItsContractColumnsStand()
        {
            // Adds an item for this test straight into the database, outside any transaction, so
            // it is not rolled back.
            SiteClient.Query("insert into ERP_Store_ItemMaster (code, name, fixedassets) values ('IT009', 'Test Bed', 1)");
            string rows = "";
            for (int i = 0; i < 12; i++)
            {
                rows += "IMP3" + i.ToString("00") + ",IT009,V002,R-" + i + ",01/01/2026,01/01/2027,Yearly check,LC0002\n";
            }
            // Here Vendor comes third and Location last, and the extra Note column is mapped to
            // Remarks, which ends up on each contract.
            SiteClient site = UploadAndValidate(rows, "Code,Item,Vendor,Ref,Start,End,Note,Location", "Code", "ICODE", "vcode", "VRefNo", "StartDate", "EndDate", "Remarks", "CurrLocCode");
            site.Post("frmimport.aspx", new Dictionary<string, string> { { "Name:btnsvdb", "Save" } });
            Assert.Contains("Data Saved Successfully", site.Html);
            Assert.Equal(12, SiteClient.Query("select code from ERP_FA_FixedAssets where code like 'IMP3%' and currloccode = 'LC0002'").Rows.Count);
            // All twelve rows get both an asset and a contract, so every row is saved, not just
            // the first ones.
            Assert.Equal(12, SiteClient.Query("select code from ERP_FA_AMCS where facode like 'IMP3%' and remarks = 'Yearly check'").Rows.Count);
        }

        [Fact]
        public void ImportKeepsEachUsersMappingAndSavesNothingWhenARowFails()
        {
            SiteClient first = UploadAndValidate("IMP401,IT003,Chair A,LC0001,,,,");
            // A second user maps the third column to ModelNo instead of Description, between the
            // first user's validate and save.
            UploadAndValidate("IMP402,IT003,Chair B,LC0001,,,,", "Code,Item,Description,Location,Vendor,Ref,Start,End", "Code", "ICODE", "ModelNo", "CurrLocCode", "vcode", "VRefNo", "StartDate", "EndDate");
            first.Post("frmimport.aspx", new Dictionary<string, string> { { "Name:btnsvdb", "Save" } });
            // The first user's save still uses that user's own mapping, so mappings are kept per
            // session.
            Assert.Equal("Chair A", SiteClient.Query("select description from ERP_FA_FixedAssets where code = 'IMP401'").Rows[0][0]);

            SiteClient site = UploadAndValidate("IMP403,IT003,Chair,LC0001,,,,\nIMP403,IT003,Chair,LC0001,,,,");
            // A code repeated within the sheet still passes validation, which does not compare
            // rows with each other.
            Assert.Contains("Sheet Validated Successfully", site.Html);
            site.Post("frmimport.aspx", new Dictionary<string, string> { { "Name:btnsvdb", "Save" } });
            Assert.DoesNotContain("Data Saved Successfully", site.Html);
            Assert.Contains("duplicate key", site.Html);
            // The database's duplicate-key error is shown, and not even the first IMP403 row is
            // kept, so the save is all or nothing.
            Assert.Empty(SiteClient.Query("select code from ERP_FA_FixedAssets where code = 'IMP403'").Rows);
        }
    }
}
