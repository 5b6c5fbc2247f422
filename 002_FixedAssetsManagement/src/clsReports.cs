/*
 * Report queries for fixed assets: service contracts that end within a date range, complaints
 * raised within a range, and a patient looked up by number. Each builds one parameterized query,
 * joining assets to location, item or vendor names. The query runs through Common.GetTable with n
 * = 1, so a failing query throws rather than giving null.
 */
using System;
using AISWebCommon;
using System.Data.Common;
using System.Data;
namespace FixedAssetsManagement
{
    /// <summary>
    /// Service contracts (ERP_FA_AMCS) that end within a range.
    /// </summary>
    public class clsAMC
    {
        public static DataTable GetAMCdue(DbConnection conn, DbTransaction trans, DateTime from, DateTime to)
        {
            string qry = "select fa.description, ERP_FA_LocationMasterNew.locname as currloc, fa.modelno, ERP_commoncontacts.name as vendor, a.enddate as ExpiryDate from ERP_FA_AMCS a inner join ERP_FA_FixedAssets fa on a.facode = fa.code left outer join ERP_FA_LocationMasterNew on fa.currloccode = ERP_FA_LocationMasterNew.acode left outer join ERP_commoncontacts on a.vendor = ERP_commoncontacts.code where a.enddate >= @p0 and a.enddate < @p1 order by a.enddate";
            // Whole days: the times are dropped and to.Date plus one day is an exclusive end. For
            // example, 1 Mar to 31 Mar covers every moment before midnight starting 1 Apr.
            return Common.GetTable(qry, "ERP_FA_AMCS", conn, trans, 1, from.Date, to.Date.AddDays(1));
        }
    }

    /// <summary>
    /// Complaints about assets (ERP_FA_Complaints); one without a completedate is pending.
    /// </summary>
    public class clsComplaints
    {
        /// <summary>
        /// Complaints made from the from-date to the end of the to-date; query adds conditions on
        /// icode, currloccode or expresolvedate.
        /// </summary>
        public static DataTable GetComplaintsRegister(DbConnection conn, DbTransaction trans, string query, DateTime from, DateTime to)
        {
            // query is pasted in as-is after the date conditions, so a non-empty value must begin
            // with its own "and".
            string qry = "select ERP_Store_ItemMaster.name as ItemName, ERP_FA_LocationMasterNew.locname, ERP_commoncontacts.name as VendorName, c.remarks, c.idate, c.completedate, case when c.completedate is null then 'Pending' else 'Completed' end as Status from ERP_FA_Complaints c inner join ERP_FA_FixedAssets fa on c.facode = fa.code left outer join ERP_Store_ItemMaster on fa.icode = ERP_Store_ItemMaster.code left outer join ERP_FA_LocationMasterNew on fa.currloccode = ERP_FA_LocationMasterNew.acode left outer join ERP_commoncontacts on c.vendor = ERP_commoncontacts.code where c.idate >= @p0 and c.idate < @p1 " + query + " order by c.idate";
            return Common.GetTable(qry, "ERP_FA_Complaints", conn, trans, 1, from.Date, to.Date.AddDays(1));
        }
    }

    public class clsPatient
    {
        /// <summary>
        /// Gives an empty table when no patient has that number.
        /// </summary>
        public static DataTable GetPatientByCode(string code, DbConnection conn, DbTransaction trans)
        {
            return Common.GetTable("select PatNo, Name, Age, Sex, RoomNo from ERP_Patients where PatNo = @p0", "ERP_Patients", conn, trans, 1, code);
        }
    }
}
