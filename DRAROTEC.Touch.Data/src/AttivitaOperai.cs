using System.Linq;

namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Attività di base (elemento di CAttivitaBaseList).
	/// </summary>
	public class CAttivitaBase
	{
	}

	/// <summary>
	/// Mansione di un operaio (attivita_operai).
	/// </summary>
	public class AttivitaOperai : TouchItemBase
	{
		#region Proprietà
		public int AttOpeKey { get; set; }

		public short AttBaseCod { get; set; }

		private bool m_bHaCorrispondenze;
		public bool HaCorrispondenze
		{
			get { return m_bHaCorrispondenze; }
			set
			{
				if (m_bHaCorrispondenze != value)
				{
					m_bHaCorrispondenze = value;
					OnPropertyChanged("HaCorrispondenze");
				}
			}
		}
		#endregion

		#region Metodi
		/// <summary>
		/// Imposta false in HaCorrispondenze se l'operaio non ha corrispondenze per questa mansione.
		/// </summary>
		public void SetHaCorrispondenzeStatus(Operaio2 OPERAIO)
		{
			if (!OPERAIO.MansioniPerOperaioPerTerminale.Concat(OPERAIO.MansioniPerOperaioPerReparto).Any(IsQuestaMansione))
				HaCorrispondenze = false;
		}

		/// <summary>
		/// Imposta false in HaCorrispondenze se l'operaio non ha corrispondenze per questa mansione
		/// sul terminale.
		/// </summary>
		public void SetHaCorrispondenzeStatus(Operaio2 OPERAIO, Terminale TERMINALE)
		{
			string sTermCod = TERMINALE.TermCod.ToString();
			if (!OPERAIO.MansioniPerOperaioPerTerminale.Any(corr => corr.CorrId0 == sTermCod && IsQuestaMansione(corr)))
				HaCorrispondenze = false;
		}

		/// <summary>
		/// Imposta false in HaCorrispondenze se l'operaio non ha corrispondenze per questa mansione
		/// nel reparto.
		/// </summary>
		public void SetHaCorrispondenzeStatus(Operaio2 OPERAIO, Reparto REPARTO)
		{
			string sRepCod = REPARTO.RepCod.ToString();
			if (!OPERAIO.MansioniPerOperaioPerReparto.Any(corr => corr.CorrId0 == sRepCod && IsQuestaMansione(corr)))
				HaCorrispondenze = false;
		}

		private bool IsQuestaMansione(CCorrispondenzaId CORR)
		{
			return CORR.CorrId2 == AttOpeKey.ToString();
		}
		#endregion
	}
}
