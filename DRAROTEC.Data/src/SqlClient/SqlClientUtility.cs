using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using DRAROTEC.Data;

namespace DRAROTEC.Data.SqlClient
{
    public class SqlClientUtility
    {
        ///// <summary>
        /////     Esegue il codice SQL raggruppato in blocchi divisi dal comando GO.
        ///// </summary>
        ///// <param name="connection">The <see cref="DbConnection"/> object to use to perform the Sql command</param>
        ///// <param name="sqlScript">The Sql command to execute</param>
        public static void ExecuteSql(DbConnection connection, string sqlScript)
        {
            // Dividiamo gli script SQL in singole query grazie all'utilizzo di Regex che 
            // ci consente di suddividere di blocchi il codice SQL da eseguire.
            // Nello specifico, la query SQL, verrà spezzata ogni qualvolta che si andrà a trovare in essa il comando (GO).
            Regex regex = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            // Splits only at a line that holds GO alone, in any case, so a go inside a string
            // literal, comment or identifier stays in its batch; the separator itself is dropped.
            string[] scriptSplitted = regex.Split(sqlScript);

            // One command object is reused for every batch, all on the caller's connection, which
            // must already be open.
            using (DbCommand sqlExe = connection.CreateCommand())
            {
                sqlExe.Connection = connection;

                // Trasportiamo l'esecuzione delle nostre singole queries al db Sql Server
                foreach (string script in scriptSplitted)
                    if (script.Length > 0)
                    {
                        sqlExe.CommandText = script;
                        sqlExe.CommandType = CommandType.Text;
                        // The first failing batch throws and stops the loop; earlier batches stay
                        // applied, since no transaction wraps them.
                        sqlExe.ExecuteNonQuery();
                    }
            }
        }


        ///// <summary>
        /////     Esegue il codice SQL passato come parametro
        ///// </summary>
        ///// <param name="connection">The <see cref="SqlConnection"/> object to use to perform the Sql command</param>
        ///// <param name="SqlBatchFileName">The Sql command to execute</param>
        public static void ExecuteSqlBatchFile(SqlConnection connection, string SqlBatchFileName)
        {
            // Ci ritroviamo il file di testo contenente la query in un unica stringa
            string strSqlTxt = System.IO.File.ReadAllText(SqlBatchFileName);

            // Successivamente passiamo a Sql Server la query da eseguire.
            ExecuteSql(connection, strSqlTxt);
        }


        ///// <summary>
        /////     Esegue il codice SQL passato come parametro
        ///// </summary>
        ///// <param name="SqlBatchFileName">The Sql command to execute</param>
        public static void ExecuteSqlBatchFile(string DataSource, string InitialCatalog, string UserID, string Password, string SqlBatchFileName)
        {
            using SqlConnection cnn = new SqlConnection();
            SqlConnectionStringBuilder sbConnString = new SqlConnectionStringBuilder();
            sbConnString.DataSource = DataSource;
            sbConnString.InitialCatalog = InitialCatalog;
            // Credentials are set only when both are present; otherwise the builder has no login.
            // The connection is disposed also when Open or the script throws.
            if (!string.IsNullOrWhiteSpace(UserID) && !string.IsNullOrWhiteSpace(Password))
            {
                sbConnString.UserID = UserID;
                sbConnString.Password = Password;
            }

            cnn.ConnectionString = sbConnString.ConnectionString;
            cnn.Open();
            ExecuteSqlBatchFile(cnn, SqlBatchFileName);
            cnn.Close();
        }


        /// <summary>
        /// Verifica l'esistenza del database specificato con la stringa di connessione al database Master
        /// </summary>
        /// <param name="sMasterConnectionString">Stringa di connessione al database Master dell'istanza di SQL Server</param>
        /// <param name="sDatabaseName">Nome del database da verificare</param>
        
