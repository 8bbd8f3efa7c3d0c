/*
 * Maps one row of the log_industria_40 table to an object and builds the SQL text that reads,
 * counts, updates and deletes such rows. GetData fills the properties from a reader positioned on
 * a row, and GetUpdateSQLCmd and GetDeleteSQLCmd then target that row by Log40Cod, so Log40Cod
 * must be loaded or set first. The static builders work on sets of rows, chosen by token or job
 * code together with a registration state from StatiRegistrazioneI40. Every builder only returns a
 * string, and running it is up to the caller.
 */
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DRAROTEC.Data;
using System;
using DRAROTEC.Touch.Managers;
using System.Data.Common;

namespace DRAROTEC.Touch.Data
{
	public class LogIndustria40
	{
		#region Attributi di classe
		private Int32 log40_cod;
		private String log40_token;
		private DateTime? log40_timestamp;
		private String log40_id_commessa;
		private Int16 log40_stato_risorsa;
		private Int16 log40_stato_sensore;
		private Int16 log40_stato_registrazione;
		private Decimal? log40_contatore_sensore;
		#endregion

		#region Chiavi esterne
		/// <summary>
		/// Foreign-key codes that GetData loads from the columns of the same name; Init sets both
		/// to 0.
		/// </summary>
		private Int16 ris40_cod;
		private Int16 sns40_cod;
		#endregion
		
		#region Inner Enumerations
		/// <summary>
		/// Numeric values stored in log40_stato_registrazione. The query builders write them with
		/// ToString("D"), so Iniziale becomes 0 and Acquisita becomes 3. The values jump from 3 to
		/// 9, so they cannot be treated as contiguous.
		/// </summary>
		public enum StatiRegistrazioneI40
		{
			Iniziale = 0,
			InCorso = 1,
			FineRegistrazione = 2,
			Acquisita = 3,
			LockedDalGestionale = 9,
		}
		#endregion
		
		#region Costruttori di default e overloading
		/// <summary>
		/// Costruttore di default
		/// </summary>
		public LogIndustria40()
		{
			Init();
		}
		#endregion

		#region Properties
		public Int32 Log40Cod
		{
			get { return log40_cod; }
			set { log40_cod = value; }
		}

		public String TokenRegistrazione
		{
			get { return log40_token; }
			set
			{
				if (log40_token != value)
				{
					log40_token = value;
				}
			}
		}

		public DateTime? TimestampRegistrazione
		{
			get { return log40_timestamp; }
			set { log40_timestamp = value; }
		}

		public String IdCommessa
		{
			get { return log40_id_commessa; }
			set { log40_id_commessa = value; }
		}

		public Int16 StatoRisorsa
		{
			get { return log40_stato_risorsa; }
			set
			{
				if (log40_stato_risorsa != value)
				{
					log40_stato_risorsa = value;
				}
			}
		}

		public Int16 StatoSensore
		{
			get { return log40_stato_sensore; }
			set
			{
				if (log40_stato_sensore != value)
				{
					log40_stato_sensore = value;
				}
			}
		}

		public Int16 StatoRegistrazione
		{
			get { return log40_stato_registrazione; }
			set
			{
				if (log40_stato_registrazione != value)
				{
					log40_stato_registrazione = value;
				}
			}
		}

		public Decimal? Contatore
		{
			get { return log40_contatore_sensore; }
			set { log40_contatore_sensore = value; }
		}

		public Int16 Ris40Cod
		{
            get { return ris40_cod; }
			set { ris40_cod = value; }
		}

		public Int16 Sns40Cod
		{
            get { return sns40_cod; }
			set { sns40_cod = value; }
		}
		#endregion

		#region Metodi privati
		/// <summary>
		/// Inizializzazione delle variabili di classe
		/// </summary>
		private void Init()
		{
			log40_cod = 0;
			log40_token = String.Empty;
			log40_timestamp = null;
			log40_id_commessa = String.Empty;
			// -1 matches no StatiRegistrazioneI40 value and differs from the 0 that GetData passes
			// for the states, so an object never filled by GetData shows -1 here.
			log40_stato_risorsa = -1;
			log40_stato_sensore = -1;
			log40_stato_registrazione = -1;
			log40_contatore_sensore = 0;

			ris40_cod = 0;
			sns40_cod = 0;
		}
		#endregion

