// Stand-in for Microsoft SQL Server, which can't be had here: an ADO.NET provider, registered in
// web.config as "SqlServerStandIn", that hands the work on to SQLite (Mono.Data.Sqlite, from
// Mono's machine.config) on the file that the connection string names. It accepts the two forms
// of T-SQL that the callers send and SQLite lacks: ISNULL(a, b), and the batch
// "if not exists(<select>) <statement> else <statement>".
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();
        internal static DbProviderFactory Sqlite { get { return DbProviderFactories.GetFactory("Mono.Data.Sqlite"); } }

        public override DbConnection CreateConnection() { return new StandInConnection(); }
        public override DbCommand CreateCommand() { return new StandInCommand(); }
        public override DbParameter CreateParameter() { return Sqlite.CreateParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new StandInDataAdapter(); }
    }

    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly DbConnection Inner = StandInFactory.Sqlite.CreateConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new StandInCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class StandInCommand : DbCommand
    {
        readonly DbCommand inner = StandInFactory.Sqlite.CreateCommand();
        StandInConnection connection;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = value; } }
        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (StandInConnection)value; inner.Connection = connection == null ? null : connection.Inner; }
        }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing here, whereas SqlCommand.Prepare creates a prepared version of the command
        /// on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        // Runs one SQLite statement of the T-SQL that was given.
        DbCommand statement(string sql)
        {
            // ISNULL is the only T-SQL function rewritten (to SQLite's ifnull); any other T-SQL
            // syntax reaches SQLite unchanged, where SQL Server would accept it.
            inner.CommandText = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            return inner;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return statement(CommandText).ExecuteReader(behavior); }
        public override object ExecuteScalar() { return statement(CommandText).ExecuteScalar(); }

        public override int ExecuteNonQuery()
        {
            // SQL Server runs any T-SQL batch. Here only a text starting with if not exists (...)
            // is split: its select runs as a query, a returned row picks the statement after else,
            // and no row picks the one before it.
            Match batch = Regex.Match(CommandText, @"^\s*if\s+not\s+exists\s*\(", RegexOptions.IgnoreCase);
            if (!batch.Success)
                return statement(CommandText).ExecuteNonQuery();
            int close = TopLevel(CommandText, batch.Length, ")");
            int otherwise = TopLevel(CommandText, close + 1, "else");
            string test = CommandText.Substring(batch.Length, close - batch.Length);
            bool exists;
            using (DbDataReader reader = statement(test).ExecuteReader())
                exists = reader.Read();
            return exists ? statement(CommandText.Substring(otherwise + 4)).ExecuteNonQuery()
                          : statement(CommandText.Substring(close + 1, otherwise - close - 1)).ExecuteNonQuery();
        }

        // Where the word (or the closing bracket) stands in the text outside quotes and deeper brackets.
        static int TopLevel(string sql, int from, string word)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = from; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') quoted = !quoted;
                if (quoted) continue;
                int end = i + word.Length;
                bool whole = word == ")" || ((i == 0 || !char.IsLetterOrDigit(sql[i - 1])) && (end >= sql.Length || !char.IsLetterOrDigit(sql[end])));
                if (depth == 0 && whole && string.Compare(sql, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
                if (c == '(') depth++;
                if (c == ')') depth--;
            }
            throw new InvalidOperationException("SqlServerStandIn: no " + word + " in " + sql);
        }
    }
}
