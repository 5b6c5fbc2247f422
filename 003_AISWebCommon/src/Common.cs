/**
 * This file is part of AISWebCommon, the common web library of the site;
 * */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using SomeVBFunctions;

namespace AISWebCommon
{
    public enum AisUpdateTableType
    {
        Insert,
        Update
    }

    public enum AisDBType
    {
        dbttSQLSERVER,
        dbttORACLE
    }

    public enum AISCompareStringResult
    {
        Less = -1,
        Equal = 0,
        Greater = 1
    }

    /// <summary>
    /// The column names and values of one row for Common.UpdateTable, in the order they were added.
    /// </summary>
    public class ColumnDataCollection
    {
        internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

        public void Add(string column, object value)
        {
            Items.Add(new KeyValuePair<string, object>(column, value));
        }
    }

    public static class Common
    {
        public enum AISWebDateFormat
        {
            DDMMMM
        }

        public static bool ISINDEBUGMODE;
        public static AisDBType DBType = AisDBType.dbttSQLSERVER;

        #region Data access
        /// <summary>
        /// An open connection for the connection string of that name (any case) in the config file,
        /// made by the factory its providerName names. Within a page it is closed when the page unloads.
        /// </summary>
        public static DbConnection GetConnection(string name)
        {
            foreach (ConnectionStringSettings setting in ConfigurationManager.ConnectionStrings)
            {
                if (String.Equals(setting.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    DbConnection conn = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
                    conn.ConnectionString = setting.ConnectionString;
                    conn.Open();
                    System.Web.UI.Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as System.Web.UI.Page;
                    if (page != null)
                    {
                        page.Unload += delegate { conn.Close(); };
                    }
                    return conn;
                }
            }
            throw new ConfigurationErrorsException("No connection string named " + name);
        }

        private static DbCommand CreateCommand(string query, DbConnection conn, DbTransaction trans, IList<object> values)
        {
            logquery(query);
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = query;
            cmd.Transaction = trans;
            for (int i = 0; i < values.Count; i++)
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@p" + i;
                param.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(param);
            }
            return cmd;
        }

