using System.Data.Common;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Terminale touch (terminali).
	/// </summary>
	public class Terminale : TouchItemBase
	{
		#region Proprietà
		/// <summary>
		/// terminali.t_cod, il codice usato da behaviors e dalle corrispondenze.
		/// </summary>
		public byte TermCod { get; set; }

		/// <summary>
		/// Vero quando il terminale usa le associazioni operai/mansioni o operai/lavorazioni.
		/// </summary>
		public bool HaCorrispondenze { get; set; }

		public bool IsModalitaOperativaEsterna { get; set; }
		#endregion

		#region Metodi
		public override bool GetData(DbDataReader DATAREADER, System.Text.StringBuilder sbRes)
		{
			TermCod = DATAREADER.GetColumnValue<byte>("t_cod");
			ItemDescr = DATAREADER.GetColumnValue<string>("t_descr");
			HaCorrispondenze = DATAREADER.GetColumnValue<bool>("t_abilita_associazioni_term_ope_man") || DATAREADER.GetColumnValue<bool>("t_abilita_associazioni_term_ope_lav");
			IsModalitaOperativaEsterna = DATAREADER.GetColumnValue<bool>("t_modalita_esterna");
			return true;
		}
		#endregion
	}
}
