// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: a command. Its text (or the body of the
// stored procedure it names) runs through the T-SQL batch interpreter, which hands each statement,
// rewritten, to SQLite.
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        string commandText = "";
        CommandType commandType = CommandType.Text;

        public SqlCommand() { }

        public SqlCommand(string cmdText) { CommandText = cmdText; }

        public SqlCommand(string cmdText, SqlConnection connection) : this(cmdText) { Connection = connection; }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        public override string CommandText { get => commandText; set => commandText = value ?? ""; }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType
        {
            get => commandType;
            set
            {
                if (value != CommandType.Text && value != CommandType.StoredProcedure)
                    throw new ArgumentOutOfRangeException(nameof(value), "The CommandType " + value + " is not supported.");
                commandType = value;
            }
        }

        public new SqlConnection Connection { get; set; }
        protected override DbConnection DbConnection { get => Connection; set => Connection = (SqlConnection)value; }

        public new SqlTransaction Transaction { get; set; }
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (SqlTransaction)value; }

        public new SqlParameterCollection Parameters { get; } = new SqlParameterCollection();
        protected override DbParameterCollection DbParameterCollection => Parameters;

        public override bool DesignTimeVisible { get; set; } = true;
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new SqlParameter CreateParameter() => new SqlParameter();
        protected override DbParameter CreateDbParameter() => CreateParameter();

        /// <summary>
        /// Cancel does nothing in this stub, unlike SqlClient, which tries to stop a command that
        /// is running on the server.
        /// </summary>
        public override void Cancel() { }
        /// <summary>
        /// Prepare does nothing in this stub, unlike SqlClient, which prepares the command on the
        /// server.
        /// </summary>
        public override void Prepare() { }

        public override int ExecuteNonQuery() => Run(nameof(ExecuteNonQuery)).RowsAffected;

        public override object ExecuteScalar()
        {
            var sets = Run(nameof(ExecuteScalar)).Results;
            return sets.Count > 0 && sets[0].Rows.Count > 0 && sets[0].Names.Length > 0 ? sets[0].Rows[0][0] : null;
        }

        public new SqlDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        public new SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            // This stub runs the whole batch and holds every result set in memory before it
            // returns the reader, unlike SqlClient, which streams rows from the server as the
            // reader advances.
            var result = Run(nameof(ExecuteReader));
            List<ResultSet> sets = result.Results;
            if ((behavior & CommandBehavior.SingleResult) != 0) sets = sets.Take(1).ToList();
            if ((behavior & CommandBehavior.SingleRow) != 0 && sets.Count > 0)
                sets[0].Rows = sets[0].Rows.Take(1).ToList();
            SqlConnection connection = Connection;
            Action onClose = (behavior & CommandBehavior.CloseConnection) != 0 ? (Action)(() => connection.Close()) : null;
            return new SqlDataReader(sets, result.RowsAffected, onClose);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        /// <summary>Checks what SqlCommand checks, then runs the batch.</summary>
        TSqlBatch Run(string method)
        {
            if (Connection == null)
                throw new InvalidOperationException(method + ": Connection property has not been initialized.");
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
            // Like SqlClient: an empty text is refused here; text of only blanks or comments goes to the
            // server, which runs nothing (a script ending in "GO\r\n" leaves such a batch).
            if (string.IsNullOrEmpty(CommandText) || (CommandType == CommandType.StoredProcedure && string.IsNullOrWhiteSpace(CommandText)))
                throw new InvalidOperationException(method + ": CommandText property has not been initialized");
            if (Connection.Transaction != null && Transaction == null)
                throw new InvalidOperationException(method + " requires the command to have a transaction when the connection assigned to the command is in a pending local transaction. "
                                                    + "The Transaction property of the command has not been initialized.");
            if (Transaction != null && Transaction != Connection.Transaction)
                throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");

            var batch = new TSqlBatch(Connection, CommandTimeout);
            if (CommandType == CommandType.StoredProcedure) batch.RunProcedure(CommandText, Parameters);
            else batch.RunText(CommandText, Parameters);
            return batch;
        }
    }
}
