namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Voce predefinita proponibile nella scheda lavori.
	/// </summary>
	public class VocePredefinita
	{
		public string Descrizione { get; set; }
	}

	/// <summary>
	/// Voce della scheda lavori.
	/// </summary>
	public class VoceSchedaLavori : TouchItemBase
	{
		/// <summary>
		/// Nuova voce aggiunta a partire da una voce predefinita.
		/// </summary>
		public VoceSchedaLavori(VocePredefinita VOCE_PREDEF)
		{
			Descrizione = VOCE_PREDEF.Descrizione;
			ItemDescr = VOCE_PREDEF.Descrizione;
			IsNew = true;
		}

		public string DocCod { get; set; }

		public string Descrizione { get; set; }
	}
}
