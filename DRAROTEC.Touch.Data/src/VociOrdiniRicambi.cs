using System.Collections.ObjectModel;

namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Collezione di VoceOrdineRicambi
	/// </summary>
	public class VociOrdiniRicambi : ObservableCollection<VoceOrdineRicambi>
	{
		#region Construtor
		/// <summary>
		/// Costructor
		/// </summary>
		public VociOrdiniRicambi()
		{
		}

		/// <summary>
		/// Haves the voci new or modified.
		/// </summary>
		/// <returns>self explained</returns>
		public bool HasVociNewOrModified()
		{
			bool bRet = false;

			for (int i = 0; i < this.Count; i++)
			{
				if ((this[i].IsNew) || (this[i].IsModified))
				{
					bRet = true;
					break;
				}
			}

			return bRet;
		}
		#endregion Construtor
	}
}
