/*
 * Models one work-sheet document: its code, number and year, percentage discounts, note, hourly
 * labour prices for each paint finish, and the collection of its lines. GetData fills all of it
 * from a reader row and then clears IsModified. GetPrezzoVoceMateriali maps a material kind and a
 * paint finish onto one of the stored hourly prices. Only the Note setter marks the sheet modified
 * and raises PropertyChanged; the other setters store their value silently.
 */
using System;
using System.Data.Common;
using DRAROTEC.Data;
using System.ComponentModel;

namespace DRAROTEC.Touch.Data
{
	#region TABELLA doc
	//-----------------------------------------------------------------------------
	public class SchedaLavori : INotifyPropertyChanged
	{
		#region Private vars
		/// <summary>
		/// Dirty flag for the sheet; it is set by the Note setter and cleared at the end of
		/// GetData.
		/// </summary>
		private bool m_bModified;
		/// <summary>
		/// Created empty in the constructor, so VociSchedaLavori returns an empty collection rather
		/// than null until a caller replaces it through the setter.
		/// </summary>
		private VociSchedaLavori m_lstVociSchedaLav;
		//
		private string doc_cod;
		private string doc_note;
		private double doc_sco_perc_man;
		private double doc_sco_perc_mat;
		private double doc_sco_perc_ric;
		// Sconto Percentuale VociComplementari
		private double doc_sco_perc_voci_complementari;
		//
		private CalcoloTypes doc_tipo_calcolo;
		private byte doc_stato_tempi_sr;
		private StatoAccessoriTypes doc_stato_accessori;
		private decimal doc_prezzo_sma_ms;
		private decimal doc_prezzo_sma_ds;
		private decimal doc_prezzo_sma_me;
		private decimal doc_prezzo_sma_mi;
		private decimal doc_prezzo_sma_pe;
		private decimal doc_prezzo_fondo;
		private decimal doc_prezzo_trasparente;
		//
		#endregion PRIVATE VARS


		#region COSTRUCTOR
		public SchedaLavori()
		{
			doc_cod = string.Empty;
			DocNumero = 0;
			DocAnno = 0;
			// Note starts as null, unlike DocCod, which starts empty, so callers reading Note
			// before GetData must handle null.
			doc_note = null;

			doc_sco_perc_man = 0.0;
			doc_sco_perc_mat = 0.0;
			doc_sco_perc_ric = 0.0;

			doc_sco_perc_voci_complementari = 0.0;

			doc_prezzo_sma_ms = 0;
			doc_prezzo_sma_ds = 0;
			doc_prezzo_sma_me = 0;
			doc_prezzo_sma_mi = 0;
			doc_prezzo_sma_pe = 0;
			doc_prezzo_fondo = 0;
			doc_prezzo_trasparente = 0;

			m_bModified = false;

			m_lstVociSchedaLav = new VociSchedaLavori();
		}
		#endregion CONSTRUCTORS

		#region ACCESSOR
		public bool IsModified
		{
			get
			{
				return m_bModified;
			}
			set
			{
				// Assigning the same value does nothing, and no change notification is raised for
				// this flag in either case.
				if (m_bModified != value)
				{
					m_bModified = value;
				}
			}
		}

		/// <summary>
		/// Codice documento
		/// </summary>
		public string DocCod
		{
			get
			{
				return doc_cod;
			}
			set
			{
				if (doc_cod != value)
				{
					doc_cod = value;
				}
			}
		}

		/// <summary>
		/// Protocollo preventivo:Numero
		/// </summary>
		public int DocNumero { get; set; }

		/// <summary>
		/// Protocollo preventivo:Numero
		/// </summary>
		public string DocNumeroVerbose
		{
			get
			{
				string s = string.Empty;

				// A number of 0 or less, including the constructor's 0, gives an empty string; 12,
				// for instance, gives "Cons.Nº: 12".
				if (DocNumero > 0)
				{
					s = "Cons.Nº: ";
					s += DocNumero.ToString();
				}

				return s;
			}
		}

		/// <summary>
		/// Protocollo preventivo:Anno
		/// </summary>
		public Int16 DocAnno { get; set; }

