using System.Threading;
using DRAROTEC.Data;
using DRAROTEC.Data.SqlClient;
using DRAROTEC.Touch.Data;

namespace DRAROTEC.Touch.Managers
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// Opzione di Oltre per l'inserimento diretto nella scheda lavori delle ore registrate dal
	/// terminale.
	/// </summary>
	public class OpzioniInsDirettoOreLav
	{
		/// <summary>
		/// null finché l'opzione non è stata letta.
		/// </summary>
		public bool? IsStatoInsDirettoOreOpeDaTouchFlowEnabled { get; set; }
	}

	/// <summary>
	/// Regole di lavoro condivise: opzioni di Oltre e blocco delle pratiche, sulla connessione di
	/// DAL.Oltre.
	/// </summary>
	public class BLL
	{
		#region Singleton
		private static readonly BLL m_INSTANCE = new BLL();

		public static BLL Instance
		{
			get { return m_INSTANCE; }
		}

		private BLL()
		{
			OpzInsDirettoOreLavDaTouch = new OpzioniInsDirettoOreLav();
		}
		#endregion

		#region Proprietà
		public OpzioniInsDirettoOreLav OpzInsDirettoOreLavDaTouch { get; set; }
		#endregion

		#region Blocco della pratica
		/// <summary>
		/// Tenta di bloccare la riga della pratica della commessa fino a iNumTentativi volte, con
		/// iMsAttesa millisecondi di pausa fra un tentativo e l'altro; l'esito va in
		/// COMMESSA.IsLockedPratica.
		/// </summary>
		public bool TryLockPratica(Commessa COMMESSA, int iNumTentativi, int iMsAttesa)
		{
			COMMESSA.IsLockedPratica = false;
			for (int i = 0; i < iNumTentativi; i++)
			{
				if (i > 0)
					Thread.Sleep(iMsAttesa);

				bool? bLocked = SqlClientUtility.LockPratica(DAL.Oltre.SqlConn, GetLockQuery(COMMESSA), GetCursorName(COMMESSA));
				// null è un errore diverso dal blocco altrui: non serve riprovare.
				if (bLocked != false)
				{
					COMMESSA.IsLockedPratica = bLocked;
					break;
				}
			}
			return COMMESSA.IsLockedPratica == true;
		}

		/// <summary>
		/// Rilascia il blocco della pratica.
		/// </summary>
		public bool Unlock(Commessa COMMESSA)
		{
			bool bRes = SqlClientUtility.UnlockPratica(DAL.Oltre.SqlConn, GetCursorName(COMMESSA));
			if (bRes)
				COMMESSA.IsLockedPratica = false;
			return bRes;
		}
		#endregion

		#region Metodi privati
		private static string GetLockQuery(Commessa COMMESSA)
		{
			return "SELECT pra_cod FROM pratiche WHERE pra_cod = " + COMMESSA.PraCod.ToSqlString(true);
		}

		/// <summary>
		/// Il nome del cursore contiene il prefisso della pratica, da cui LockInfo riconosce
		/// l'entità bloccata.
		/// </summary>
		private static string GetCursorName(Commessa COMMESSA)
		{
			return Resources.APPSTR_PRATICA_CURSOR_PREFIX + COMMESSA.PraCod.Replace("-", "_");
		}
		#endregion
	}
}