		#region Metodi Statici
		/// <summary>
		/// Selects whole rows that are still in state Iniziale, written as 0, and whose token
		/// equals sToken. The token is embedded through ToSqlString.
		/// </summary>
		public static String GetInfoOnStartTokenQuery(String sToken)
		{
			return String.Format(
						@"
							SELECT *
								FROM log_industria_40
								WHERE	log40_stato_registrazione = {0}
									AND log40_token = {1}",
						((int)StatiRegistrazioneI40.Iniziale).ToString("D"),
						sToken.ToSqlString(true)
					);
		}

		/// <summary>
		/// Builds the query for the job's finished registrations (FineRegistrazione), whose rows
		/// GetItemCount counts. The job code is embedded through ToSqlString.
		/// </summary>
		public static String GetExistsRegistrazioniToImportQuery(String sDocCod)
		{
			return String.Format(
						@"
							SELECT log40_cod
								FROM log_industria_40
								WHERE	log40_id_commessa = {0}
									AND log40_stato_registrazione = {1}",
						sDocCod.ToSqlString(true),
						((int)StatiRegistrazioneI40.FineRegistrazione).ToString("D")
					);
		}

		/// <summary>
		/// Sets the job's finished registrations to Acquisita.
		/// </summary>
		public static String GetUpdateToAcquisitaSqlCmd(String sDocCod)
		{
			// Moves only this job's rows from 2 (FineRegistrazione) to 3 (Acquisita). After it
			// runs, GetExistsRegistrazioniToImportQuery for the same job finds none of those rows
			// until new ones reach state 2.
			return String.Format(
						@"
							UPDATE log_industria_40 SET log40_stato_registrazione = {0}
								WHERE	log40_id_commessa = {1}
									AND log40_stato_registrazione = {2}",
						((int)StatiRegistrazioneI40.Acquisita).ToString("D"),
						sDocCod.ToSqlString(true),
						((int)StatiRegistrazioneI40.FineRegistrazione).ToString("D")
					);
		}
		#endregion

		#region Metodi Pubblici
		/// <summary>
		/// Reads each column by name from the reader's current row, so Read must already have moved
		/// it onto a row. The second argument is 0 for codes and states and null for strings,
		/// timestamp and counter. For the states that 0 equals Iniziale, not the -1 left by Init.
		/// </summary>
		public void GetData(DbDataReader DATAREADER)
		{
			Log40Cod = DATAREADER.GetColumnValue<Int32>("log40_cod", 0);
			TokenRegistrazione = DATAREADER.GetColumnValue<String>("log40_token", null);
			TimestampRegistrazione = DATAREADER.GetColumnValue<DateTime?>("log40_timestamp", null);
			IdCommessa = DATAREADER.GetColumnValue<String>("log40_id_commessa", null);
			StatoRisorsa = DATAREADER.GetColumnValue<Int16>("log40_stato_risorsa", 0);
			StatoSensore = DATAREADER.GetColumnValue<Int16>("log40_stato_sensore", 0);
			StatoRegistrazione = DATAREADER.GetColumnValue<Int16>("log40_stato_registrazione", 0);
			Contatore = DATAREADER.GetColumnValue<Decimal?>("log40_contatore_sensore", null);
			Sns40Cod = DATAREADER.GetColumnValue<Int16>("sns40_cod", 0);
			Ris40Cod = DATAREADER.GetColumnValue<Int16>("ris40_cod", 0);
		}

		/// <summary>
		/// Writes back only the registration state, keyed by Log40Cod. For example,
		/// StatoRegistrazione 3 and Log40Cod 42 give "UPDATE log_industria_40 SET
		/// log40_stato_registrazione = 3 WHERE log40_cod = 42". If Log40Cod is still 0 from Init,
		/// the WHERE clause matches log40_cod = 0.
		/// </summary>
		public String GetUpdateSQLCmd()
		{
			var SBSQL = new StringBuilder();

			SBSQL
				.Append("UPDATE log_industria_40 SET ")
				.Append("log40_stato_registrazione = ")
				.Append(StatoRegistrazione)
				.Append(" ")
				.Append("WHERE log40_cod = ")
				.Append(Log40Cod)
				;

			return SBSQL.ToString();
		}

		/// <summary>
		/// Targets the rows whose log40_cod equals Log40Cod. For example, 42 gives "DELETE
		/// log_industria_40 WHERE log40_cod = 42".
		/// </summary>
		public String GetDeleteSQLCmd()
		{
			var SBSQL = new StringBuilder();
			SBSQL
				.Append("DELETE log_industria_40 ")
				.Append("WHERE log40_cod = ")
				.Append(Log40Cod)
				;

			return SBSQL.ToString();
		}
		#endregion
	}
}