        public static bool? TryCheckExistsDatabase(string sMasterConnectionString, string sDatabaseName)
        {
            // null means the check could not be made (bad connection string, no connection, server
            // error), as opposed to a definite false.
            bool? bRes = null;

            Action<Exception> handleExc = exc =>
            {
                bRes = null;
            };

            SqlConnection cn = new SqlConnection(sMasterConnectionString);
            try
            {
                string cmdText =
@"
				IF EXISTS(SELECT * FROM sys.databases WHERE name = @name)
				BEGIN
					SELECT 'True'
				END
				ELSE
				BEGIN
					SELECT 'False'
				END";
                using (cn)
                {
                    cn.Open();
                    using (SqlCommand cmd = new SqlCommand(cmdText, cn))
                    {
                        cmd.CommandType = CommandType.Text;
                        // A null name is sent as DBNull, so the lookup matches no row and the
                        // result is false.
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar, 128).Value = (object)sDatabaseName ?? DBNull.Value;
                        // The batch returns the text True or False, which is converted to bool.
                        bRes = cmd.ExecuteScalar().ConvertFromDBVal<bool>();
                    }
                }
            }
            catch (InvalidOperationException exc) { handleExc(exc); }
            catch (ArgumentException exc) { handleExc(exc); }
            catch (SqlException exc) { handleExc(exc); }
            finally
            {
                // Also closes on the exception paths, where the using block may not have been
                // reached.
                if (cn != null && cn.State != ConnectionState.Closed)
                    cn.Close();
            }

            return bRes;
        }


        public static bool? TryCheckExistsDatabase(string DataSource,
                                                   string InitialCatalog,
                                                   string UserID,
                                                   string Password)
        {
            // All four values are required here, so integrated security is never tried by this
            // overload; any missing value returns null without a server call.
            if (string.IsNullOrWhiteSpace(DataSource) ||
                string.IsNullOrWhiteSpace(InitialCatalog) ||
                string.IsNullOrWhiteSpace(UserID) ||
                string.IsNullOrWhiteSpace(Password)) return null;

            SqlConnectionStringBuilder sbConnString =
                    new SqlConnectionStringBuilder()
                    {
                        DataSource = DataSource,
                        InitialCatalog = "master",
                        UserID = UserID,
                        Password = Password
                    };

            return TryCheckExistsDatabase(sbConnString.ConnectionString, InitialCatalog);
        }


        public static bool? TryCheckExistsDatabase(SqlConnectionStringBuilder sbConnString)
        {
            if (string.IsNullOrWhiteSpace(sbConnString.DataSource) ||
                string.IsNullOrWhiteSpace(sbConnString.InitialCatalog) ||
                string.IsNullOrWhiteSpace(sbConnString.UserID) ||
                string.IsNullOrWhiteSpace(sbConnString.Password)) return null;

            // Copying the full string keeps every other setting of the caller's builder, while the
            // caller's own builder is left unchanged.
            SqlConnectionStringBuilder sbMasterConnString =
                new SqlConnectionStringBuilder(sbConnString.ConnectionString);
            sbMasterConnString.InitialCatalog = "master";

            return TryCheckExistsDatabase(sbMasterConnString.ConnectionString, sbConnString.InitialCatalog);
        }



        /// <summary>
        ///     Verifica la possibilità di connettersi al Database SQL
        /// </summary>
        public static bool CheckSqlConnection(string DataSource, string InitialCatalog, string UserID, string Password)
        {
            //
            //  Istanziamo le strutture necessarie al primo step
            SqlConnectionStringBuilder SCSB = new SqlConnectionStringBuilder();

            SCSB.DataSource = DataSource;
            SCSB.InitialCatalog = InitialCatalog;
            if (!string.IsNullOrWhiteSpace(UserID) && !string.IsNullOrWhiteSpace(Password))
            {
                SCSB.UserID = UserID;
                SCSB.Password = Password;
            }

            // Only SqlException counts as a failed connection; a malformed connection string or
            // other exception still propagates.
            using (SqlConnection dbCNN = new SqlConnection(SCSB.ConnectionString))
            {
                try
                {
                    //
                    //  Verifichiamo che la stringa di connessione e le strutture profonde siano corrette e funzionali.
                    dbCNN.Open();
                    dbCNN.Close();

                    return true;
                }
                catch (SqlException) { }
            }

            // Se la stringa di connessione non è corretta, ritorneremo così il nostro false.
            // false indica in questa funzione, che non è stato possibile connettersi alla base-dati, bensì è stata trovata una eccezione
            return false;
        }


