/*
 * Models time-record entries (start and end stamps with a cause, state, terminal, operator,
 * activity and optional document reference) as bindable items, held in an ObservableCollection.
 * GetData fills an OraBadge from one DbDataReader row and then passes the same reader to its
 * I40xOraBadge companion, so both read columns of that one row. Derived properties sort each entry
 * by Causale and DocNumero and compute an hours-and-minutes duration from Inizio and Fine.
 * CopyToNew seeds a fresh entry from an existing one, stamping the current time as its start and
 * marking it new.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;

using System.Data.Common;
using DRAROTEC.Common.Sys;
using DRAROTEC.Data;
using DRAROTEC.Common;

namespace DRAROTEC.Touch.Data
{
	using DRAROTEC.Touch.Resources.Properties;

	/// <summary>
	/// A plain ObservableCollection of OraBadge, so bound lists see adds and removes; it adds no
	/// members of its own.
	/// </summary>
	public class OreBadge : ObservableCollection<OraBadge>
	{
		public OreBadge() : base() { }
	}

	public class OraBadge : TouchItemBase
	{
		/// <summary>
		/// Defaults describe an unsaved entry: no key, no stamps, cause InizioLavoro, state
		/// Ricevuta, an eight-byte all-zero row version, and an empty document code with null
		/// number and year. I40 is created here because GetData calls I40.GetData unconditionally.
		/// </summary>
		public OraBadge() : base() {
			bad_cod = 0;
			bad_inizio = null;
			bad_fine = null;
            bad_causale = CausaleTimbratura.InizioLavoro;
			bad_terminale = 0;
			bad_stato = StatoTimbratura.Ricevuta;
			bad_row_ver = new byte[8];

			ope_cod = 0;
			att_ope_badge_att_cod = 0;

            doc_numero =null;
			doc_anno = null;
            doc_cod = string.Empty;

            bad_fl_contemporanea = false;

			I40 = new I40xOraBadge();
        }
		private int bad_cod;
        private DateTime? bad_inizio;
        private DateTime? bad_fine;
        private CausaleTimbratura bad_causale;
        private byte bad_terminale;
        private StatoTimbratura bad_stato;
        private byte[] bad_row_ver;

        private int ope_cod;
		private Int16 att_ope_badge_att_cod = 0;
        private int? doc_numero;
        private Int16? doc_anno;
		private bool bad_fl_contemporanea;
        private string doc_cod;

		public bool IsContemporanea
		{
			get
			{
				return bad_fl_contemporanea;
			}
			set
			{
				bad_fl_contemporanea = value;
			}
		}

		/// <summary>
		/// True only for Entrata stamps, whatever the document reference.
		/// </summary>
		public bool IsOrePresenza
		{
			get
			{
				return Causale == CausaleTimbratura.Entrata;
			}
		}

		/// <summary>
		/// InizioLavoro stamps whose DocNumero is null or 0 count here; a negative DocNumero falls
		/// in neither this property nor IsOreLavorazioni.
		/// </summary>
		public bool IsOreAzienda
		{
			get
			{
				if (Causale == CausaleTimbratura.InizioLavoro
					&& (this.DocNumero == null || this.DocNumero == 0))
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// The other half of InizioLavoro: a positive DocNumero ties the hours to a document. For
		/// any other cause, both this and IsOreAzienda are false.
		/// </summary>
		public bool IsOreLavorazioni
		{
			get
			{
				if (Causale == CausaleTimbratura.InizioLavoro
					&& this.DocNumero != null && this.DocNumero > 0)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// The elapsed hours and minutes, counting the days between the dates and ignoring the
		/// seconds. For example, 22:30 to 01:15 the next day gives 2h 45m. If the end is missing or
		/// not after the start, the result is zero.
		/// </summary>
		public TimeSpan Durata
		{
			get
			{
				int oreDiff = 0;
				int minDiff = 0;

				if (Fine != null && Inizio != null)
				{
					if (Fine > Inizio)
					{
						// Whole days times 24 plus the hour difference, then a minute difference
						// that may be negative, which the TimeSpan constructor normalizes. Tracing
						// the summary example: 1 day gives 24 + 1 - 22 = 3 hours and 15 - 30 = -15
						// minutes, so 3h - 15m = 2h 45m.
						oreDiff = (((DateTime)Fine).Date - ((DateTime)Inizio).Date).Days * 24 + ((DateTime)Fine).Hour - ((DateTime)Inizio).Hour;
						// Seconds never enter the result, so 10:00:59 to 10:01:00 counts as one
						// full minute.
						minDiff = ((DateTime)Fine).Minute - ((DateTime)Inizio).Minute;
					}
				}

				return new TimeSpan(oreDiff, minDiff, 0);
			}
		}

		/// <summary>
		/// BadCod
		/// </summary>	
		public int BadCod
		{
			get
			{
				return bad_cod;
			}

			set
			{
				bad_cod = value;
			}
		}

		/// <summary>
		/// BadRowVer
		/// </summary>	
		public byte[] BadRowVer
		{
			get
			{
				return bad_row_ver;
			}

			set
			{
				bad_row_ver = value;
			}
		}

		/// <summary>
		/// Causale
		/// </summary>	
		public CausaleTimbratura Causale
		{
			get
			{
				return bad_causale;
			}

			set
			{
				bad_causale = value;
			}
		}

		/// <summary>
		/// Stato
		/// </summary>	
		public StatoTimbratura Stato
		{
			get
			{
				return bad_stato;
			}

			set
			{
				bad_stato = value;
			}
		}

		// sufisso char(3)	-> TERM_COD tinyint
		public byte TermCod
		{
			get
			{
				return bad_terminale;
			}

			set
			{
				bad_terminale = value;
			}
		}

		// sufisso char(4)	-> OPE_COD int
		public int OpeCod
		{
			get
			{
				return ope_cod;
			}

			set
			{
				ope_cod = value;
			}
            }

		/// <summary>
		/// AttCod
		/// </summary>	
		public Int16 AttCod
		{
			get
			{
				return att_ope_badge_att_cod;
			}

			set
			{
				att_ope_badge_att_cod = value;
				// Only AttCod and DataRowBackgroundBrush raise PropertyChanged in this class; the
				// other setters change values silently.
				OnPropertyChanged("AttCod");
			}
		}

		// sufisso char(3)	-> DOC_COD nchar(3)
		// sufisso char(4)	-> DOC_NUMERO smallint
		// sufisso char(4)	-> DOC_ANNO smallint
        /// <summary>
        /// DocNumero
        /// </summary>	
        public int? DocNumero
        {
            get
            {
                return doc_numero;
            }

            set
            {
                doc_numero = value;
            }
        }

        /// <summary>
        /// DocAnno
        /// </summary>	
        public Int16? DocAnno
        {
            get
            {
                return doc_anno;
            }

            set
            {
                doc_anno = value;
            }
        }

        /// <summary>
        /// DocCod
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
        /// Text fields filled from joined columns in GetData; DataEntrata already holds dd/MM/yyyy
        /// text there, not a date.
        /// </summary>
        public string DataEntrata { get; set; }

        public string TargaVeicolo { get; set; }

        public string DescrizioneVeicolo { get; set; }

        public string NomeOperatore { get; set; }

        public string DescrizioneMansione { get; set; }

        public Nullable<DateTime> Inizio
		{
			get
			{
				return bad_inizio;
			}

			set
			{
				bad_inizio = value;
			}
		}

		public Nullable<DateTime> Fine
		{
			get
			{
				return bad_fine;
			}

			set
			{
				bad_fine = value;
			}
		}


		I40xOraBadge m_I40;
		public I40xOraBadge I40
		{
			get
			{
				return m_I40;
			}
			set
			{
				m_I40 = value;
			}
		}


		/// <summary>
		/// Null by default; the setter raises PropertyChanged so a bound row picks up the new
		/// brush.
		/// </summary>
		System.Windows.Media.Brush m_DataRowBackgroundBrush = null;
		public System.Windows.Media.Brush DataRowBackgroundBrush
		{
			get { return m_DataRowBackgroundBrush; }
			set
			{
				m_DataRowBackgroundBrush = value;
				this.OnPropertyChanged("DataRowBackgroundBrush");
			}
		}

		/// <summary>
		/// The end must come after the start, on the same date or the next.
		/// </summary>
		public bool HasTimbratureCompilateECoerenti
		{
			get
			{
				// Example: 23:00 to 00:30 the next day passes; 08:00 to 08:00 fails because the
				// end must be strictly later; a span over two dates fails even though Durata still
				// computes it.
				if (Fine != null && Inizio != null
					&& Fine > Inizio
					&& (((DateTime)Fine).Date == ((DateTime)Inizio).Date
						|| ((DateTime)Fine).Date == ((DateTime)Inizio).AddDays(1).Date)
				   )
					return true;

				return false;
			}
		}

		/// <summary>
		/// Copies terminal, operator, activity, document, cause and the descriptive texts, sets
		/// Inizio to the current time and IsNew to true. BadCod, Fine, Stato, BadRowVer and
		/// IsContemporanea keep the target's own values. I40 is assigned by reference, so both
		/// entries then share one I40xOraBadge instance.
		/// </summary>
		public void CopyToNew(OraBadge NEW_ORA_BADGE)
		{
            NEW_ORA_BADGE.TermCod = TermCod;
            NEW_ORA_BADGE.OpeCod = OpeCod;

            NEW_ORA_BADGE.AttCod = AttCod;
			
            NEW_ORA_BADGE.DocAnno = DocAnno;
            NEW_ORA_BADGE.DocNumero = DocNumero;
            NEW_ORA_BADGE.DocCod = DocCod;

            NEW_ORA_BADGE.Causale = Causale;

			NEW_ORA_BADGE.DataEntrata = DataEntrata;
			NEW_ORA_BADGE.DescrizioneMansione = DescrizioneMansione;
			NEW_ORA_BADGE.DescrizioneVeicolo = DescrizioneVeicolo;
			NEW_ORA_BADGE.TargaVeicolo = TargaVeicolo;
			NEW_ORA_BADGE.NomeOperatore = NomeOperatore;

			NEW_ORA_BADGE.Inizio = DateTime.Now;

			NEW_ORA_BADGE.I40 = this.I40;
			
			NEW_ORA_BADGE.IsNew = true;
		}

		/// <summary>
		/// Reads the current row column by column, setting only fields whose column IsValidColumn
		/// accepts, so the others keep their prior values. An InvalidCastException appends the
		/// resource message and the exception text to sbRes and returns false, with fields read
		/// before the failure already changed; other exception types propagate.
		/// </summary>
		public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
		{
			bool bRes = false;

			int iColIndex;
			try
			{


				if (DATAREADER.IsValidColumn("bad_cod", out iColIndex, false))
					bad_cod = DATAREADER.GetInt32(iColIndex);

				if (DATAREADER.IsValidColumn("bad_inizio", out iColIndex, true))
					bad_inizio = DATAREADER.GetDateTime(iColIndex);

				if (DATAREADER.IsValidColumn("bad_fine", out iColIndex, true))
					bad_fine = DATAREADER.GetDateTime(iColIndex);

				if (DATAREADER.IsValidColumn("bad_causale", out iColIndex, true))
					bad_causale = (CausaleTimbratura)DATAREADER.GetByte(iColIndex);

				if (DATAREADER.IsValidColumn("bad_terminale", out iColIndex, true))
					bad_terminale = DATAREADER.GetByte(iColIndex);

				if (DATAREADER.IsValidColumn("bad_stato", out iColIndex, true))
					bad_stato = (StatoTimbratura)DATAREADER.GetInt16(iColIndex);


				// The row version blob's length comes from the separate bad_row_ver_size column;
				// if that column is absent or not positive, the existing buffer (eight zero bytes
				// for a new object) is kept.
				if (DATAREADER.IsValidColumn("bad_row_ver_size", out iColIndex, true))
				{
					int bad_row_ver_size = DATAREADER.GetInt32(iColIndex);
					if (bad_row_ver_size > 0)
					{
						if (DATAREADER.IsValidColumn("bad_row_ver", out iColIndex, true))
						{
							bad_row_ver = new byte[bad_row_ver_size];
							long SrcOffset = 0;
							DATAREADER.GetBytes(iColIndex, SrcOffset, bad_row_ver, 0, bad_row_ver_size);
						}
					}
				}

				if (DATAREADER.IsValidColumn("bad_fl_contemporanea", out iColIndex, true))
					bad_fl_contemporanea = DATAREADER.GetBoolean(iColIndex);

				if (DATAREADER.IsValidColumn("ope_cod", out iColIndex, true))          // primary key di un operatore
					ope_cod = DATAREADER.GetInt32(iColIndex);

				if (DATAREADER.IsValidColumn("att_ope_badge_att_cod", out iColIndex, true))
					att_ope_badge_att_cod = DATAREADER.GetInt16(iColIndex);

                if (DATAREADER.IsValidColumn("doc_numero", out iColIndex, true))
                    doc_numero = DATAREADER.GetInt32(iColIndex);

                if (DATAREADER.IsValidColumn("doc_anno", out iColIndex, true))
                    doc_anno = DATAREADER.GetInt16(iColIndex);

                if (DATAREADER.IsValidColumn("doc_cod", out iColIndex, true))
                    doc_cod = DATAREADER.GetString(iColIndex);

                if (DATAREADER.IsValidColumn("ope_nome", out iColIndex, true))	
					NomeOperatore = DATAREADER.GetString(iColIndex);

				if (DATAREADER.IsValidColumn("att_ope_descr", out iColIndex, true))
					DescrizioneMansione = DATAREADER.GetString(iColIndex);

				// Stored as display text, so the time part is dropped and the original value is
				// not kept on the object.
				if (DATAREADER.IsValidColumn("pra_data_entr", out iColIndex, true))
					DataEntrata = DATAREADER.GetDateTime(iColIndex).ToString("dd/MM/yyyy");

				if (DATAREADER.IsValidColumn("vei_targa", out iColIndex, true))
					TargaVeicolo = DATAREADER.GetString(iColIndex);

				if (DATAREADER.IsValidColumn("vei_descr", out iColIndex, true))
					DescrizioneVeicolo = DATAREADER.GetString(iColIndex);

				// Runs last, on the same row. Because it is inside the try, an
				// InvalidCastException it throws is also reported through sbRes.
				I40.GetData(DATAREADER);

				bRes = true;
			}
			catch (InvalidCastException exc)
			{
				sbRes.Append(Resources.USRMSGTXT_NO_LOAD_OREBADGE).AppendLine().Append(exc.Message);
			}

            return bRes;
        }
	}

	/// <summary>
	/// Companion record for an entry: its own key, the entry's bad_cod, Ris40Id, an optional token
	/// and a scaling factor that starts at 1.0.
	/// </summary>
	public class I40xOraBadge
	{
		public I40xOraBadge() : base()
		{
			i40xbad_cod = 0;
			ris40_id = string.Empty;
			log40_token = null;
			i40xbad_fattore_scalare = 1.0F;

			bad_cod = 0;
		}

		private int i40xbad_cod;
		private int bad_cod;
		private string ris40_id;
		private string log40_token;
		private float i40xbad_fattore_scalare;


		/// <summary>
		/// I40BadCod
		/// </summary>	
		public int i40BadCod
		{
			get
			{
				return i40xbad_cod;
			}
			set
			{
				i40xbad_cod = value;
			}
		}

		/// <summary>
		/// BadCod
		/// </summary>	
		public int BadCod
		{
			get
			{
				return bad_cod;
			}
			set
			{
				bad_cod = value;
			}
		}

		/// <summary>
		/// Ris40Id
		/// </summary>	
		public string Ris40Id
		{
			get
			{
				return ris40_id;
			}
			set
			{
				ris40_id = value;
			}
		}

		/// <summary>
		/// Log40Token
		/// </summary>	
		public string Log40Token
		{
			get
			{
				return log40_token;
			}

			set
			{
				if (log40_token != value)
				{
					log40_token = value;
				}
			}
		}

		/// <summary>
		/// The null test runs first, so IsEmpty is never called on a null token.
		/// </summary>
		public bool HasToken
		{
			get
			{
				return log40_token != null && log40_token.IsEmpty() == false;
			}
		}

		/// <summary>
		/// Fattore_scalare
		/// </summary>	
		public float Fattore_scalare
		{
			get
			{
				return i40xbad_fattore_scalare;
			}

			set
			{
				if (i40xbad_fattore_scalare != value)
				{
					i40xbad_fattore_scalare = value;
				}
			}
		}

		/// <summary>
		/// Assigns all five fields through GetColumnValue, each with an explicit fallback. It has
		/// no try/catch of its own, so exceptions reach the caller.
		/// </summary>
		public void GetData(DbDataReader DATAREADER )
		{
			i40xbad_cod = DATAREADER.GetColumnValue<int>("i40xbad_cod", 0);
			bad_cod = DATAREADER.GetColumnValue<int>("bad_cod", 0);
			ris40_id = DATAREADER.GetColumnValue<string>("ris40_id", null);
			log40_token = DATAREADER.GetColumnValue<string>("log40_token", null);
			i40xbad_fattore_scalare = DATAREADER.GetColumnValue<float>("i40xbad_fattore_scalare", 0);
		}
	}
}
