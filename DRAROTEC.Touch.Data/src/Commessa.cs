using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Text;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	using DRAROTEC.Touch.Resources.Properties;

	#region class Commessa
	/// <summary>
	/// Una lavorazione come appare sul terminale: la pratica del veicolo con la sua scheda lavori
	/// (consuntivo), oppure le ore per l'azienda.
	/// </summary>
	public class Commessa : TouchItemBase
	{
		#region Costruttori
		/// <summary>
		/// Con bLoadImage viene caricata l'immagine della lavorazione.
		/// </summary>
		public Commessa(bool bLoadImage)
		{
			PraCod = string.Empty;
			Ris40Id = string.Empty;
			Log40Token = string.Empty;
			SchedaLavori = new SchedaLavori();
			VociOrdiniRicambi = new VociOrdiniRicambi();

			if (bLoadImage)
				LoadImage();
		}
		#endregion

		#region Proprietà
		/// <summary>
		/// pratiche.pra_cod come testo (GUID); vuoto per le ore azienda.
		/// </summary>
		public string PraCod { get; set; }

		public SchedaLavori SchedaLavori { get; set; }

		public VociOrdiniRicambi VociOrdiniRicambi { get; set; }

		public DataTable PraticaHistoryQueryResult { get; set; }

		public bool HaCorrispondenze { get; set; }

		public string CuboMagnetico { get; set; }

		/// <summary>
		/// Posizione del reparto corrente nella sequenza della tipologia di lavorazione.
		/// </summary>
		public byte? RepOrderNumber { get; set; }

		/// <summary>
		/// Reparto corrente: null o 0 vale "nessun reparto".
		/// </summary>
		public int? RepCodCurrent { get; set; }

		public int? RepCodNext { get; set; }

		public bool IsVeicolo { get; set; }

		public bool IsOreAziendaInLavorazione { get; set; }

		public bool IsOreAziendaDaLavorare { get; set; }

		public bool IsContemporanea { get; set; }

		public bool? IsLockedPratica { get; set; }

		public DateTime? TimbraturaInizioLav { get; set; }

		public int AttOpeKey { get; set; }

		public short OreBadgeAttBaseCod { get; set; }

		/// <summary>
		/// ore_badge.bad_cod della timbratura in corso.
		/// </summary>
		public int OreBadgeCod { get; set; }

		public string Ris40Id { get; set; }

		public string Log40Token { get; set; }

		public int OreDurataLavoro { get; set; }

		public int MinDurataLavoro { get; set; }
		#endregion

		#region Dati di testata dallo storico
		public DateTime? DataEntrata { get; set; }

		public DateTime? DataPrevistaConsegna { get; set; }

		public string StatoPratica { get; set; }

		public string StatoLavorazione { get; set; }

		public string Targa { get; set; }

		public string NomeCliente { get; set; }
		#endregion

		#region Metodi
		/// <summary>
		/// Scrive nella pratica la posizione del reparto corrente; il reparto deriva dalla
		/// sequenza della tipologia di lavorazione (reparti_x_tipolav).
		/// </summary>
		public string GetUpdateRepartoSqlCmd()
		{
			StringBuilder sbQuery = new StringBuilder();
			sbQuery.Append("UPDATE pratiche SET rep_order_number = ")
				   .Append(RepOrderNumber.HasValue ? RepOrderNumber.Value.ToString() : "NULL")
				   .Append(" WHERE pra_cod = ").Append(PraCod.ToSqlString(true));
			return sbQuery.ToString();
		}

		/// <summary>
		/// Legge la riga di testata restituita da p_load_header_history_data.
		/// </summary>
		public bool GetDataHeaderHistory(DbDataReader DATAREADER, StringBuilder sbResMsg)
		{
			try
			{
				DataEntrata = DATAREADER.GetColumnValue<DateTime?>("pra_data_entr", null);
				DataPrevistaConsegna = DATAREADER.GetColumnValue<DateTime?>("pra_data_prevista_cons", null);
				StatoPratica = DATAREADER.GetColumnValue<string>("pra_stato");
				StatoLavorazione = DATAREADER.GetColumnValue<string>("pra_stato_lavorazione");
				Targa = DATAREADER.GetColumnValue<string>("vei_targa");
				NomeCliente = DATAREADER.GetColumnValue<string>("cli_nome");
				return true;
			}
			catch (InvalidCastException ex)
			{
				sbResMsg.Append(Resources.USRMSGTXT_LOAD_PRATICA_HISTORY_FAILED).AppendLine().Append(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Due commesse sono la stessa lavorazione quando hanno lo stesso documento.
		/// </summary>
		public override bool Equals(object obj)
		{
			Commessa other = obj as Commessa;
			return other != null && (ReferenceEquals(this, other) || string.Equals(SchedaLavori.DocCod, other.SchedaLavori.DocCod, StringComparison.OrdinalIgnoreCase));
		}

		public override int GetHashCode()
		{
			return (SchedaLavori.DocCod ?? string.Empty).ToUpperInvariant().GetHashCode();
		}

		private void LoadImage()
		{
			ItemImageSource = ImageManager.CreateBitmapSource(Resources.APPSTR_URIPACK_LAVORAZIONI);
		}
		#endregion
	}
	#endregion

	#region class Commesse
	/// <summary>
	/// Lista osservabile di commesse che ricorda l'ordinamento SQL con cui è stata caricata.
	/// </summary>
	public class Commesse : ObservableCollection<Commessa>
	{
		private readonly string m_sSqlDefaultOrd;

		public Commesse(string sSqlDefaultOrd, List<Commessa> FromList)
			: base(FromList)
		{
			m_sSqlDefaultOrd = sSqlDefaultOrd;
		}

		public string GetSqlDefaultOrd()
		{
			return m_sSqlDefaultOrd;
		}
	}
	#endregion
}
