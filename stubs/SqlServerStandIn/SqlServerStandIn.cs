// Stand-in for Microsoft SQL Server, which can't be had here: a small ADO.NET provider that hands
// every command on to PostgreSQL through Npgsql. It rewrites the one T-SQL form PostgreSQL can't
// parse, convert(varchar(n), expr, style), into ms_convert(n, expr, style) of stubs/compat.sql,
// and sends string parameters untyped, so PostgreSQL converts them into the column's type as SQL
// Server does. Registered in Web.config under DbProviderFactories as "SqlServerStandIn".
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return new NpgsqlParameter(); }
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public StandInConnection() { }
        public StandInConnection(string connectionString) { Inner.ConnectionString = connectionString; }

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        protected override DbProviderFactory DbProviderFactory { get { return StandInFactory.Instance; } }

        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new StandInTransaction(this, Inner.BeginTransaction(isolationLevel)); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        internal readonly NpgsqlTransaction Inner;

        internal StandInTransaction(StandInConnection connection, NpgsqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        protected override DbConnection DbConnection { get { return connection; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    public sealed class StandInCommand : DbCommand
    {
        private static readonly Regex ConvertVarchar = new Regex(@"\bconvert\s*\(\s*varchar\s*\(\s*(\d+)\s*\)\s*,", RegexOptions.IgnoreCase);
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private StandInConnection connection;
        private StandInTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        /// <summary>
        /// UpdatedRowSource starts at None here, the enum's zero, where SqlCommand starts at Both.
        /// DesignTimeVisible starts false, where SqlCommand starts true. Both are only stored and
        /// affect nothing.
        /// </summary>
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (StandInConnection)value; } }
        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (StandInTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Prepare does nothing here, unlike SqlCommand.Prepare, which prepares the command on the
        /// server, so every execute runs unprepared.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        private NpgsqlCommand Ready()
        {
            inner.CommandText = ConvertVarchar.Replace(CommandText, "ms_convert($1,");
            inner.Connection = connection.Inner;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            foreach (NpgsqlParameter param in inner.Parameters)
            {
                if (param.Value is string) param.NpgsqlDbType = NpgsqlDbType.Unknown;
            }
            return inner;
        }

        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
