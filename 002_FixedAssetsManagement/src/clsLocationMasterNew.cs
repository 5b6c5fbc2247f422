using System;
using AISWebCommon;
using System.Data.Common;
using System.Data;
namespace FixedAssetsManagement
{
    /// <summary>
    /// The locations of ERP_FA_LocationMasterNew: acode and locname.
    /// </summary>
    public class clsLocationMasterNew
    {
        public static DataTable GetAllLocationNew(DbConnection conn, DbTransaction trans = null)
        {
            return Common.GetTable("select acode, locname from ERP_FA_LocationMasterNew order by acode", "ERP_FA_LocationMasterNew", conn, trans, 1);
        }
        /// <summary>
        /// Adds a location under the code after the highest one starting with "LC0" and returns that code.
        /// </summary>
        public static String SaveLocation(String locname, DbConnection conn, DbTransaction trans)
        {
            DataTable dt = Common.GetTable("Select Max(acode) as NewCode from ERP_FA_LocationMasterNew where acode like 'LC0%'", "ERP_FA_LocationMasterNew", conn, trans, 1);
            String code = Common.MyCStr(dt.Rows[0]["NewCode"]);
            if (Common.MyLen(code) == 0)
            {
                code = "LC0000";
            }
            code = Common.incval(code);
            ColumnDataCollection ColDatas = new ColumnDataCollection();
            ColDatas.Add("acode", code);
            ColDatas.Add("locname", locname);
            Common.UpdateTable("ERP_FA_LocationMasterNew", ColDatas, AisUpdateTableType.Insert, "", conn, trans);
            return code;
        }
    }
}
