using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DRAROTEC.Touch.Managers;

namespace DRAROTEC.Touch.Data
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// Parte centrale di HandleData: le connessioni, le liste caricate e la selezione corrente.
	/// </summary>
	public partial class HandleData : INotifyPropertyChanged
	{
		#region Variabili di classe
		private DbHandler m_DbHandler;
		private ObservableCollection<RisorsaI40> m_RISORSE_I40 = new ObservableCollection<RisorsaI40>();
		private ObservableCollection<UnitaDiMisura> m_UNITADIMISURE = new ObservableCollection<UnitaDiMisura>();
		private DateTime m_dLastResetTimeTimbratureDimenticateInPausaLavoro;
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

		#region Costruttori
		/// <summary>
		/// La selezione (SelectedData) la imposta il chiamante.
		/// </summary>
		public HandleData(DbHandler DB_HANDLER)
		{
			m_DbHandler = DB_HANDLER;
			UIControlsState = new Behaviors();
			AvvisiAutomatismi = new Behaviors();
			Terminali = new ObservableCollection<Terminale>();
			OperaiList = new Operai();
			AttivitaOperaiList = new CAttivitaOperaiList();
		}

		/// <summary>
		/// Apre le connessioni ai database Oltre, Touch e UsSys dell'istanza sDataSource, collega
		/// DAL, DbHandler e BLL, e carica opzioni, terminali e comportamenti del terminale
		/// iTermCod (null: quelli comuni). Con sDbEsternoName le timbrature vanno sul database
		/// della modalità operativa esterna. Restituisce null se una connessione non si apre.
		/// </summary>
		public static HandleData Connetti(string sDataSource, string sUserID, string sPassword, string sOltreDbName, string sTouchDbName, string sUsSysDbName, string sDbEsternoName, int? iTermCod, StringBuilder sbResMsg)
		{
			SqlConnection OLTREDBCONN = OpenConn(sDataSource, sOltreDbName, sUserID, sPassword, Resources.USRMSGTXT_OPENOLTREDBCONN_FAILED, sbResMsg);
			SqlConnection TOUCHDBCONN = OpenConn(sDataSource, sTouchDbName, sUserID, sPassword, Resources.USRMSGTXT_OPENTOUCHDBCONN_FAILED, sbResMsg);
			SqlConnection USSYSDBCONN = OpenConn(sDataSource, sUsSysDbName, sUserID, sPassword, Resources.USRMSGTXT_OPENUSSYSTEMDBCONN_FAILED, sbResMsg);
			SqlConnection DBCONN = string.IsNullOrEmpty(sDbEsternoName) ? OLTREDBCONN
				: OpenConn(sDataSource, sDbEsternoName, sUserID, sPassword, Resources.USRMSGTXT_OPENOLTREDBCONN_FAILED, sbResMsg);
			if (OLTREDBCONN == null || TOUCHDBCONN == null || USSYSDBCONN == null || DBCONN == null)
			{
				// Le connessioni già aperte non servono più.
				foreach (SqlConnection CONN in new[] { OLTREDBCONN, TOUCHDBCONN, USSYSDBCONN, DBCONN })
					CONN?.Close();
				return null;
			}

			DAL.Oltre = new DALDatabase(OLTREDBCONN);
			DAL.UsSys = new DALDatabase(USSYSDBCONN);

			HandleData DATA_HANDLER = new HandleData(new DbHandler(DBCONN, TOUCHDBCONN));
			DATA_HANDLER.LoadOpzioni(sbResMsg);
			DATA_HANDLER.LoadTerminali(sbResMsg);
			DATA_HANDLER.LoadBehaviors(iTermCod, sbResMsg);
			return DATA_HANDLER;
		}
		#endregion

		#region Proprietà
		public DbHandler DbHandler
		{
			get { return m_DbHandler; }
		}

		public SelectedData SelectedData { get; set; }

		public Behaviors UIControlsState { get; set; }

		public Behaviors AvvisiAutomatismi { get; set; }

		public ObservableCollection<Terminale> Terminali { get; set; }

		public Operai OperaiList { get; set; }

		public CAttivitaOperaiList AttivitaOperaiList { get; set; }

		public ObservableCollection<RisorsaI40> RisorseI40
		{
			get { return m_RISORSE_I40; }
		}

		public ObservableCollection<UnitaDiMisura> UnitaDiMisure
		{
			get { return m_UNITADIMISURE; }
		}

		/// <summary>
		/// Momento dell'ultimo ripristino delle pause dimenticate.
		/// </summary>
		public DateTime LastResetTimeTimbratureDimenticateInPausaLavoro
		{
			get { return m_dLastResetTimeTimbratureDimenticateInPausaLavoro; }
		}
		#endregion

		#region Caricamenti
		/// <summary>
		/// Legge da Oltre l'opzione di inserimento diretto delle ore nella scheda lavori.
		/// </summary>
		public bool LoadOpzioni(StringBuilder sbResMsg)
		{
			try
			{
				object oOpz = new SqlCommand("SELECT opz_ins_diretto_ore_ope_da_touch FROM opzioni", DAL.Oltre.SqlConn).ExecuteScalar();
				BLL.Instance.OpzInsDirettoOreLavDaTouch.IsStatoInsDirettoOreOpeDaTouchFlowEnabled = (oOpz == null || oOpz == DBNull.Value) ? (bool?)null : Convert.ToBoolean(oOpz);
				return true;
			}
			catch (SqlException ex)
			{
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_LOAD_OPZIONI_FAILED).AppendLine().Append(ex.Message);
				return false;
			}
		}

		public bool LoadTerminali(StringBuilder sbResMsg)
		{
			Terminali.Clear();
			try
			{
				using (SqlDataReader sdr = new SqlCommand("SELECT * FROM terminali ORDER BY t_cod", m_DbHandler.GetTouchDbConn()).ExecuteReader())
					while (sdr.Read())
					{
						Terminale TERMINALE = new Terminale();
						TERMINALE.GetData(sdr, sbResMsg);
						Terminali.Add(TERMINALE);
					}
				return true;
			}
			catch (SqlException ex)
			{
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_READ_DB_FAILED).AppendLine().Append(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Carica i comportamenti abilitati del terminale: lo stato dei controlli e gli avvisi e
		/// automatismi.
		/// </summary>
		public bool LoadBehaviors(int? iTermCod, StringBuilder sbResMsg)
		{
			return LoadBehaviors(UIControlsState, BehaviorTypes.UIControlsState, iTermCod, sbResMsg)
				&& LoadBehaviors(AvvisiAutomatismi, BehaviorTypes.AvvisiAutomatismi, iTermCod, sbResMsg);
		}

		private bool LoadBehaviors(Behaviors BEHAVIORS, BehaviorTypes BEH_TYPE, int? iTermCod, StringBuilder sbResMsg)
		{
			BEHAVIORS.Clear();
			try
			{
				using (SqlDataReader sdr = new SqlCommand(BEHAVIORS.GetLoadQuery(BEH_TYPE, true, null, iTermCod).ToString(), m_DbHandler.GetTouchDbConn()).ExecuteReader())
					while (sdr.Read())
					{
						Behavior BEHAVIOR = new Behavior();
						BEHAVIOR.GetData(sdr);
						BEHAVIORS.Add(BEHAVIOR);
					}
				return true;
			}
			catch (SqlException ex)
			{
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_READ_DB_FAILED).AppendLine().Append(ex.Message);
				return false;
			}
		}
		#endregion

		#region Scritture
		/// <summary>
		/// Memorizza la pratica della commessa come "lavorazioni terminate".
		/// </summary>
		public bool SaveTerminaLavorazioni(Commessa COMMESSA, StringBuilder sbResMsg)
		{
			SqlCommand cmd = new SqlCommand("UPDATE pratiche SET pra_stato_lavorazione = @stato WHERE pra_cod = @pra_cod", DAL.Oltre.SqlConn);
			cmd.Parameters.AddWithValue("@stato", Resources.APPSTR_LAV_TERMINATE);
			cmd.Parameters.AddWithValue("@pra_cod", COMMESSA.PraCod);
			return ExecuteOltre(cmd, sbResMsg);
		}

		/// <summary>
		/// Segna la scheda lavori come modificata dall'esterno e da ricalcolare, dopo che vi sono
		/// state scritte le ore.
		/// </summary>
		public bool UpdateStatoRicalcoloSchedaLavori(Commessa COMMESSA, StringBuilder sbRes)
		{
			SqlCommand cmd = new SqlCommand("UPDATE documenti SET doc_stato_modified_extern = @stato WHERE doc_cod = @doc_cod", DAL.Oltre.SqlConn);
			cmd.Parameters.AddWithValue("@stato", (byte)StatoModifiedExtern.ModifiedExternNonRicalcolato);
			cmd.Parameters.AddWithValue("@doc_cod", COMMESSA.SchedaLavori.DocCod);
			return ExecuteOltre(cmd, sbRes);
		}
		#endregion

		#region Metodi privati
		private static SqlConnection OpenConn(string sDataSource, string sDbName, string sUserID, string sPassword, string sFailedMsg, StringBuilder sbResMsg)
		{
			SqlConnectionStringBuilder sbConnString = new SqlConnectionStringBuilder() { DataSource = sDataSource, InitialCatalog = sDbName };
			if (!string.IsNullOrWhiteSpace(sUserID) && !string.IsNullOrWhiteSpace(sPassword))
			{
				sbConnString.UserID = sUserID;
				sbConnString.Password = sPassword;
			}

			SqlConnection CONN = new SqlConnection(sbConnString.ConnectionString);
			try
			{
				CONN.Open();
				return CONN;
			}
			catch (SqlException ex)
			{
				sbResMsg.AppendLine().Append(sFailedMsg).AppendLine().Append(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Vero se il comando ha scritto almeno una riga.
		/// </summary>
		private static bool ExecuteOltre(SqlCommand cmd, StringBuilder sbResMsg)
		{
			try
			{
				return cmd.ExecuteNonQuery() > 0;
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				sbResMsg.AppendLine().Append(Resources.USRMSGTXT_MEM_DATI_FAILED).AppendLine().Append(ex.Message);
				return false;
			}
		}
		#endregion
	}
}
