using System.Data.Common;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// Unità di misura dei sensori Industria 4.0 (unita_misura, database UsSys).
	/// </summary>
	public class UnitaDiMisura : TouchItemBase
	{
		#region Costruttori
		/// <summary>
		/// Nuova unità (codice 0), non ancora memorizzata.
		/// </summary>
		public UnitaDiMisura(bool bLoadImage)
		{
			Descrizione = string.Empty;
			Simbolo = string.Empty;
			IsNew = true;

			if (bLoadImage)
				LoadImage();
		}
		#endregion

		#region Proprietà
		/// <summary>
		/// unita_misura.um_cod; 0 per un'unità non ancora memorizzata.
		/// </summary>
		public short UmCod { get; set; }

		public string Descrizione { get; set; }

		public string Simbolo { get; set; }
		#endregion

		#region Metodi
		public void GetData(DbDataReader DATAREADER)
		{
			UmCod = DATAREADER.GetColumnValue<short>("um_cod");
			Descrizione = DATAREADER.GetColumnValue<string>("um_descr", string.Empty);
			Simbolo = DATAREADER.GetColumnValue<string>("um_simbolo", string.Empty);
			ItemDescr = Descrizione;
			IsNew = IsModified = false;
		}

		/// <summary>
		/// INSERT per il codice 0, altrimenti UPDATE.
		/// </summary>
		public string GetWriteRowSqlCmd()
		{
			if (UmCod == 0)
				return string.Format("INSERT INTO unita_misura (um_descr, um_simbolo) VALUES ({0}, {1})",
					Descrizione.ToSqlString(true), Simbolo.ToSqlString(true));

			return string.Format("UPDATE unita_misura SET um_descr = {0}, um_simbolo = {1} WHERE um_cod = {2}",
				Descrizione.ToSqlString(true), Simbolo.ToSqlString(true), UmCod);
		}

		public string GetDeleteSQLCmd()
		{
			return string.Format("DELETE unita_misura WHERE um_cod = {0}", UmCod);
		}

		private void LoadImage()
		{
			ItemImageSource = ImageManager.CreateBitmapSource(Resources.APPSTR_URIPACK_INDUSTRIA_40);
		}
		#endregion
	}
}