        public static bool? LockRow(SqlConnection CONN, string strQuery, string strCursorName)
        {
            // true means the lock was taken, false means the row is locked elsewhere, null means
            // another error.
            bool? bRes = true;

            StringBuilder objSB = new StringBuilder();
            // The cursor is GLOBAL so that UnlockRow can later close it by name from another
            // command on the same connection. SCROLL_LOCKS locks each fetched row, and with a 500
            // ms lock timeout a contended row fails with error 1222 instead of waiting.
            objSB.Append("DECLARE ").Append(strCursorName).Append(" CURSOR ").AppendLine().Append("GLOBAL SCROLL_LOCKS FOR ").Append(strQuery).AppendLine().Append("SET LOCK_TIMEOUT 500; ").AppendLine().Append("OPEN ").Append(strCursorName).Append("; ").AppendLine().Append("FETCH NEXT FROM ").Append(strCursorName);

            SqlTransaction tx = null;
            SqlCommand cmd = null;
            try
            {
                // Fails if the connection already has an open transaction; that
                // InvalidOperationException is not caught here.
                tx = CONN.BeginTransaction(IsolationLevel.ReadCommitted);
                cmd = new SqlCommand(objSB.ToString(), CONN, tx);
                cmd.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                // 1222 is the lock request timeout error; the half-opened cursor is removed so the
                // same name can be declared again.
                if (exc.Number == 1222)
                {
                    //
                    //  Significa che siamo in presenza di un lock!
                    bRes = false;

                    //
                    //  Effettuiamo lo sblocco!
                    UnlockRow(cmd, strCursorName);
                }
                else
                {
                    bRes = null;
                }
            }

            try
            {
                // Commits only on success, so the cursor stays open with its scroll lock on the
                // connection after the transaction ends; any other outcome is rolled back.
                if (tx != null)
                    if (bRes == true)
                        tx.Commit();
                    else
                        tx.Rollback();
            }
            catch (InvalidOperationException) { bRes = null; }
            catch (Exception) { bRes = null; }

            return bRes;
        }


        public static bool UnlockRow(SqlConnection CONN, string strCursorName)
        {
            bool bRes = true;
            SqlTransaction tx = null;

            try
            {
                tx = CONN.BeginTransaction(IsolationLevel.ReadCommitted);
                // Runs inside its own transaction, because the connection may not allow a command
                // without one while a transaction is pending.
                UnlockRow(new SqlCommand() { Connection = CONN, Transaction = tx }, strCursorName);
            }
            catch (SqlException) { bRes = false; }

            try
            {
                if (tx != null)
                    if (bRes == true)
                        tx.Commit();
                    else
                        tx.Rollback();
            }
            catch (InvalidOperationException) { bRes = false; }
            catch (Exception) { bRes = false; }

            return bRes;
        }


        public static bool UnlockRow(SqlCommand SQLCMD, string strCursorName)
        {
            bool bRes = true;

            StringBuilder objSB = new StringBuilder();
            // CURSOR_STATUS returns -1 for a closed cursor and greater values for an open one, and
            // lower values when it does not exist. So a cursor is closed only if it is open,
            // deallocated if it exists, and a missing cursor is a no-op.
            objSB.Append("IF (SELECT CURSOR_STATUS('global',").Append(strCursorName.ToSqlString(true)).Append(")) >= -1 ")
                 .Append(" BEGIN ")
                 .Append("   IF (SELECT CURSOR_STATUS('global',").Append(strCursorName.ToSqlString(true)).Append(")) > -1")
                 .Append("   BEGIN ")
                 .Append("       CLOSE ").Append(strCursorName)
                 .Append("   END")
                 .Append("   DEALLOCATE ").Append(strCursorName)
                 .Append(" END");

            try
            {
                SQLCMD.CommandText = objSB.ToString();
                SQLCMD.ExecuteNonQuery();
            }
            catch (SqlException) { bRes = false; }

            return bRes;
        }


        public static bool? IsRowLocked(SqlConnection CONN, string strQuery, string strCursorName)
        {
            bool? bRes = false;

            bool? bIsLocked = LockRow(CONN, strQuery, strCursorName);
            // Inverts the lock result: a successful lock means the row was free.
            bRes = (bIsLocked != null) ? !bIsLocked : null;

            // After a successful probe the probe's own lock is released at once. After a 1222
            // timeout LockRow has already removed the cursor, and this call is a no-op.
            if (bRes != null)
                UnlockRow(CONN, strCursorName);

            return bRes;
        }


        public static bool? IsPraticaLocked(SqlConnection CONN, string sQueryLock, string sCursorName)
        {
            return IsRowLocked(CONN, sQueryLock, sCursorName);
        }


        public static bool? LockPratica(SqlConnection CONN, string sQueryLock, string sCursorName)
        {
            return LockRow(CONN, sQueryLock, sCursorName);
        }


        public static bool UnlockPratica(SqlConnection CONN, string sCursorName)
        {
            return UnlockRow(CONN, sCursorName);
        }


        /// <summary>
        /// SQL Server error number for a conflict with a FOREIGN KEY or other constraint.
        /// </summary>
        public const int SQL_FOREIGNKEY_REFERENCE_CONSTRAINT_VIOLATION = 547;
    }
}