		public double ScontoPercentualeManodopera
		{
			get
			{
				return doc_sco_perc_man;
			}
			set
			{
				doc_sco_perc_man = value;
			}
		}
		public double ScontoPercentualeMateriali
		{
			get
			{
				return doc_sco_perc_mat;
			}
			set
			{
				doc_sco_perc_mat = value;
			}
		}
		public double ScontoPercentualeRicambi
		{
			get
			{
				return doc_sco_perc_ric;
			}
			set
			{
				doc_sco_perc_ric = value;
			}
		}
		// Sconto Percentuale VociComplementari
		public double ScontoPercentualeVociComplementari
		{
			get { return doc_sco_perc_voci_complementari; }
			set
			{
				doc_sco_perc_voci_complementari = value;
			}
		}

		//Prezzo Orario Manodopera Smalto Monostrato
		public decimal PrezzoSmaMs
		{
			get { return doc_prezzo_sma_ms; }
			set 
			{
				doc_prezzo_sma_ms = value;
			}
		}

		//Prezzo Orario Manodopera Smalto Doppio Strato
		public decimal PrezzoSmaDs
		{
			get { return doc_prezzo_sma_ds; }
			set 
			{
				doc_prezzo_sma_ds = value;
			}
		}

		//Prezzo Orario Manodopera Metallizzato
		public decimal PrezzoSmaMe
		{
			get { return doc_prezzo_sma_me; }
			set 
			{
				doc_prezzo_sma_me = value;
			}
		}
		//Prezzo Orario Manodopera Micalizzato
		public decimal PrezzoSmaMi
		{
			get { return doc_prezzo_sma_mi; }
			set 
			{
				doc_prezzo_sma_mi = value;
			}
		}

		//Prezzo Orario Manodopera Perlato
		public decimal PrezzoSmaPe
		{
			get { return doc_prezzo_sma_pe; }
			set 
			{
				doc_prezzo_sma_pe = value;
			}
		}

		//Prezzo Orario Manodopera Fondo
		public decimal PrezzoFondo
		{
			get { return doc_prezzo_fondo; }
			set 
			{
				doc_prezzo_fondo = value;
			}
		}


		//Prezzo Orario Manodopera Trasparente
		public decimal PrezzoTrasparente
		{
			get { return doc_prezzo_trasparente; }
			set 
			{
				doc_prezzo_trasparente = value;
			}
		}

		/// <summary>
		/// Gets whether the tipo calcolo is DRAROTEC.
		/// </summary>
		/// <value>The tipo calcolo.</value>
		public bool IsCalcoloDRAROTEC
		{
			// doc_tipo_calcolo is set only by GetData, so before loading it holds the enum's zero
			// value.
			get { return (doc_tipo_calcolo == CalcoloTypes.DRAROTEC); }
		}

		/// <summary>
		/// Gets whether the parti accessorie are visible.
		/// </summary>
		/// <value>The stato accessori.</value>
		public bool IsPartiAccVisibili
		{
			get { return (doc_stato_accessori == StatoAccessoriTypes.Visibili); }
		}

		/// <summary>
		/// Note
		/// </summary>
		public string Note
		{
			get
			{
				return doc_note;
			}
			set
			{
				// Notification and the dirty flag happen only on a real change, so assigning the
				// same text again leaves IsModified untouched.
				if (doc_note != value)
				{
					IsModified = true;
					doc_note = value;
					OnPropertyChanged("Note");
				}
			}
		}

		/// <summary>
		/// Gets or sets the vocischeda lavori.
		/// </summary>
		/// <value>The vocischeda lavori.</value>
		public VociSchedaLavori VociSchedaLavori
		{
			get { return m_lstVociSchedaLav; }
			set { m_lstVociSchedaLav = value; }
		}
		#endregion ACCESSOR

