// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: a local transaction, carried by a
// SqliteTransaction on the connection's SQLite database.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlTransaction : DbTransaction
    {
        readonly SqlConnection connection;
        readonly IsolationLevel isolationLevel;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction sqlite, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            Sqlite = sqlite;
            this.isolationLevel = isolationLevel;
        }

        internal SqliteTransaction Sqlite { get; private set; }

        /// <summary>Null once the transaction has been committed or rolled back.</summary>
        public new SqlConnection Connection => Sqlite == null ? null : connection;
        protected override DbConnection DbConnection => Connection;
        public override IsolationLevel IsolationLevel => isolationLevel;

        public override void Commit() => End(true);

        public override void Rollback() => End(false);

        void End(bool commit)
        {
            if (Sqlite == null) throw new InvalidOperationException("This SqlTransaction has completed; it is no longer usable.");
            try
            {
                if (commit) Sqlite.Commit(); else Sqlite.Rollback();
            }
            catch (SqliteException e) { throw SqlException.From(e); }
            finally
            {
                Sqlite.Dispose();
                Sqlite = null;
                connection.TransactionEnded(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Sqlite != null) End(false);
            base.Dispose(disposing);
        }
    }
}
