/*
 * Calls the model classes and the login helpers directly on one database connection per test, and
 * checks the saved rows through Query and each class's readers. Tests add their own rows and read
 * them back alongside seed data such as FA000001 to FA000003 and the locations LC0001 (ICU) and
 * LC0002 (Ward A). They cover code numbering, the last-vendor and location columns, location
 * history, and the usage, AMC-due, complaints and summary reports. They also cover storing text in
 * number and date columns, and login sessions.
 */
using System;
using System.Data;
using System.Data.Common;
using AISWebCommon;
using FixedAssetsManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FixedAssets.Tests
{
    /// <summary>
    /// The model classes on the test database through the SQL Server stand-in; each test works in a
    /// transaction that is rolled back.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own connection and
        /// transaction.
        /// </summary>
        private readonly DbConnection conn;
        private readonly DbTransaction trans;

        public ModelTests()
        {
            conn = SiteClient.OpenDatabase();
            trans = conn.BeginTransaction();
        }

        public void Dispose()
        {
            // Rolling back first undoes every row the test wrote; only then is the connection
            // closed.
            trans.Rollback();
            conn.Close();
        }

        private DataTable Query(string sql, params object[] values)
        {
            // Values bind in order to @p0, @p1 and so on, inside the test's transaction.
            return Common.GetTable(sql, "t", conn, trans, 1, values);
        }

        private void AddContract(string code, string facode, string vendor, DateTime start, DateTime end)
        {
            ColumnDataCollection cols = new ColumnDataCollection();
            cols.Add("code", code);
            cols.Add("facode", facode);
            cols.Add("vendor", vendor);
            cols.Add("startdate", start);
            cols.Add("enddate", end);
            // Inserts straight into the contract table inside the test's transaction.
            Common.UpdateTable("ERP_FA_AMCS", cols, AisUpdateTableType.Insert, "", conn, trans);
        }

        [Fact]
        public void SaveDataGivesANewAssetTheNextCodeAndAnUpdateKeepsIt()
        {
            // max(code) over the FA0 codes is the last asset code, and a new asset must get the
            // next one; FA000009, for example, gives FA000010.
            string last = Common.MyCStr(Query("select max(code) from ERP_FA_FixedAssets where code like 'FA0%'").Rows[0][0]);
            clsFixedAssets asset = new clsFixedAssets { Description = "Suction Unit", ICODE = "IT001", CurrLocCode = "LC0001", Cost = 1500, CostingDate = new DateTime(2026, 1, 5) };
            Assert.True(asset.SaveData(true, conn, trans));
            Assert.Equal(Common.incval(last), asset.CODE);

            asset.Description = "Suction Unit 2";
            // Saving with false updates the row under the same code instead of adding one, as the
            // single Suction Unit row checked last shows.
            asset.SaveData(false, conn, trans);
            clsFixedAssets read = new clsFixedAssets();
            read.FillData(asset.CODE, conn, trans);
            Assert.Equal("Suction Unit 2", read.Description);
            // Location is the name of CurrLocCode, with LC0001 reading as ICU.
            Assert.Equal("ICU", read.Location);
            Assert.Equal(1500, read.Cost);
            Assert.Equal(new DateTime(2026, 1, 5), read.CostingDate);
            // ModelNo was never set and is stored as NULL, not as empty text.
            Assert.Null(Query("select ModelNo from ERP_FA_FixedAssets where code = @p0", asset.CODE).Rows[0][0] as string);
            Assert.Single(Query("select code from ERP_FA_FixedAssets where description like 'Suction Unit%'").Rows);
        }

        [Fact]
        public void LastVendorIsTheVendorOfTheLatestStartingContract()
        {
            AddContract("AMCT01", "FA000002", "V002", new DateTime(2025, 1, 1), new DateTime(2026, 1, 1));
            // AMCT02 ends later but starts earlier, so the last vendor must come from AMCT01's
            // V002, shown by name.
            AddContract("AMCT02", "FA000002", "V001", new DateTime(2024, 1, 1), new DateTime(2027, 1, 1));
            new clsFixedAssets { CODE = "FAT002", Description = "No contract" }.SaveData(true, conn, trans);
            DataTable dt = clsFixedAssets.getQueryforAsset(" where fa.code in ('FA000002', 'FAT002') order by fa.code", conn, trans);
            Assert.Equal("CarePlus Services", dt.Rows[0]["lastvendor"]);
            // An asset without any contract gets an empty last vendor rather than null.
            Assert.Equal("", dt.Rows[1]["lastvendor"]);
            Assert.Equal("Ward A", dt.Rows[0]["Location"]);
        }

        [Fact]
        public void UpdateDateClosesOnlyTheOpenLocationRow()
        {
            clsLocationTr tr = new clsLocationTr { FACODE = "FA000003", Location = "LC0001", FromDate = new DateTime(2026, 3, 1) };
            tr.SaveLocation(conn, trans);
            tr.ChangeDate = new DateTime(2026, 4, 1);
            // Closes the LC0001 row with the change date of 1 April before the LC0002 row is
            // added.
            tr.updateDate(conn, trans);
            tr.Location = "LC0002";
            tr.FromDate = new DateTime(2026, 4, 1);
            tr.ChangeReason = "Moved to ward";
            tr.SaveLocation(conn, trans);
            // This change date is never saved, since updateDate is not called again, so the Ward A
            // row stays open.
            tr.ChangeDate = new DateTime(2026, 5, 1);
            Assert.Equal(2, tr.CountRows(conn, trans));

            DataTable history = clsLocationTr.getLocationsForAsset("FA000003", conn, trans);
            Assert.Equal("Ward A", history.Rows[0]["location"]);
            // The history lists the newer row first, with dates as text such as 01 Apr 2026. The
            // open row has a null change date, and the closed one carries the date it was closed.
            Assert.Equal("01 Apr 2026", history.Rows[0]["frmdate"]);
            Assert.Equal(DBNull.Value, history.Rows[0]["changedate"]);
            Assert.Equal("01 Apr 2026", history.Rows[1]["changedate"]);
        }

        [Fact]
        public void UsageReportTakesTheWholeToDateAndTheQuery()
        {
            DateTime day = new DateTime(2026, 6, 10);
            // The use runs from 23:00 to 23:30 on 10 June, the last half hour of the day.
            clsUserTR use = new clsUserTR { Facode = "FA000003", FromTime = day.AddHours(23), ToTime = day.AddHours(23.5), UserName = "Nurse", PatNo = "P0001" };
            use.SaveData(true, conn, trans);
            use.Remarks = "updated";
            // Saving with false updates the same row, so only one row carries the remark.
            use.SaveData(false, conn, trans);
            Assert.Single(Query("select code from ERP_FA_UserTR where remarks = 'updated'").Rows);

            // The same day as both from and to still includes the 23:00 use, so the to date covers
            // its whole day.
            DataTable dt = clsUserTR.GetUsageReport("", day, day, conn, trans);
            Assert.Single(dt.Rows);
            Assert.Equal("Ravi Kumar", dt.Rows[0]["name"]);
            Assert.Equal("Ward A", dt.Rows[0]["locname"]);
            // The first argument is appended to the query's conditions, and the test expects
            // FA000003 not to match item IT001, leaving nothing.
            Assert.Empty(clsUserTR.GetUsageReport(" and icode = 'IT001'", day, day, conn, trans).Rows);
            Assert.Empty(clsUserTR.GetUsageReport("", day.AddDays(1), day.AddDays(2), conn, trans).Rows);
        }

        [Fact]
        public void AmcDueListsContractsEndingInTheRange()
        {
            AddContract("AMCT03", "FA000001", "V001", new DateTime(2025, 7, 1), new DateTime(2026, 7, 15, 10, 0, 0));
            AddContract("AMCT04", "FA000002", "V002", new DateTime(2025, 7, 1), new DateTime(2026, 8, 15));
            // AMCT03 ends at 10:00 on 15 July, the last day of the range, and is still listed,
            // while AMCT04 ends in August and is not. A single row also means no seed contract
            // ends in this range.
            DataTable dt = clsAMC.GetAMCdue(conn, trans, new DateTime(2026, 7, 1), new DateTime(2026, 7, 15));
            Assert.Single(dt.Rows);
            Assert.Equal("Infusion Pump 1", dt.Rows[0]["description"]);
            Assert.Equal("ICU", dt.Rows[0]["currloc"]);
            // currloc and vendor come back as names, not codes.
            Assert.Equal("MediServ Ltd", dt.Rows[0]["vendor"]);
        }

        [Fact]
        public void ComplaintsRegisterFiltersByDateAndStatus()
        {
            DateTime to = DateTime.Today;
            // The last seven days' complaints come in the order asserted next, with status as text
            // and the vendor's name.
            DataTable dt = clsComplaints.GetComplaintsRegister(conn, trans, "", to.AddDays(-7), to);
            Assert.Equal(new[] { "Pump alarm not working", "Wheel jammed" }, new[] { dt.Rows[0]["remarks"], dt.Rows[1]["remarks"] });
            Assert.Equal("Pending", dt.Rows[0]["Status"]);
            Assert.Equal("MediServ Ltd", dt.Rows[0]["VendorName"]);
            // The extra condition is appended as SQL text, and over a month's range only the
            // completed complaint is left.
            dt = clsComplaints.GetComplaintsRegister(conn, trans, " and expresolvedate <= '" + to + "'", to.AddMonths(-1), to);
            Assert.Equal("Completed", dt.Rows[0]["Status"]);
            Assert.Single(dt.Rows);
        }

        [Fact]
        public void SummaryCountsAssetsPerItemAndStoredItemsAreFixedAssetsOnly()
        {
            DataTable summary = clsFixedAssets.GetAssetSummary(conn, trans);
            DataRow pumps = summary.Select("icode = 'IT001'")[0];
            // Quantity per item must equal the number of asset rows with that item code.
            Assert.Equal(Query("select code from ERP_FA_FixedAssets where icode = 'IT001'").Rows.Count, Convert.ToInt32(pumps["Quantity"]));
            DataTable items = clsFixedAssets.GetStoredItems(conn, trans);
            // The name column joins the item name and its code with a comma, and IT004 is left out
            // of the list.
            Assert.Equal("Infusion Pump,IT001", items.Select("code = 'IT001'")[0]["name"]);
            Assert.Empty(items.Select("code = 'IT004'"));
        }

        [Fact]
        public void NewLocationGetsTheNextCode()
        {
            string code = clsLocationMasterNew.SaveLocation("Store Room", conn, trans);
            // Each save takes the next code after the last one.
            Assert.Equal(Common.incval(code), clsLocationMasterNew.SaveLocation("Lab", conn, trans));
            DataTable dt = clsLocationMasterNew.GetAllLocationNew(conn, trans);
            Assert.Equal("Store Room", dt.Select("acode = '" + code + "'")[0]["locname"]);
        }

        [Fact]
        public void TextGoesIntoNumberAndDateColumnsAsSqlServerConvertsIt()
        {
            // Number and date values given as text must be stored and read back typed: 1200.5 as a
            // double and 2026-02-03 as a date.
            ColumnDataCollection cols = new ColumnDataCollection();
            cols.Add("Code", "FAT001");
            cols.Add("FACost", "1200.5");
            cols.Add("CostingDate", "2026-02-03");
            Common.UpdateTable("ERP_FA_FixedAssets", cols, AisUpdateTableType.Insert, "", conn, trans);
            DataRow row = Query("select FACost, CostingDate from ERP_FA_FixedAssets where code = @p0", "FAT001").Rows[0];
            Assert.Equal(1200.5, row["FACost"]);
            Assert.Equal(new DateTime(2026, 2, 3), row["CostingDate"]);
        }

        [Fact]
        public void LoginChecksTheEncryptedPasswordAndRecordsSessions()
        {
            // The stored password is compared with vbcommon's encryption of the user and password,
            // so a wrong password or an unknown user gives false.
            Assert.True(clsCommon.VerifyLogin("admin", "admin123", conn));
            Assert.False(clsCommon.VerifyLogin("admin", "admin124", conn));
            Assert.False(clsCommon.VerifyLogin("nobody", "admin123", conn));
            // Run without trans, but on PostgreSQL the open transaction belongs to the connection,
            // so this row is rolled back too.
            string session = clsCommon.SaveLoginState("admin", "host", "127.0.0.1", conn);
            Assert.Equal(session, clsCommon.VerifyPreSession("admin", session, conn));
            // A session counts only for the user it was recorded for, and an unknown id gives an
            // empty string.
            Assert.Equal("", clsCommon.VerifyPreSession("other", session, conn));
            Assert.Equal("", clsCommon.VerifyPreSession("admin", "unknown", conn));
        }
    }
}
