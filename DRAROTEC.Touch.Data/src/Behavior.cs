using System.Data.Common;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Identificativi dei comportamenti (behaviors.beh_id).
	/// </summary>
	public enum BehaviorIDs : short
	{
		Turni24Ore = 1,
		StartJobStandBy = 2
	}

	/// <summary>
	/// Categorie dei comportamenti (behaviors.beh_tipo).
	/// </summary>
	public enum BehaviorTypes : byte
	{
		UIControlsState = 1,
		AvvisiAutomatismi = 2
	}

	/// <summary>
	/// Un comportamento configurato per un terminale (una riga di behaviors).
	/// </summary>
	public class Behavior
	{
		#region Proprietà
		public BehaviorIDs ID { get; set; }

		public bool Abilitato { get; set; }

		public string TestoDelMessaggio { get; set; }

		public string UIControlValue { get; set; }

		public int TimerToExec { get; set; }
		#endregion

		#region Metodi
		/// <summary>
		/// Legge la riga corrente di behaviors.
		/// </summary>
		public void GetData(DbDataReader DATAREADER)
		{
			ID = (BehaviorIDs)DATAREADER.GetColumnValue<short>("beh_id");
			Abilitato = DATAREADER.GetColumnValue<bool>("beh_abilitato");
			TestoDelMessaggio = DATAREADER.GetColumnValue<string>("beh_testo", string.Empty);
			UIControlValue = DATAREADER.GetColumnValue<string>("beh_ui_control_value", string.Empty);
			TimerToExec = DATAREADER.GetColumnValue<int>("beh_timer");
		}
		#endregion
	}
}