		#region QUERY METHODS
		#region READ VALUES FROM DATA
		/// <summary>
		/// Reads the values from the data reader.
		/// </summary>
		/// <param name="DATAREADER"></param>
		public void GetData(DbDataReader DATAREADER)
		{
			//
			DocCod = DATAREADER.GetColumnValue<string>("doc_cod");
			//
			DocNumero = DATAREADER.GetColumnValue<int>("doc_numero");
			DocAnno = DATAREADER.GetColumnValue<Int16>("doc_anno");
			
			ScontoPercentualeManodopera = DATAREADER.GetColumnValue<double>("doc_sco_perc_man");
			ScontoPercentualeMateriali = DATAREADER.GetColumnValue<double>("doc_sco_perc_mat");
			ScontoPercentualeRicambi = DATAREADER.GetColumnValue<double>("doc_sco_perc_ric");
			ScontoPercentualeVociComplementari = DATAREADER.GetColumnValue<double>("doc_sco_perc_voci_complementari");

			// Goes through the Note setter, so loading a note that differs from the current one
			// raises PropertyChanged for Note and sets IsModified; the reset at the end of the
			// method undoes the flag.
			Note = DATAREADER.GetColumnValue<string>("doc_note");

			//
			PrezzoSmaMs = DATAREADER.GetColumnValue<decimal>("doc_prezzo_sma_ms");
			PrezzoSmaDs = DATAREADER.GetColumnValue<decimal>("doc_prezzo_sma_ds");
			PrezzoSmaMe = DATAREADER.GetColumnValue<decimal>("doc_prezzo_sma_me");
			PrezzoSmaMi = DATAREADER.GetColumnValue<decimal>("doc_prezzo_sma_mi");
			PrezzoSmaPe = DATAREADER.GetColumnValue<decimal>("doc_prezzo_sma_pe");
			PrezzoFondo = DATAREADER.GetColumnValue<decimal>("doc_prezzo_fondo");
			PrezzoTrasparente = DATAREADER.GetColumnValue<decimal>("doc_prezzo_trasparente");
			//
			doc_tipo_calcolo = (CalcoloTypes)DATAREADER.GetColumnValue<byte>("doc_tipo_calcolo");
			doc_stato_accessori = (StatoAccessoriTypes)DATAREADER.GetColumnValue<byte>("doc_stato_accessori");
			
			
			// Must stay last, because the Note setter above may have set IsModified while loading.
			IsModified = false;
		}
		#endregion READ VALUES FROM DATA

		#region CALCOLI

		/// <summary>
		/// Gets the hourly prezzo for the given materiale and smalto.
		/// </summary>
		/// <returns>The prezzo of the voce materiali.</returns>
		public decimal GetPrezzoVoceMateriali(VoceTypes TipoMateriale, SmaltoTypes TipoSmalto)
		{
			// Monostrato's price is the fallback. It is returned for any VoceTypes other than
			// Vernice, Trasparente and Fondo, and for a Vernice whose finish is not listed below,
			// such as SmaltoTypes.Nessuno.
			decimal dPrezzo = PrezzoSmaMs;

			switch (TipoMateriale)
			{
				case VoceTypes.Vernice:
					// Example: Vernice with Metallescente returns PrezzoSmaMe, while Trasparente
					// and Fondo ignore TipoSmalto entirely.
					switch (TipoSmalto)
					{
						case SmaltoTypes.Monostrato:
							dPrezzo = PrezzoSmaMs;
							break;
						case SmaltoTypes.DoppioStrato:
							dPrezzo = PrezzoSmaDs;
							break;
						case SmaltoTypes.Metallescente:
							dPrezzo = PrezzoSmaMe;
							break;
						case SmaltoTypes.Micalizzato:
							dPrezzo = PrezzoSmaMi;
							break;
						case SmaltoTypes.Perlato:
							dPrezzo = PrezzoSmaPe;
							break;
					}
					break;
				case VoceTypes.Trasparente:
					dPrezzo = PrezzoTrasparente;
					break;
				case VoceTypes.Fondo:
					dPrezzo = PrezzoFondo;
					break;
			}

			return dPrezzo;
		}

		#endregion CALCOLI

		#endregion QUERY METHODS

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Only Note raises this event in this class; changes to prices, discounts or the lines
		/// collection are not announced.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="strPropName">Name of the property.</param>
		protected void OnPropertyChanged(string strPropName)
		{
			// With no subscribers the event field is null, so the check avoids a
			// NullReferenceException.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(strPropName));
		}
		#endregion INotifyPropertyChanged Members
	}
	#endregion TABELLA doc
}
