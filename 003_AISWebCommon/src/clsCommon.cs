using System;
using System.Data;
using System.Data.Common;
using SomeVBFunctions;

namespace AISWebCommon
{
    /// <summary>
    /// Logins: users are in ERP_Users, each login is recorded in ERP_LoginSessions under its session id.
    /// </summary>
    public class clsCommon
    {
        public static bool VerifyLogin(string uid, string pwd, DbConnection conn)
        {
            DataTable dt = Common.GetTable("select Pwd from ERP_Users where UserID = @p0", "ERP_Users", conn, null, 1, uid);
            return dt.Rows.Count > 0 && Common.MyCStr(dt.Rows[0]["Pwd"]) == vbcommon.GetEncryptedPassword(uid, pwd);
        }

        /// <summary>
        /// Records a login of the user from that host and address and returns its new session id.
        /// </summary>
        public static string SaveLoginState(string uid, string hostName, string ip, DbConnection conn)
        {
            string sessionId = Guid.NewGuid().ToString("N");
            ColumnDataCollection ColDatas = new ColumnDataCollection();
            ColDatas.Add("SessionID", sessionId);
            ColDatas.Add("UserID", uid);
            ColDatas.Add("HostName", hostName);
            ColDatas.Add("IPAddress", ip);
            ColDatas.Add("LoginTime", DateTime.Now);
            Common.UpdateTable("ERP_LoginSessions", ColDatas, AisUpdateTableType.Insert, "", conn, null);
            return sessionId;
        }

        /// <summary>
        /// The session id when it is a recorded login of that user, else "".
        /// </summary>
        public static string VerifyPreSession(string uid, string sessionId, DbConnection conn)
        {
            DataTable dt = Common.GetTable("select SessionID from ERP_LoginSessions where UserID = @p0 and SessionID = @p1", "ERP_LoginSessions", conn, null, 1, uid, sessionId);
            return dt.Rows.Count > 0 ? sessionId : "";
        }
    }
}
