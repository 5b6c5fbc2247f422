using System;
using AISWebCommon;
using System.Data.Common;
using System.Data;
namespace FixedAssetsManagement
{
    /// <summary>
    /// One use of an asset (ERP_FA_UserTR): who used it for which patient, from when to when.
    /// </summary>
    public class clsUserTR
    {
        public string Code { get; set; }
        public string Facode { get; set; }
        public DateTime FromTime { get; set; }
        public DateTime ToTime { get; set; }
        public string UserName { get; set; }
        public string Remarks { get; set; }
        public string PatNo { get; set; }

        /// <summary>
        /// Inserts under the code after the highest one starting with "UT0" when isNew, otherwise
        /// updates the row keyed by Code.
        /// </summary>
        public Boolean SaveData(Boolean isNew, DbConnection conn, DbTransaction trans)
        {
            ColumnDataCollection ColDatas = new ColumnDataCollection();
            ColDatas.Add("Facode", Facode);
            ColDatas.Add("FromTime", FromTime);
            ColDatas.Add("ToTime", ToTime);
            ColDatas.Add("UserName", Common.MyLen(UserName) > 0 ? UserName : null);
            ColDatas.Add("Remarks", Common.MyLen(Remarks) > 0 ? Remarks : null);
            ColDatas.Add("PatNo", Common.MyLen(PatNo) > 0 ? PatNo : null);
            if (isNew == true)
            {
                DataTable dt = Common.GetTable("Select Max(Code) as NewCode from ERP_FA_UserTR where Code like 'UT0%'", "ERP_FA_UserTR", conn, trans, 1);
                Code = Common.MyCStr(dt.Rows[0]["NewCode"]);
                if (Common.MyLen(Code) == 0)
                {
                    Code = "UT0000000000";
                }
                Code = Common.incval(Code);
                ColDatas.Add("Code", Code);
                Common.UpdateTable("ERP_FA_UserTR", ColDatas, AisUpdateTableType.Insert, "", conn, trans);
            }
            else
            {
                Common.UpdateTable("ERP_FA_UserTR", ColDatas, AisUpdateTableType.Update, "Code='" + (Code ?? "").Replace("'", "''") + "'", conn, trans);
            }
            return true;
        }

        /// <summary>
        /// Uses that start from the from-date to the end of the to-date; query adds conditions on
        /// currloccode, icode or locname.
        /// </summary>
        public static DataTable GetUsageReport(string query, DateTime from, DateTime to, DbConnection conn, DbTransaction trans)
        {
            string qry = "select fa.description, ERP_FA_LocationMasterNew.locname, ERP_Patients.name, u.FromTime as fromdate, u.ToTime as todate from ERP_FA_UserTR u inner join ERP_FA_FixedAssets fa on u.facode = fa.code left outer join ERP_FA_LocationMasterNew on fa.currloccode = ERP_FA_LocationMasterNew.acode left outer join ERP_Patients on u.patno = ERP_Patients.patno where u.FromTime >= @p0 and u.FromTime < @p1 " + query + " order by u.FromTime";
            return Common.GetTable(qry, "ERP_FA_UserTR", conn, trans, 1, from.Date, to.Date.AddDays(1));
        }
    }
}
