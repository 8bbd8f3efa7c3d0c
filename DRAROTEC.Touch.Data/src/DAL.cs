using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace DRAROTEC.Touch.Data
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// Accesso ai dati dei due database SQL Server: Oltre (gestionale) e UsSys (Industria 4.0).
	/// </summary>
	public static class DAL
	{
		public static DALDatabase Oltre { get; set; }

		public static DALDatabase UsSys { get; set; }
	}

	/// <summary>
	/// Esegue i comandi su una connessione aperta; gli errori finiscono nel messaggio, quelli di
	/// scrittura indicati con la descrizione dell'entità passata dal chiamante.
	/// </summary>
	public class DALDatabase
	{
		#region Costruttori
		public DALDatabase(SqlConnection CONN)
		{
			SqlConn = CONN;
		}
		#endregion

		#region Proprietà
		public SqlConnection SqlConn { get; set; }
		#endregion

		#region Lettura
		/// <summary>
		/// Esegue la SELECT e restituisce il reader aperto, oppure null se non riesce.
		/// </summary>
		public SqlDataReader ExecuteReader(string sSqlCmd, StringBuilder sbResMsg, string sEntityDescr, CommandBehavior eBehavior, int iCommandTimeout = 0)
		{
			SqlCommand cmd = null;
			try
			{
				cmd = new SqlCommand(sSqlCmd, GetReaderConn(eBehavior));
				if (iCommandTimeout > 0)
					cmd.CommandTimeout = iCommandTimeout;
				return cmd.ExecuteReader(eBehavior);
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				if (cmd != null && cmd.Connection != SqlConn)
					cmd.Connection.Close();
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_READ_DB_FAILED).AppendLine().Append(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Esegue la stored procedure con i parametri dati e ne restituisce il reader, oppure null.
		/// </summary>
		public SqlDataReader ExecuteSPReader(string sStoredProcName, List<SqlParameter> lstParams, StringBuilder sbResMsg, CommandBehavior eBehavior)
		{
			SqlCommand cmd = null;
			try
			{
				cmd = new SqlCommand(sStoredProcName, GetReaderConn(eBehavior)) { CommandType = CommandType.StoredProcedure };
				cmd.Parameters.AddRange(lstParams.ToArray());
				return cmd.ExecuteReader(eBehavior);
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				if (cmd != null && cmd.Connection != SqlConn)
					cmd.Connection.Close();
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_READ_DB_FAILED).AppendLine().Append(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Numero di righe restituite dalla SELECT data, -1 se la lettura non riesce.
		/// </summary>
		public int GetItemCount(string sSelectCmd, StringBuilder sbResMsg)
		{
			try
			{
				int nItems = 0;
				using (SqlDataReader sdr = new SqlCommand(sSelectCmd, SqlConn).ExecuteReader())
					while (sdr.Read())
						nItems++;
				return nItems;
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_READ_ROW_COUNT_FALLITA).AppendLine().Append(ex.Message);
				return -1;
			}
		}

		/// <summary>
		/// Con CommandBehavior.CloseConnection il reader chiude la connessione quando viene chiuso:
		/// riceve allora una connessione propria, copia aperta di SqlConn, che resta aperta per
		/// gli altri comandi.
		/// </summary>
		private SqlConnection GetReaderConn(CommandBehavior eBehavior)
		{
			if ((eBehavior & CommandBehavior.CloseConnection) == 0)
				return SqlConn;

			SqlConnection CONN = (SqlConnection)((ICloneable)SqlConn).Clone();
			CONN.Open();
			return CONN;
		}
		#endregion

		#region Scrittura
		/// <summary>
		/// Esegue UPDATE o DELETE. Item1 vale Success se almeno una riga è stata scritta, NoOp se
		/// nessuna (la riga è cambiata nel frattempo), altrimenti il numero dell'errore SQL
		/// (NotificaIO.IsSqlNativeErrorCode); Item2 è il numero di righe scritte, -1 in caso di
		/// errore. bIsDelete segnala che l'entità eliminata è ancora usata altrove.
		/// </summary>
		public Tuple<NotificheIO, int> Update(string sSqlCmd, string sEntityDescr, StringBuilder sbResMsg, bool bIsDelete)
		{
			try
			{
				int nRows = new SqlCommand(sSqlCmd, SqlConn).ExecuteNonQuery();
				if (nRows > 0)
					return Tuple.Create(NotificheIO.Success, nRows);

				sbResMsg.AppendLine().Append(string.Format(Resources.USRMSGTXT_UPD_FATTO_DA_ALTRO_UT, sEntityDescr));
				return Tuple.Create(NotificheIO.NoOp, 0);
			}
			catch (SqlException ex)
			{
				string sMsg = bIsDelete && ex.Number == DRAROTEC.Data.SqlClient.SqlClientUtility.SQL_FOREIGNKEY_REFERENCE_CONSTRAINT_VIOLATION
					? Resources.USRMSGTXT_CANC_FAILED_DETT : Resources.USRMSGTXT_MEM_FAILED;
				sbResMsg.AppendLine().Append(string.Format(sMsg, sEntityDescr)).AppendLine().Append(ex.Message);
				return Tuple.Create((NotificheIO)ex.Number, -1);
			}
			catch (InvalidOperationException ex)
			{
				sbResMsg.AppendLine().Append(string.Format(Resources.USRMSGTXT_MEM_FAILED, sEntityDescr)).AppendLine().Append(ex.Message);
				return Tuple.Create(NotificheIO.Lock_Failed, -1);
			}
		}

		/// <summary>
		/// Esegue INSERT o UPDATE; dopo un INSERT restituisce l'identità generata, altrimenti null.
		/// Un RAISERROR del comando arriva nel messaggio.
		/// </summary>
		public bool Save(string sSqlCmd, out int? nScopeIdentity, StringBuilder sbResMsg, bool bShowSqlMessage)
		{
			nScopeIdentity = null;
			try
			{
				object oIdentity = new SqlCommand(sSqlCmd + ";\r\nSELECT SCOPE_IDENTITY()", SqlConn).ExecuteScalar();
				if (oIdentity != null && oIdentity != DBNull.Value)
					nScopeIdentity = Convert.ToInt32(oIdentity);
				return true;
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				sbResMsg.AppendLine().Append(bShowSqlMessage ? ex.Message : Resources.USRMSGTXT_MEM_DATI_FAILED);
				return false;
			}
		}
		#endregion
	}
}
