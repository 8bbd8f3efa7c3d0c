using System.ComponentModel;

namespace DRAROTEC.Data
{
	/// <summary>
	/// Elemento base dei dati: notifica le modifiche alle proprietà e porta gli stati
	/// (nuovo, modificato, cancellato, salvato) con descrizione e Tag liberi.
	/// </summary>
	public class ItemBase : INotifyPropertyChanged
	{
		#region Eventi
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Una stringa vuota notifica tutte le proprietà.
		/// </summary>
		protected void OnPropertyChanged(string strPropName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(strPropName));
		}
		#endregion

		#region Proprietà
		public string ItemDescr { get; set; }

		public object Tag { get; set; }

		public bool IsNew { get; set; }

		public bool IsModified { get; set; }

		public bool IsDeleted { get; set; }

		public bool IsSaved { get; set; }

		public bool IsEditingSaved { get; set; }

		public bool IsItemDeletable { get; set; }

		public bool IsItemUpdatable { get; set; }

		public bool IsItemSelezionato { get; set; }

		/// <summary>
		/// Vero quando l'elemento va scritto in database: nuovo, cancellato o modificato.
		/// </summary>
		public bool HasToSave
		{
			get { return IsNew || IsDeleted || IsModified; }
		}
		#endregion
	}
}
