// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: the error type, with the T-SQL error
// number in Number, and the mapping of SQLite errors to the numbers SQL Server would report.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlException : DbException
    {
        public SqlException(string message, int number)
            : base(message, -2146232060)
        {
            Number = number;
        }

        /// <summary>The SQL Server error number (2627 unique key, 547 foreign key, 1222 lock timeout, 50000 RAISERROR ...).</summary>
        public int Number { get; }

        /// <summary>Severity, as in SQL Server: 16 for the errors raised here.</summary>
        public byte Class => 16;

        public override string ToString() => "System.Data.SqlClient.SqlException (" + Number + "): " + Message;

        // SQLite extended result codes of constraint failures.
        const int SQLITE_CONSTRAINT_CHECK = 275, SQLITE_CONSTRAINT_FOREIGNKEY = 787, SQLITE_CONSTRAINT_NOTNULL = 1299,
                  SQLITE_CONSTRAINT_PRIMARYKEY = 1555, SQLITE_CONSTRAINT_UNIQUE = 2067;

        /// <summary>Turns an error of SQLite into the SqlException that SQL Server would give.</summary>
        internal static SqlException From(SqliteException e)
        {
            string text = e.Message;
            switch (e.SqliteExtendedErrorCode)
            {
                case SQLITE_CONSTRAINT_PRIMARYKEY:
                case SQLITE_CONSTRAINT_UNIQUE:
                    return new SqlException("Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. " + text, 2627);
                case SQLITE_CONSTRAINT_FOREIGNKEY:
                    return new SqlException("The statement conflicted with a FOREIGN KEY constraint. " + text, 547);
                case SQLITE_CONSTRAINT_CHECK:
                    return new SqlException("The statement conflicted with a CHECK constraint. " + text, 547);
            }
            if (e.SqliteErrorCode == 19) // SQLITE_CONSTRAINT, NOT NULL and the rest
                return new SqlException("Cannot insert the value NULL or violated a constraint. " + text, 515);
            if (e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) // SQLITE_BUSY, SQLITE_LOCKED
                return new SqlException("Lock request time out period exceeded. " + text, 1222);
            if (e.SqliteErrorCode == 14) // SQLITE_CANTOPEN
                return new SqlException("Cannot open database. " + text, 4060);

            int number =
                text.Contains("no such table") ? 208 :
                text.Contains("no such column") || text.Contains("has no column named") ? 207 :
                text.Contains("ambiguous column name") ? 209 :
                text.Contains("no such function") ? 195 :
                text.Contains("already exists") ? 2714 :
                text.Contains("syntax error") || text.Contains("incomplete input") || text.Contains("unrecognized token") ? 102 :
                8180; // "Statement(s) could not be prepared."
            return new SqlException(text, number);
        }
    }
}
