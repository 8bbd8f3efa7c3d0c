/*
 * Represents one voci_ordini line together with fields of its ordini header and the supplier name,
 * as a bindable item. GetData fills the fields from one DbDataReader row. The properties expose
 * them with PropertyChanged notifications and comma-decimal or dd/MM/yyyy text forms. Received and
 * cancelled flags are bits of one status byte, and marking a line received also stamps its
 * effective delivery date. GetUpdateCmd and GetOrdiniUpdateCmd build SQL text that is guarded by
 * the order row version read in GetData.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using DRAROTEC.Common;

using DRAROTEC.Data;
using DRAROTEC.Common.Sys;


namespace DRAROTEC.Touch.Data
{
	public class VoceOrdineRicambi : TouchItemBase
	{
		/// <summary>
		/// Read in GetData and used only in GetUpdateCmd's WHERE clause; no property exposes it.
		/// </summary>
		private int vocord_cod;
		/// <summary>
		/// Bit field: bit 0 means received and bit 1 cancelled, matching VocOrdStatoBits. The
		/// setters leave the other bits untouched, and GetUpdateCmd writes back the whole byte.
		/// </summary>
		private byte vocord_stato;
		private string vocord_cod_costr;
		private string vocord_descr;
		private decimal vocord_prezzo;
		private double vocord_qta;
		private double vocord_sconto_perc;
		private decimal vocord_prezzo_scontato;
		private int ord_cod;
		private int ord_numero;
		private DateTime? ord_data;
		private DateTime? vocord_data_prevista_cons;
		private DateTime? vocord_data_effettiva_cons;
		private StatiOrdineRicambi ord_stato;
		/// <summary>
		/// Eight zero bytes until GetData reads a row version; both update commands put its ToInt32
		/// value into their WHERE clause.
		/// </summary>
		private byte[] ord_row_ver = new byte[8];
		private string forn_rag_soc = string.Empty;

		/// <summary>
		/// These are bit positions, not masks: position 0 corresponds to mask 1 and position 1 to
		/// mask 2, the values the IsRicevuto and IsAnnullato accessors test.
		/// </summary>
		public enum VocOrdStatoBits
		{
			BitPosRicevuto = 0
			,BitPosAnnullato = 1
		}

		private const int ONLY_BIT_0_ON = 1;

		/// <summary>
		/// IsRicevuto
		/// </summary>	
		public bool IsRicevuto
		{
			get
			{
				return ((vocord_stato & ONLY_BIT_0_ON) != 0);
			}
			// True ORs in bit 0 and stamps DataEffettivaConsegnaRicambio with the current time;
			// false clears both. IsModified is set even when the value is unchanged. Example:
			// stato 3 (received and cancelled) set to false gives 3 & ~1 = 2, cancelled only.
			set
			{
                if (value == true)
				{
					vocord_stato |= ONLY_BIT_0_ON;
                    DataEffettivaConsegnaRicambio = DateTime.Now;
				}
				else
				{
					vocord_stato = (byte)(vocord_stato & ~ONLY_BIT_0_ON);
                    DataEffettivaConsegnaRicambio = null;
				}

				IsModified = true;
				this.OnPropertyChanged("IsRicevuto");
			}
		}

		/// <summary>
		/// IsAnnullato
		/// </summary>	
		public bool IsAnnullato
		{
			get
			{
				return ((vocord_stato & 0x02) != 0);
			}
			// Toggles bit 1 only, leaving the received bit and delivery date alone. It also
			// notifies IsAnnullatoToString, whose text depends on this flag.
			set
			{
                if (value == true)
				{
					vocord_stato |= 0x02;
				}
				else
				{
					vocord_stato = (byte)(vocord_stato & ~0x02);
				}

				IsModified = true;
				this.OnPropertyChanged("IsAnnullato");
                this.OnPropertyChanged("IsAnnullatoToString");
            }
		}

		/// <summary>
		/// IsAnnullatoToString
		/// </summary>	
        public string IsAnnullatoToString
		{
			// Empty unless cancelled, so a bound label shows nothing for active lines.
			get
			{
				string res = string.Empty;
				if (this.IsAnnullato)
					res = "Annullato";

				return res;
			}
		}

			/// <summary>
			/// Vocord_cod_costr
			/// </summary>	
			public string CodiceCostruttore
			{
				get
				{
					return vocord_cod_costr;
				}

				set
				{
					vocord_cod_costr = value;
					OnPropertyChanged("CodiceCostruttore");
				}
			}

			/// <summary>
			/// Vocord_descr
			/// </summary>	
			public string Descrizione
			{
				get
				{
					return vocord_descr;
				}

				set
				{
					vocord_descr = value;
					this.OnPropertyChanged("Descrizione");
				}
			}

			/// <summary>
			/// Vocord_prezzo
			/// </summary>	
			public Decimal Prezzo
			{
				get
				{
					return vocord_prezzo;
				}

				set
				{
					// Notifies only on a real change, and also raises PrezzoAsString so its bound
					// text refreshes together with the number.
					if (vocord_prezzo != value)
					{
						vocord_prezzo = value;
						this.OnPropertyChanged("Prezzo");
                        this.OnPropertyChanged("PrezzoAsString");
					}
				}
			}

            public string PrezzoAsString
            {
                get
                {
                    string itsStr = string.Empty;
                    // Zero or negative prices give an empty string. Formatting in the invariant
                    // culture and then swapping the point for a comma gives a comma-decimal form
                    // with no thousands separator on any machine, e.g. 1234.5 gives 1234,50.
                    if (this.Prezzo > Decimal.Zero)
                    {
                        itsStr = this.Prezzo.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    }

                    return itsStr;
                }
            }

			/// <summary>
			/// Vocord_qta
			/// </summary>	
			public double Quantita
			{
				get
				{
					return vocord_qta;
				}

				set
				{
					if (vocord_qta != value)
					{
						vocord_qta = value;
						this.OnPropertyChanged("Quantita");
                        this.OnPropertyChanged("QuantitaAsString");
                    }
				}
			}

            public string QuantitaAsString
            {
                get
                {
                    string itsStr = string.Empty;
                    // Unlike the price, only exactly zero is blanked; a quantity of -2 shows as
                    // -2,00.
                    if (this.Quantita != 0.00)
                    {
                        itsStr = this.Quantita.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    }

                    return itsStr;
                }
            }

            public double ScontoPerc
			{
				get
				{
					return vocord_sconto_perc;
				}

				set
				{
					if (vocord_sconto_perc != value)
					{
						vocord_sconto_perc = value;
						this.OnPropertyChanged("ScontoPerc");
                        this.OnPropertyChanged("ScontoPercAsString");
                    }
				}
			}

            public string ScontoPercAsString
            {
                get
                {
                    string itsStr = string.Empty;
                    // Same text rule as the quantity: 12.5 shows as 12,50 and 0 shows nothing.
                    if (this.ScontoPerc != 0.00)
                    {
                        itsStr = this.ScontoPerc.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    }

                    return itsStr;
                }
            }

			/// <summary>
			/// PrezzoScontato
			/// </summary>	
			public Decimal PrezzoScontato
			{
				get
				{
					return vocord_prezzo_scontato;
				}

				set
				{
					if (vocord_prezzo_scontato != value)
					{
                        vocord_prezzo_scontato = value;
                        this.OnPropertyChanged("PrezzoScontato");
                        this.OnPropertyChanged("PrezzoScontatoAsString");
                    }
				}
			}

            public string PrezzoScontatoAsString
            {
                get
                {
                    string itsStr = string.Empty;
                    // Follows the PrezzoAsString rule: a discounted price of zero or less displays
                    // empty.
                    if (this.PrezzoScontato > Decimal.Zero)
                    {
                        itsStr = this.PrezzoScontato.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                    }

                    return itsStr;
                }
            }

            /// <summary>
            ///  OrdCod
            /// </summary>
            public int OrdCod
			{
				get
				{
					return ord_cod;
				}
				set
				{
					ord_cod = value;
				}
			}

			/// <summary>
			/// OrdRowVer
			/// </summary>	
			public byte[] OrdRowVer
			{
				get
				{
					return ord_row_ver;
				}

				set
				{
					ord_row_ver = value;
				}
			}

			/// <summary>
			/// NumeroOrdineRicambi
			/// </summary>	
			public int NumeroOrdineRicambi
			{
				get
				{
					return ord_numero;
				}

				set
				{
					ord_numero = value;
				}
			}

			/// <summary>
			/// DataOrdineRicambi
			/// </summary>	
			public DateTime? DataOrdineRicambi
			{
				get
				{
					return ord_data;
				}

				set
				{
					if (ord_data != value)
					{
						ord_data = value;
						OnPropertyChanged("DataOrdineRicambi");
						this.OnPropertyChanged("DataOrdineRicambiAsString");
					}
				}
			}

            /// <summary>
            /// DataOrdineRicambiAsString
            /// </summary>	
            public string DataOrdineRicambiAsString
            {
                get
                {
                    string res = string.Empty;
                    if (this.DataOrdineRicambi != null)
                    {
                        // Null and DateTime.MinValue both render empty; MinValue would otherwise
                        // show 01/01/0001.
                        if (this.DataOrdineRicambi > DateTime.MinValue)
                            res += ((DateTime)(this.DataOrdineRicambi)).ToString("dd/MM/yyyy");
                    }

                    return res;
                }
            }


            /// <summary>
            /// DataPrevistaConsegnaRicambio
            /// </summary>	
            public DateTime? DataPrevistaConsegnaRicambio
			{
				get
				{
					return vocord_data_prevista_cons;
				}

				set
				{
					if (vocord_data_prevista_cons != value)
					{
						vocord_data_prevista_cons = value;
						OnPropertyChanged("DataPrevistaConsegnaRicambio");
						this.OnPropertyChanged("DataPrevistaConsegnaRicambioString");
					}
				}
			}

            /// <summary>
            /// DataPrevistaConsegnaRicambioString
            /// </summary>	
            public string DataPrevistaConsegnaRicambioString
            {
                get
                {
                    string res = string.Empty;
                    if (this.DataPrevistaConsegnaRicambio != null)
                    {
                        if (this.DataPrevistaConsegnaRicambio > DateTime.MinValue)
                            res += ((DateTime)(this.DataPrevistaConsegnaRicambio)).ToString("dd/MM/yyyy");
                    }

                    return res;
                }
            }


            /// <summary>
            /// DataEffettivaConsegnaRicambio
            /// </summary>	
            public DateTime? DataEffettivaConsegnaRicambio
			{
				get
				{
					return vocord_data_effettiva_cons;
				}

                set
                {
                    // Notifies only on change. The IsRicevuto setter goes through here, so
                    // toggling received also refreshes the bound date text.
                    if (vocord_data_effettiva_cons != value)
                    {
                        vocord_data_effettiva_cons = value;
                        OnPropertyChanged("DataEffettivaConsegnaRicambio");
                        this.OnPropertyChanged("DataEffettivaConsegnaRicambioString");
                    }
                }
			}


            /// <summary>
            /// DataEffettivaConsegnaRicambioString
            /// </summary>	
            public string DataEffettivaConsegnaRicambioString
            {
                get
                {
                    string res = string.Empty;
                    if (this.DataEffettivaConsegnaRicambio != null)
                    {
                        if (this.DataEffettivaConsegnaRicambio > DateTime.MinValue)
                            res += ((DateTime)(this.DataEffettivaConsegnaRicambio)).ToString("dd/MM/yyyy");
                    }

                    return res;
                }
            }

            /// <summary>
            /// StatoOrdineRicambi
            /// </summary>	
            public StatiOrdineRicambi StatoOrdineRicambi
            {
                get
                {
                    return ord_stato;
                }

                set
                {
                    ord_stato = value;
                }
            }

            public string StatoOrdineRicambiAsString
            {
                get
                {
                    // The enum member name, or the plain number when the byte read in GetData
                    // matches no defined member.
                    return ord_stato.ToString();
                }
            }

            public string FornitoreOrdineRicambi
            {
                get
                {
                    return forn_rag_soc;
                }

                set
                {
                    forn_rag_soc = value;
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
            /// Writes the fields directly, bypassing the setters, so loading raises no
            /// PropertyChanged and leaves IsModified as it was. On InvalidCastException it puts
            /// only the exception message in sbRes and returns false, and fields read before the
            /// failure keep their new values; other exceptions propagate.
            /// </summary>
            public bool GetData( DbDataReader DATAREADER, StringBuilder sbRes)
        {
            bool bRes = false;

            int iColIndex;
            try
            {

                if (DATAREADER.IsValidColumn("vocord_cod", out iColIndex, false))
                    vocord_cod = DATAREADER.GetInt32(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_stato", out iColIndex, false))
                    vocord_stato = DATAREADER.GetByte(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_descr", out iColIndex, true))	// il campo può essere nullo
                    vocord_descr = DATAREADER.GetString(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_cod_costr", out iColIndex, true))
                    vocord_cod_costr = DATAREADER.GetString(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_qta", out iColIndex, true))
                    vocord_qta = DATAREADER.GetDouble(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_prezzo", out iColIndex, true))
                    vocord_prezzo = DATAREADER.GetDecimal(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_sconto_perc", out iColIndex, true))
                    vocord_sconto_perc = DATAREADER.GetDouble(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_prezzo_scontato", out iColIndex, true))
                    vocord_prezzo_scontato = DATAREADER.GetDecimal(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_data_prevista_cons", out iColIndex, true))
                    vocord_data_prevista_cons = DATAREADER.GetDateTime(iColIndex);

                if (DATAREADER.IsValidColumn("vocord_data_effettiva_cons", out iColIndex, true))
                    vocord_data_effettiva_cons = DATAREADER.GetDateTime(iColIndex);

                if (DATAREADER.IsValidColumn("ord_cod", out iColIndex, true))   // il campo può essere nullo
                    ord_cod = DATAREADER.GetInt32(iColIndex);

                // The order row version is sized by ord_row_ver_size; with no size column, or a
                // size of zero or less, the prior buffer stays, which for a new object is eight
                // zero bytes.
                if (DATAREADER.IsValidColumn("ord_row_ver_size", out iColIndex, true))
                {
                    int ord_row_ver_size = DATAREADER.GetInt32(iColIndex);

                    if (ord_row_ver_size > 0)
                    {
                        if (DATAREADER.IsValidColumn("ord_row_ver", out iColIndex, true))
                        {
                            ord_row_ver = new byte[ord_row_ver_size];
                            long SrcOffset = 0;
                            DATAREADER.GetBytes(iColIndex, SrcOffset, ord_row_ver, 0, ord_row_ver_size);
                        }
                    }
                }

                if (DATAREADER.IsValidColumn("ord_numero", out iColIndex, true))
                    ord_numero = DATAREADER.GetInt32(iColIndex);

                if (DATAREADER.IsValidColumn("ord_data", out iColIndex, true))
                    ord_data = DATAREADER.GetDateTime(iColIndex);

                // The byte is cast without a range check, so a value with no matching member is
                // kept as an unnamed StatiOrdineRicambi.
                if (DATAREADER.IsValidColumn("ord_stato", out iColIndex, true))
                    ord_stato = (StatiOrdineRicambi)DATAREADER.GetByte(iColIndex);

                if (DATAREADER.IsValidColumn("forn_rag_soc", out iColIndex, true))
                    forn_rag_soc = DATAREADER.GetString(iColIndex);

                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(exc.Message);
            }

            return bRes;
        }


        /// <summary>
        /// Builds an UPDATE that sets ord_numero to its own current value, matched on that number
        /// and on the row version read by GetData. Both values go into the text as literals. The
        /// method only builds the string and runs nothing.
        /// </summary>
        public string GetOrdiniUpdateCmd()
        {
            string sqlNonQueryCommand;

            sqlNonQueryCommand = string.Format(
                    @" 
			UPDATE ordini SET
				ord_numero = {0}
				WHERE	ord_numero  = {1}
					AND	ord_row_ver = {2}
			", this.NumeroOrdineRicambi, this.NumeroOrdineRicambi, ord_row_ver.ToInt32());
            return sqlNonQueryCommand;
        }

        /// <summary>
        /// Builds an UPDATE that joins voci_ordini to ordini and writes this line's status byte and
        /// effective delivery date. It is limited to this line, its order, and the order row
        /// version from GetData, so if the stored version no longer equals that value, no row
        /// matches. Example: a received, not cancelled line writes vocord_stato = 1.
        /// </summary>
        public string GetUpdateCmd()
		{
			string sqlNonQueryCommand;

			// The nullable delivery date, null when the line is not received, is passed to
			// ToIso8601BasicFormatDateString for its text. The status byte and the keys are
			// formatted as plain numbers.
			sqlNonQueryCommand = string.Format(
					@" 
			UPDATE voci_ordini SET 
				  vocord_stato = {0}
				, vocord_data_effettiva_cons = {1}
				FROM voci_ordini
				INNER JOIN ordini
					ON	voci_ordini.ord_cod = ordini.ord_cod
				WHERE	vocord_cod = {2}
					AND	ordini.ord_cod = {3}
					AND	ordini.ord_row_ver = {4}
			", this.vocord_stato, DRAROTEC.Data.DataExtensionMethods.ToIso8601BasicFormatDateString(this.vocord_data_effettiva_cons, true), this.vocord_cod, this.ord_cod, ord_row_ver.ToInt32());
			return sqlNonQueryCommand;
		}
	}
}
