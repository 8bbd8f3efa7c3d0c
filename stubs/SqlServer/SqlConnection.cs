// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: a connection. "Data Source" is a
// folder, "Initial Catalog" the file <folder>/<name>.db opened with one SqliteConnection; "master" is
// an in-memory database whose sys.databases lists the .db files of the folder.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection, ICloneable
    {
        string connectionString = "";
        string folder, database;
        SqliteConnection sqlite;
        SqlTransaction transaction;
        readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The cursors declared on this connection (T-SQL GLOBAL cursors live as long as the session).</summary>
        internal readonly Dictionary<string, SqlCursor> Cursors = new Dictionary<string, SqlCursor>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The error being handled by a CATCH block, for ERROR_NUMBER().</summary>
        internal SqlException CurrentError;

        public SqlConnection() { }

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                if (sqlite != null) throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
                connectionString = value ?? "";
            }
        }

        /// <summary>A new closed connection with the same connection string, as SqlClient's Clone.</summary>
        object ICloneable.Clone() => new SqlConnection(connectionString);

        SqlConnectionStringBuilder Builder => new SqlConnectionStringBuilder(connectionString);

        /// <summary>
        /// While the connection is closed this gives "master" when Initial Catalog is empty; real
        /// SqlClient gives the connection string's Initial Catalog, which is then the empty string.
        /// </summary>
        public override string Database =>
            database ?? (string.IsNullOrWhiteSpace(Builder.InitialCatalog) ? "master" : Builder.InitialCatalog.Trim());

        public override string DataSource => Builder.DataSource;
        /// <summary>
        /// A fixed value that is returned even while the connection is closed; real SqlClient
        /// reports the version the server sent and throws InvalidOperationException on a closed
        /// connection.
        /// </summary>
        public override string ServerVersion => "16.00.1000";
        public override ConnectionState State => sqlite == null ? ConnectionState.Closed : ConnectionState.Open;
        /// <summary>
        /// Always 15, and the Connect Timeout keyword of the connection string is never read; real
        /// SqlClient takes this value from that keyword, with 15 only as its default.
        /// </summary>
        public override int ConnectionTimeout => 15;

        public override void Open() => Open(null);

        void Open(string catalog)
        {
            if (sqlite != null) throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            var b = Builder;
            string dir = b.DataSource.Trim();
            if (dir.Length == 0 || !Directory.Exists(dir))
                throw new SqlException("A network-related or instance-specific error occurred while establishing a connection to SQL Server. "
                                       + "The server was not found or was not accessible. (Data Source folder '" + dir + "' not found)", 53);
            // Only Data Source and Initial Catalog are read on opening: User ID, Password and
            // Integrated Security are never checked, so any login succeeds here, whereas a real
            // server authenticates them and can fail the login.
            string db = catalog ?? (string.IsNullOrWhiteSpace(b.InitialCatalog) ? "master" : b.InitialCatalog.Trim());
            bool master = db.Equals("master", StringComparison.OrdinalIgnoreCase);
            string file = FindDatabaseFile(dir, db);
            if (!master && !File.Exists(file))
                throw new SqlException("Cannot open database \"" + db + "\" requested by the login. The login failed.", 4060);

            // Pooling is always off and any Pooling keyword in the connection string is ignored,
            // so Close really ends the SQLite connection; real SqlClient pools connections by
            // default and returns them to the pool on Close.
            var csb = new SqliteConnectionStringBuilder { DataSource = master ? ":memory:" : file, Pooling = false };
            if (!master) csb.Mode = SqliteOpenMode.ReadWrite;
            var c = new SqliteConnection(csb.ToString());
            try
            {
                c.Open();
                SqlServerFunctions.Register(c, this);
                Exec(c, "PRAGMA foreign_keys=ON");
                Exec(c, "PRAGMA journal_mode=WAL");
                if (master)
                {
                    Exec(c, "ATTACH DATABASE ':memory:' AS sys");
                    Exec(c, "CREATE TABLE sys.databases (name nvarchar COLLATE NOCASE, database_id int)");
                }
            }
            catch (SqliteException e)
            {
                c.Dispose();
                throw SqlException.From(e);
            }
            folder = dir;
            database = master ? "master" : db;
            sqlite = c;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        static void Exec(SqliteConnection c, string sql)
        {
            using (var cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        public override void Close()
        {
            if (sqlite == null) return;
            foreach (SqlCursor cursor in Cursors.Values) cursor.ReleaseLocks(this);
            Cursors.Clear();
            if (transaction != null)
            {
                try { transaction.Rollback(); } catch (SqlException) { }
                transaction = null;
            }
            sqlite.Dispose();
            sqlite = null;
            database = null;
            attached.Clear();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            if (sqlite == null) throw new InvalidOperationException("Invalid operation. The connection is closed.");
            // Unlike real SqlClient, which keeps the session open and switches database on the
            // server, this closes and reopens the connection. So a pending transaction is rolled
            // back, declared cursors and ATTACHed databases are dropped, and StateChange fires
            // twice, Open to Closed and then back to Open.
            Close();
            Open(databaseName);
        }

        public new SqlTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);

        public new SqlTransaction BeginTransaction(IsolationLevel iso)
        {
            if (sqlite == null) throw new InvalidOperationException("Invalid operation. The connection is closed.");
            if (transaction != null) throw new InvalidOperationException("SqlConnection does not support parallel transactions.");
            try
            {
                // SQLite locks the whole database: a transaction takes the write lock at once (BEGIN IMMEDIATE).
                var s = sqlite.BeginTransaction(iso == IsolationLevel.ReadUncommitted ? IsolationLevel.ReadUncommitted : IsolationLevel.Serializable);
                transaction = new SqlTransaction(this, s, iso == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : iso);
                return transaction;
            }
            catch (SqliteException e) { throw SqlException.From(e); }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => BeginTransaction(isolationLevel);

        public new SqlCommand CreateCommand() => new SqlCommand { Connection = this };

        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        // ---- what the commands and the batch interpreter use ----

        internal SqlTransaction Transaction => transaction;

        internal void TransactionEnded(SqlTransaction tx)
        {
            if (transaction == tx) transaction = null;
        }

        internal bool IsMaster => database == "master";

        internal string DatabaseFile(string db) => FindDatabaseFile(folder, db);

        /// <summary>The file of database <paramref name="db"/>; its name is matched ignoring case, as SQL Server does.</summary>
        static string FindDatabaseFile(string dir, string db)
        {
            string file = Path.Combine(dir, db + ".db");
            if (File.Exists(file) || !Directory.Exists(dir)) return file;
            return Directory.GetFiles(dir, "*.db").FirstOrDefault(f => Path.GetFileName(f).Equals(db + ".db", StringComparison.OrdinalIgnoreCase)) ?? file;
        }

        internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        /// <summary>A SQLite command on this connection, inside its pending transaction.</summary>
        internal SqliteCommand NewCommand(string sql, int timeout = 30)
        {
            var c = sqlite.CreateCommand();
            c.CommandText = sql;
            c.Transaction = transaction?.Sqlite;
            c.CommandTimeout = timeout;
            return c;
        }

        internal void Exec(string sql, params (string name, object value)[] args)
        {
            using (var c = NewCommand(sql))
            {
                foreach (var (name, value) in args) c.Parameters.AddWithValue(name, value);
                try { c.ExecuteNonQuery(); }
                catch (SqliteException e) { throw SqlException.From(e); }
            }
        }

        /// <summary>The schema under which another database of the folder is reached (ATTACHed on first use);
        /// null for this connection's own database.</summary>
        internal string SchemaOf(string db)
        {
            if (db.Equals(database, StringComparison.OrdinalIgnoreCase)) return null;
            if (!attached.Contains(db))
            {
                string file = DatabaseFile(db);
                if (db.Equals("master", StringComparison.OrdinalIgnoreCase) || !File.Exists(file))
                    throw new SqlException("Database '" + db + "' does not exist. Make sure that the name is entered correctly.", 911);
                Exec("ATTACH DATABASE @file AS " + Quote(db), ("@file", file));
                attached.Add(db);
            }
            return Quote(db);
        }

        /// <summary>Refills master's sys.databases from the .db files of the folder.</summary>
        internal void RefreshSysDatabases()
        {
            if (!IsMaster) return;
            var names = new List<string> { "master", "tempdb", "model", "msdb" };
            names.AddRange(Directory.GetFiles(folder, "*.db").Select(Path.GetFileNameWithoutExtension)
                                    .Where(n => !names.Contains(n, StringComparer.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase));
            Exec("DELETE FROM sys.databases");
            for (int i = 0; i < names.Count; i++)
                Exec("INSERT INTO sys.databases (name, database_id) VALUES (@n, @id)", ("@n", names[i]), ("@id", (long)(i + 1)));
        }

        internal void CreateDatabase(string name)
        {
            string file = DatabaseFile(name);
            if (name.Equals("master", StringComparison.OrdinalIgnoreCase) || File.Exists(file))
                throw new SqlException("Database '" + name + "' already exists. Choose a different database name.", 1801);
            var csb = new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWriteCreate, Pooling = false };
            using (var c = new SqliteConnection(csb.ToString()))
            {
                c.Open();
                Exec(c, "PRAGMA journal_mode=WAL");
            }
        }

        /// <summary>CURSOR_STATUS: 1 open, -1 declared but closed, -3 unknown.</summary>
        internal int CursorStatus(string name) =>
            name != null && Cursors.TryGetValue(name.Trim(), out SqlCursor c) ? (c.IsOpen ? 1 : -1) : -3;
    }
}