        /// <summary>
        /// The rows of query as a table; values fill the parameters @p0, @p1, ... A null conn gets a
        /// connection of its own and a closed one is opened, each closed again afterwards. With n = 0
        /// a failing query gives null, otherwise it throws.
        /// </summary>
        public static DataTable GetTable(string query, string tableName, DbConnection conn, DbTransaction trans, int n, params object[] values)
        {
            bool ownConnection = conn == null;
            if (ownConnection)
            {
                conn = GetConnection("conn");
            }
            bool opened = conn.State != ConnectionState.Open;
            if (opened)
            {
                conn.Open();
            }
            try
            {
                DataTable dt = new DataTable(tableName);
                using (DbCommand cmd = CreateCommand(query, conn, trans, values))
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                    object[] row = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(row);
                        dt.Rows.Add(row);
                    }
                }
                return dt;
            }
            catch (Exception ex)
            {
                logException(ex);
                if (n == 0)
                {
                    return null;
                }
                throw;
            }
            finally
            {
                if (ownConnection || opened)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts the columns as a new row of table, or updates the rows that where selects, with
        /// the values as parameters (null as database null).
        /// </summary>
        public static void UpdateTable(string table, ColumnDataCollection columns, AisUpdateTableType type, string where, DbConnection conn, DbTransaction trans)
        {
            StringBuilder sql = new StringBuilder();
            List<object> values = new List<object>();
            foreach (KeyValuePair<string, object> item in columns.Items)
            {
                string param = "@p" + values.Count;
                values.Add(item.Value);
                if (type == AisUpdateTableType.Insert)
                {
                    sql.Append(sql.Length == 0 ? "" : ",").Append(item.Key);
                }
                else
                {
                    sql.Append(sql.Length == 0 ? "" : ",").Append(item.Key).Append("=").Append(param);
                }
            }
            string query;
            if (type == AisUpdateTableType.Insert)
            {
                string[] names = new string[values.Count];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = "@p" + i;
                }
                query = "insert into " + table + " (" + sql + ") values (" + String.Join(",", names) + ")";
            }
            else
            {
                query = "update " + table + " set " + sql + (MyLen(where) > 0 ? " where " + where : "");
            }
            using (DbCommand cmd = CreateCommand(query, conn, trans, values))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a statement on a connection of its own.
        /// </summary>
        public static int AisExecuteQuery(string query)
        {
            using (DbConnection conn = GetConnection("conn"))
            using (DbCommand cmd = CreateCommand(query, conn, null, new object[0]))
            {
                return cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region SQL text
        /// <summary>
        /// SQL that gives the date expression as text, such as "18 Dec 2026" for DDMMMM.
        /// </summary>
        public static string GetDBDateStringInFormat(string expression, AISWebDateFormat format)
        {
            if (DBType == AisDBType.dbttORACLE)
            {
                return "to_char(" + expression + ", 'DD Mon YYYY')";
            }
            return "convert(varchar(11), " + expression + ", 106)";
        }

        /// <summary>
        /// SQL that joins the non-empty expressions, with separator (an SQL literal) between them
        /// when useSeparator is true.
        /// </summary>
        public static string aisDB_concatenateString(string first, string second, bool useSeparator, string separator, params string[] others)
        {
            List<string> parts = new List<string> { first, second };
            parts.AddRange(others);
            parts.RemoveAll(part => MyLen(part) == 0);
            string op = DBType == AisDBType.dbttORACLE ? " || " : " + ";
            return String.Join(useSeparator ? op + separator + op : op, parts);
        }
        #endregion

        #region Conversions
        public static string MyCStr(object value)
        {
            return vbcommon.mycstr(value);
        }

        public static double MyCDbl(object value)
        {
            return vbcommon.myCdbl(value);
        }

        public static int MyLen(object value)
        {
            return MyCStr(value).Length;
        }

        public static int MycInt(object value)
        {
            return (int)Math.Round(MyCDbl(value));
        }

        /// <summary>
        /// The value as a date: a date is kept, text is read in the current culture, anything else
        /// gives DateTime.MinValue.
        /// </summary>
        public static DateTime MyCDate(object value)
        {
            DateTime result;
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            DateTime.TryParse(MyCStr(value).Trim(), out result);
            return result;
        }

        /// <summary>
        /// The date as far as format shows it, such as the date alone for "dd/MMM/yyyy".
        /// </summary>
        public static DateTime MyCDate(DateTime value, string format)
        {
            format = MyCStr(format).Trim();
            return DateTime.ParseExact(value.ToString(format, CultureInfo.InvariantCulture), format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The next code after value: its trailing number plus one, as wide as before ("FA000009"
        /// gives "FA000010").
        /// </summary>
        public static string incval(string value)
        {
            value = MyCStr(value);
            int start = value.Length;
            while (start > 0 && Char.IsDigit(value[start - 1]))
            {
                start--;
            }
            string digits = value.Substring(start);
            decimal next = (digits.Length > 0 ? Decimal.Parse(digits, CultureInfo.InvariantCulture) : 0) + 1;
            return value.Substring(0, start) + next.ToString(CultureInfo.InvariantCulture).PadLeft(digits.Length, '0');
        }

        public static string AISUCase(string value)
        {
            return MyCStr(value).ToUpperInvariant();
        }

        /// <summary>
        /// Compares two strings, ignoring case.
        /// </summary>
        public static AISCompareStringResult AISCompareString(string first, string second)
        {
            return (AISCompareStringResult)Math.Sign(String.Compare(MyCStr(first), MyCStr(second), StringComparison.OrdinalIgnoreCase));
        }
        #endregion

        #region Debug log
        private static readonly object logLock = new object();

        /// <summary>
        /// Appends the text to Debug.log in the site folder while debug mode is on.
        /// </summary>
        public static void logquery(string text)
        {
            if (!ISINDEBUGMODE)
            {
                return;
            }
            string folder = HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
            lock (logLock)
            {
                File.AppendAllText(Path.Combine(folder, "Debug.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
            }
        }

        public static void logException(Exception ex)
        {
            logquery(MyCStr(ex));
        }
        #endregion
    }
}
