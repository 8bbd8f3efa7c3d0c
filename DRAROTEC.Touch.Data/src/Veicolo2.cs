using System;
using System.Data.Common;
using System.Data.SqlClient;
using DRAROTEC.Windows;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data
{
	#region TABELLA veicoli
	//-----------------------------------------------------------------------------
	public class Veicolo2 : TouchItemBase
	{
		#region Private vars
		// 
		private string vei_cod;
		private SmaltoTypes vei_num_sma;
		private string vei_descr;
		private string vei_vernice;
		private string vei_targa;
		private string vei_telaio;
		private DateTime vei_data_imma;
		//
		private string cli_cod;
		private Cliente2 m_CLIENTE;
		//
		private string m_sExtendedDescr;

		private string vei_codice_colore;


		#endregion PRIVATE VARS

		#region Constructor

		public Veicolo2()
		{
			Init();
		}

		public Veicolo2(bool bLoadImage)
		{
			Init();
			if (bLoadImage)
				ItemImageSource = ImageManager.CreateBitmapSource(DRAROTEC.Touch.Resources.Properties.Resources.APPSTR_URIPACK_LAVORAZIONI);
		}
		#endregion COSTRUCTOR

		#region ACCESSOR
		/// <summary>
		/// Gets or sets the veh cod.
		/// </summary>
		/// <value>The veh cod.</value>
		public string VeiCod
		{
			get
			{
				return vei_cod;
			}
			set
			{
				if (vei_cod != value)
				{
					vei_cod = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the cli cod.
		/// </summary>
		/// <value>The cli cod.</value>
		public string CliCod
		{
			get
			{
				return cli_cod;
			}
			set
			{
				if (cli_cod != value)
				{
					cli_cod = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets the TipoSmalto.
		/// </summary>
		/// <value>The vei_num_sma.</value>
		public SmaltoTypes TipoSmalto
		{
			get
			{
				return vei_num_sma;
			}
			set
			{
				if (vei_num_sma != value)
				{
					IsModified = true;
					vei_num_sma = value;

					OnPropertyChanged("TipoSmalto");
					OnPropertyChanged("DescrTipoSmalto");
				}
			}

		}
		/// <summary>
		/// Gets the descr tipo smalto.
		/// </summary>
		/// <value>The descr tipo smalto.</value>
		public string DescrTipoSmalto
		{
			get
			{
				return TipoSmalto.ToString();
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance has descrizione.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has descrizione; otherwise, <c>false</c>.
		/// </value>
		public bool HasDescrizione
		{
			get
			{
				return Descrizione.Length > 0;
			}
		}

		/// <summary>
		/// Gets or sets the Descrizione.
		/// </summary>
		/// <value>The vei_descr.</value>
		public string Descrizione
		{
			get
			{
				return vei_descr;
			}
			set
			{
				if (vei_descr != value)
				{
					IsModified = true;
					vei_descr = value;

					SetItemDescr();
					SetExtendedDescr();

					OnPropertyChanged("Descrizione");
					OnPropertyChanged("DescrizioneVerbose");
					OnPropertyChanged("ExtendedDescr");
				}
			}
		}

		/// <summary>
		/// Gets the descrizione verbose.
		/// </summary>
		/// <value>The descrizione verbose.</value>
		public string DescrizioneVerbose
		{
			get
			{
				return Resources.Properties.Resources.APPLBL_VEICOLO + Descrizione;
			}
		}
		/// <summary>
		/// Gets or sets the Targa.
		/// </summary>
		/// <value>The vei_targa.</value>
		public string Targa
		{
			get
			{
				return vei_targa;
			}
			set
			{
				if (vei_targa != value)
				{
					IsModified = true;
					vei_targa = value;
					SetItemDescr();
					SetExtendedDescr();

					OnPropertyChanged("Targa");
					OnPropertyChanged("TargaVerbose");
					OnPropertyChanged("ExtendedDescr");
				}
			}
		}

		/// <summary>
		/// Gets the Targa verbose.
		/// </summary>
		/// <value>The Targa verbose.</value>
		public string TargaVerbose
		{
			get
			{
				return String.Format("{0}{1}",Resources.Properties.Resources.APPLBL_TARGA, Targa);
			}
		}
		/// <summary>
		/// Gets or sets the extended descr.
		/// </summary>
		/// <value>The extended descr.</value>
		public string ExtendedDescr
		{
			get
			{
				return m_sExtendedDescr;
			}
			set
			{
				if (m_sExtendedDescr != value)
				{
					m_sExtendedDescr = value;
					OnPropertyChanged("ExtendedDescr");
				}
			}
		}
		/// <summary>
		/// Gets or sets the Telaio.
		/// </summary>
		/// <value>The vei_telaio.</value>
		public string Telaio
		{
			get
			{
				return vei_telaio;
			}
			set
			{
				if (vei_telaio != value)
				{
					IsModified = true;
					vei_telaio = value;
					OnPropertyChanged("Telaio");
					OnPropertyChanged("TelaioVerbose");
				}
			}
		}

		/// <summary>
		/// Gets the telaio verbose.
		/// </summary>
		/// <value>The telaio verbose.</value>
		public string TelaioVerbose
		{
			get
			{
				return "Telaio: " + Telaio;
			}
		}
		/// <summary>
		/// Gets or sets the Colore.
		/// </summary>
		/// <value>The vei_vernice.</value>
		public string Colore
		{
			get
			{
				return vei_vernice;
			}
			set
			{
				if (vei_vernice != value)
				{
					IsModified = true;
					vei_vernice = value;
					OnPropertyChanged("Colore");
					OnPropertyChanged("ColoreVerbose");

				}
			}
		}

		/// <summary>
		/// Gets the colore verbose.
		/// </summary>
		/// <value>The colore verbose.</value>
		public string ColoreVerbose
		{
			get
			{
				return "Colore: " + Colore;
			}
		}

		/// <summary>
		/// Codice del colore
		/// </summary>
		public string CodiceColore
		{
			get { return vei_codice_colore; }
			set
			{
				if (vei_codice_colore != value)
				{
					IsModified = true;
					vei_codice_colore = value;
					OnPropertyChanged("CodiceColore");
					OnPropertyChanged("CodiceColoreVerbose");
				}
			}
		}
		/// <summary>
		/// Codice del colore verbose
		/// </summary>
		public string CodiceColoreVerbose
		{
			get
			{
				return "Cod.Colore: " + CodiceColore;
			}
		}

		/// <summary>
		/// Gets or sets the 1ma Immatr..
		/// </summary>
		/// <value>The data1ma immatr..</value>
		public DateTime Data1maImmatr
		{
			get
			{
				return vei_data_imma;
			}
			set
			{
				if (vei_data_imma != value)
				{
					vei_data_imma = value;
					OnPropertyChanged("Data1maImmatr");
					OnPropertyChanged("Data1maImmatrVerbose");
				}
			}
		}
		/// <summary>
		/// Gets the 1ma Immatr.. verbose.
		/// </summary>
		/// <value>The data1ma immatr.. verbose.</value>
		public string Data1maImmatrVerbose
		{
			get
			{
				string strRet = "1ma Immatr.: ";

				if (Data1maImmatr > DateTime.MinValue)
					strRet += Data1maImmatr.ToString("dd/MM/yyyy");

				return strRet;
			}
		}
		/// <summary>
		/// Gets or sets the CLIENTE2.
		/// </summary>
		/// <value>The CLIENTE2.</value>
		public Cliente2 Cliente
		{
			get
			{
				return m_CLIENTE;
			}
			set
			{
				m_CLIENTE = value;
			}
		}
		#endregion ACCESSOR

		#region Private QUERY METHODS
		/// <summary>
		/// Inits this object.
		/// </summary>
		private void Init()
		{
			vei_cod = string.Empty;
			vei_num_sma = SmaltoTypes.Nessuno;
			vei_descr = string.Empty;
			vei_vernice = string.Empty;
			vei_codice_colore = string.Empty;
			vei_targa = string.Empty;
			vei_telaio = string.Empty;
			vei_data_imma = DateTime.MinValue;

			cli_cod = string.Empty;
			m_CLIENTE = new Cliente2(false);
		}

		private void SetExtendedDescr()
		{
			if ((Targa == null) || (Descrizione == null))
				return;

			string sRet = Targa;
			if (Descrizione.Length > 0)
			{
				if (sRet.Length > 0)
					sRet += " - ";
				sRet += Descrizione;
			}

			ExtendedDescr = sRet;
		}
		private void SetItemDescr()
		{
			if ((Targa == null) || (Descrizione == null))
				return;

			string sRet = Targa;
			if (Descrizione.Length > 0)
			{
				sRet += "-";
				sRet += Descrizione;
			}

			// trunk to the max 40 characters
			if (sRet.Length > 40)
				{sRet = sRet.Remove(40);}

			ItemDescr = sRet;
		}
		#endregion QUERY METHODS

		#region Public QUERY METHODS

		/// <summary>
		/// Gets the targa HTML text.
		/// </summary>
		/// <returns>targa label and value stylished in HTML format</returns>
		public string GetTargaHtmlText(string sInfoLabelColor, string sInfoTextColor)
		{
			if (Targa.Length > 0)
				return 
					String.Format("{0}{1}"
					, Resources.Properties.Resources.APPLBL_TARGA.ToHTMLColoredLabel(sInfoLabelColor)
					, Targa.ToHTMLColoredLabel(sInfoTextColor));

			return string.Empty;
		}

		/// <summary>
		/// Reads the values from the data reader.
		/// </summary>
		/// <param name="DATAREADER"></param>
		public void GetData(DbDataReader DATAREADER)
		{
			//
			VeiCod = DATAREADER.GetColumnValue<string>("vei_cod");
			CliCod = DATAREADER.GetColumnValue<string>("cli_cod");
			//
			Descrizione = DATAREADER.GetColumnValue<string>("vei_descr");
			Targa = DATAREADER.GetColumnValue<string>("vei_targa");
			Telaio = DATAREADER.GetColumnValue<string>("vei_telaio");
			Colore = DATAREADER.GetColumnValue<string>("vei_vernice");
			CodiceColore = DATAREADER.GetColumnValue<string>("vei_codice_colore");
			TipoSmalto = (SmaltoTypes)DATAREADER.GetColumnValue<Int16>("vei_num_sma");
			//
			Data1maImmatr	= DATAREADER.GetColumnValue<DateTime>("vei_data_imma");

			IsModified = false;
		}
		/// <summary>
		/// Gets the update row CMD.
		/// </summary>
		/// <returns>Update SQL command</returns>
		public string GetUpdateRowCmd()
		{
			return
				String.Format(
					@"
			UPDATE veicoli SET 
				  vei_num_sma = {0}
				, vei_targa = {1}
				, vei_descr = {2}
				, vei_telaio = {3}
				, vei_vernice = {4}
				, vei_codice_colore = {5}
				, vei_ultima_modifica = GETDATE()
				WHERE vei_cod = {6};
			"
				, (int)TipoSmalto
				, Targa.ToSqlString()
				, Descrizione.ToSqlString()
				, Telaio.ToSqlString()
				, Colore.ToSqlString()
				, CodiceColore.ToSqlString()
				, VeiCod.ToSqlString());
		}
		#endregion QUERY METHODS
	}
	#endregion TABELLA veicoli
}
