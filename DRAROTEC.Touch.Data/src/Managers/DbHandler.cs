using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using DRAROTEC.Touch.Data;

namespace DRAROTEC.Touch.Managers
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// Comandi sul database delle timbrature e sul database Touch. La connessione predefinita è
	/// quella di Oltre, oppure quella del database esterno nella modalità operativa esterna.
	/// </summary>
	public class DbHandler
	{
		#region Variabili di classe
		private readonly SqlConnection m_DBCONN;
		private readonly SqlConnection m_TOUCHDBCONN;
		#endregion

		#region Costruttori
		public DbHandler(SqlConnection DBCONN, SqlConnection TOUCHDBCONN)
		{
			m_DBCONN = DBCONN;
			m_TOUCHDBCONN = TOUCHDBCONN;
		}
		#endregion

		#region Metodi pubblici
		/// <summary>
		/// Esegue un comando sulla connessione data, o su quella predefinita. Restituisce lo
		/// scalare come intero (ExecuteScalar) o le righe interessate (ExecuteNonQuery), -1 se il
		/// comando non riesce. Una connessione chiusa viene aperta e, senza bKeepConnOpen, richiusa.
		/// </summary>
		public int ExecSqlCmnd(string sSqlCmnd, ExecSqlCmndTypes eCmdType, StringBuilder sbResMsg, SqlTransaction TRANSACTION = null, SqlConnection CONN = null, bool bKeepConnOpen = false)
		{
			SqlConnection conn = CONN ?? m_DBCONN;
			bool bOpened = false;
			try
			{
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
					bOpened = true;
				}

				SqlCommand cmd = new SqlCommand(sSqlCmnd, conn, TRANSACTION);
				if (eCmdType == ExecSqlCmndTypes.ExecuteScalar)
				{
					object oRes = cmd.ExecuteScalar();
					return (oRes == null || oRes == DBNull.Value) ? 0 : Convert.ToInt32(oRes);
				}
				return cmd.ExecuteNonQuery();
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				sbResMsg.AppendLine().Append(ex.Message);
				return -1;
			}
			finally
			{
				if (bOpened && !bKeepConnOpen)
					conn.Close();
			}
		}

		/// <summary>
		/// Esegue la SELECT sulla connessione predefinita; il chiamante chiude il reader. Gli errori
		/// arrivano al chiamante come eccezioni.
		/// </summary>
		public DbDataReader ReadOltreDbData(string sSqlCmnd)
		{
			return new SqlCommand(sSqlCmnd, m_DBCONN).ExecuteReader();
		}

		public SqlConnection GetTouchDbConn()
		{
			return m_TOUCHDBCONN;
		}

		/// <summary>
		/// Scrive le ore lavorate nella scheda lavori (documento sDocCod) come voce Operaio: dalla
		/// durata fra inizio e fine, oppure, senza date, da iOre e iMin. Senza i turni di 24 ore
		/// inizio e fine devono cadere nello stesso giorno; con i turni la lavorazione può passare
		/// la mezzanotte, purché duri meno di 24 ore.
		/// </summary>
		public bool InsertVoceOperaio(string sOpeNome, DateTime? dtInizio, DateTime? dtFine, int iOpeKey, int iAttOpeKey, short wAttBaseCod, string sDocCod, bool bTurni24Ore, StringBuilder sbRes, int iOre = 0, int iMin = 0)
		{
			if (!GetDurata(dtInizio, dtFine, bTurni24Ore, sbRes, ref iOre, ref iMin))
				return false;

			SqlCommand cmd = new SqlCommand(
				"INSERT INTO voci_documenti (doc_cod, vocdoc_tipo, vocdoc_descr, ope_key, att_ope_key, att_base_cod, vocdoc_data, vocdoc_ore, vocdoc_min) " +
				"VALUES (@doc_cod, @vocdoc_tipo, @vocdoc_descr, @ope_key, @att_ope_key, @att_base_cod, @vocdoc_data, @vocdoc_ore, @vocdoc_min)", m_DBCONN);
			cmd.Parameters.AddWithValue("@doc_cod", sDocCod);
			cmd.Parameters.AddWithValue("@vocdoc_tipo", (short)VoceTypes.Operaio);
			cmd.Parameters.AddWithValue("@vocdoc_descr", sOpeNome);
			cmd.Parameters.AddWithValue("@ope_key", iOpeKey);
			cmd.Parameters.AddWithValue("@att_ope_key", iAttOpeKey);
			cmd.Parameters.AddWithValue("@att_base_cod", wAttBaseCod);
			cmd.Parameters.AddWithValue("@vocdoc_data", dtFine ?? DateTime.Now);
			cmd.Parameters.AddWithValue("@vocdoc_ore", iOre);
			cmd.Parameters.AddWithValue("@vocdoc_min", iMin);
			return ExecuteWrite(cmd, sbRes);
		}

		/// <summary>
		/// Scrive le ore per l'azienda dell'operaio (ore_azienda), con le stesse regole di durata di
		/// InsertVoceOperaio.
		/// </summary>
		public bool InsertOreAzienda(DateTime? dtInizio, DateTime? dtFine, int iOpeKey, bool bTurni24Ore, StringBuilder sbRes, int iOre = 0, int iMin = 0)
		{
			if (!GetDurata(dtInizio, dtFine, bTurni24Ore, sbRes, ref iOre, ref iMin))
				return false;

			OraAzienda ORA_AZI = new OraAzienda()
			{
				DataTimbrature = (dtFine ?? DateTime.Now).Date,
				Ore = Convert.ToByte(iOre),
				Minuti = Convert.ToByte(iMin),
				OpeKey = iOpeKey
			};
			return ExecSqlCmnd(ORA_AZI.GetSqlInsertCmd(), ExecSqlCmndTypes.ExecuteNonQuery, sbRes) > 0;
		}

		/// <summary>
		/// Registra una timbratura in ore_badge. Con una causale di chiusura (fine lavoro, pausa,
		/// lavorazioni terminate) chiude la riga aperta iOreBadgeCod; con RipresaLavoro apre una
		/// nuova riga di inizio lavoro che riprende operaio, mansione e documento della riga in
		/// pausa, collegata al token Industria 4.0 se presente. Con lo stand-by abilitato, la fine
		/// lavoro apre per l'operaio una riga di ore azienda che parte dopo iStartJobStandByTimer
		/// minuti. iOreBadgeDaModificare è la riga aperta che resta da chiudere (0 se nessuna).
		/// </summary>
		public bool RegistraTimbraturaTouch(int iOpeCod, DateTime dtTimbratura, short wAttCod, byte byCausale, int iDocNumero, string sDocCod, string sRis40Id, string sLog40Token, short wDocAnno, byte byTermCod, int iOreBadgeCod, bool bTurni24Ore, bool bStartJobStandByEnabled, int iStartJobStandByTimer, out int iOreBadgeDaModificare, StringBuilder sbRes, StatoTimbratura eStato)
		{
			iOreBadgeDaModificare = 0;
			CausaleTimbratura CAUSALE = (CausaleTimbratura)byCausale;

			if (CAUSALE == CausaleTimbratura.RipresaLavoro)
			{
				iOreBadgeDaModificare = InsertOraBadge(iOreBadgeCod, dtTimbratura, eStato, sRis40Id, sLog40Token, sbRes);
				return iOreBadgeDaModificare > 0;
			}

			SqlCommand cmd = new SqlCommand(
				"UPDATE ore_badge SET bad_fine = @bad_fine, bad_causale = @bad_causale, bad_stato = @bad_stato WHERE bad_cod = @bad_cod AND bad_fine IS NULL", m_DBCONN);
			cmd.Parameters.AddWithValue("@bad_fine", dtTimbratura);
			cmd.Parameters.AddWithValue("@bad_causale", byCausale);
			cmd.Parameters.AddWithValue("@bad_stato", (short)eStato);
			cmd.Parameters.AddWithValue("@bad_cod", iOreBadgeCod);
			if (!ExecuteWrite(cmd, sbRes))
			{
				sbRes.Insert(0, Resources.USRMSGTXT_UPDATE_FINELAV_FAILED + Environment.NewLine);
				return false;
			}

			if (bStartJobStandByEnabled && CAUSALE == CausaleTimbratura.FineLavoro)
				iOreBadgeDaModificare = InsertOraBadge(iOreBadgeCod, dtTimbratura.AddMinutes(iStartJobStandByTimer), StatoTimbratura.Ricevuta, null, null, sbRes, true);

			return true;
		}
		#endregion

		#region Metodi privati
		/// <summary>
		/// Ore e minuti fra inizio e fine; senza date restano quelli dati.
		/// </summary>
		private static bool GetDurata(DateTime? dtInizio, DateTime? dtFine, bool bTurni24Ore, StringBuilder sbRes, ref int iOre, ref int iMin)
		{
			if (dtInizio == null || dtFine == null)
				return true;

			TimeSpan tsDurata = dtFine.Value - dtInizio.Value;
			if (tsDurata < TimeSpan.Zero || tsDurata.TotalHours >= 24 || (!bTurni24Ore && dtFine.Value.Date != dtInizio.Value.Date))
			{
				sbRes.AppendLine().Append(Resources.USRMSGTXT_AVV_DATE_INCOERENTI);
				return false;
			}

			iOre = (int)tsDurata.TotalHours;
			iMin = tsDurata.Minutes;
			return true;
		}

		/// <summary>
		/// Nuova riga aperta di inizio lavoro che riprende operaio, terminale, mansione e documento
		/// della riga iOreBadgeCod; per le ore azienda senza documento. Restituisce il nuovo bad_cod, 0 se
		/// non riesce.
		/// </summary>
		private int InsertOraBadge(int iOreBadgeCod, DateTime dtInizio, StatoTimbratura eStato, string sRis40Id, string sLog40Token, StringBuilder sbRes, bool bOreAzienda = false)
		{
			SqlCommand cmd = new SqlCommand((bOreAzienda
				? "INSERT INTO ore_badge (bad_inizio, bad_causale, bad_terminale, bad_stato, bad_fl_contemporanea, ope_cod, att_ope_badge_att_cod, doc_numero) " +
				  "SELECT @bad_inizio, @bad_causale, bad_terminale, @bad_stato, 0, ope_cod, @att_azienda, 0 FROM ore_badge WHERE bad_cod = @bad_cod"
				: "INSERT INTO ore_badge (bad_inizio, bad_causale, bad_terminale, bad_stato, bad_fl_contemporanea, ope_cod, att_ope_badge_att_cod, doc_numero, doc_anno, doc_cod) " +
				  "SELECT @bad_inizio, @bad_causale, bad_terminale, @bad_stato, bad_fl_contemporanea, ope_cod, att_ope_badge_att_cod, doc_numero, doc_anno, doc_cod FROM ore_badge WHERE bad_cod = @bad_cod")
				+ ";\r\nSELECT SCOPE_IDENTITY()", m_DBCONN);
			cmd.Parameters.AddWithValue("@bad_inizio", dtInizio);
			cmd.Parameters.AddWithValue("@bad_causale", (byte)CausaleTimbratura.InizioLavoro);
			cmd.Parameters.AddWithValue("@bad_stato", (short)eStato);
			cmd.Parameters.AddWithValue("@att_azienda", (short)CodiciMansionePredefiniti.Azienda);
			cmd.Parameters.AddWithValue("@bad_cod", iOreBadgeCod);

			int iNewBadCod;
			try
			{
				object oIdentity = cmd.ExecuteScalar();
				iNewBadCod = (oIdentity == null || oIdentity == DBNull.Value) ? 0 : Convert.ToInt32(oIdentity);
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				sbRes.AppendLine().Append(ex.Message);
				return 0;
			}
			if (iNewBadCod == 0)
				return 0;

			if (!string.IsNullOrEmpty(sLog40Token))
			{
				SqlCommand cmdI40 = new SqlCommand(
					"INSERT INTO i40_x_ore_badge (bad_cod, ris40_id, log40_token, i40xbad_fattore_scalare) VALUES (@bad_cod, @ris40_id, @log40_token, 1)", m_DBCONN);
				cmdI40.Parameters.AddWithValue("@bad_cod", iNewBadCod);
				cmdI40.Parameters.AddWithValue("@ris40_id", (object)sRis40Id ?? DBNull.Value);
				cmdI40.Parameters.AddWithValue("@log40_token", sLog40Token);
				if (!ExecuteWrite(cmdI40, sbRes))
					return 0;
			}

			return iNewBadCod;
		}

		/// <summary>
		/// Esegue il comando; vero se ha scritto almeno una riga.
		/// </summary>
		private static bool ExecuteWrite(SqlCommand cmd, StringBuilder sbRes)
		{
			try
			{
				return cmd.ExecuteNonQuery() > 0;
			}
			catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
			{
				sbRes.AppendLine().Append(ex.Message);
				return false;
			}
		}
		#endregion
	}
}
