/*
 * Holds the filter choices for a list of records queried through columns such as pra_stato,
 * vei_targa and cli_nome. It turns those choices into a SQL condition and into a readable summary,
 * and saves or restores them through a file. Every settable property except ObjectFileName raises
 * PropertyChanged for itself, and all except RepartiSelectedCod also raise it for Descrizione, so
 * a bound summary stays current. Descrizione and GetSqlFilterCmd walk the filters in the same
 * order, put one text per active filter into a packed array, and join the entries at the end.
 * LoadState reads a file and records its path in ObjectFileName, which SaveState writes back to.
 * If a read fails, LoadState and the serialization constructor both fall back to the defaults set
 * by Init.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using DRAROTEC.Data;

#endregion

namespace DRAROTEC.Touch.Data
{
    using Resources = DRAROTEC.Touch.Resources.Properties.Resources;

    /// <summary>
    /// Marked Serializable and also implements ISerializable, so the named values written in
    /// GetObjectData and read in the serialization constructor decide what a saved file holds;
    /// ObjectFileName is not among them.
    /// </summary>
    [Serializable]
    public class FiltriLavorazioni : ISerializable, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// The three free-text filters (vehicle description, plate, customer name) take part in a
        /// filter only when non-empty, and their Length is read without a null check.
        /// </summary>
        private string m_strDescrVei;

        private string m_strTargaVei;

        private string m_strNominativoCli;
		
        /// <summary>
        /// Each index/string pair works together: the index decides whether the filter is active
        /// and which case applies, while the string is what Descrizione shows and what some SQL
        /// clauses compare against.
        /// </summary>
        private int m_iRepartiSelectedIndex;

        /// <summary>
        /// Used in SQL only when RepartiSelectedIndex is greater than 2; indexes 1 and 2 use fixed
        /// conditions instead.
        /// </summary>
        private int m_iRepartiSelectedCod;

        private string m_strRepartiSelectedString;

        private int m_iStatiPraticaSelectedIndex;

        private string m_strStatiPraticaSelectedString;

        private int m_iStatiLavorazioneSelectedIndex;

        private string m_strStatiLavorazioneSelectedString;

        private int m_iStatiLavorazioneVeicSelectedIndex;

        private string m_StatiLavorazioneVeicSelectedString;

        /// <summary>
        /// These two flags gate the date filters completely; while one is false, its period and
        /// from/to dates are ignored by both Descrizione and GetSqlFilterCmd.
        /// </summary>
        private bool m_bEnableDataEntrataFilter;

        private bool m_bEnableDataPrevistaConsegnaFilter;

        private PeriodoDataEntrataTypes m_enumPeriodoDataEntrata;

        private PeriodoDataConsegnaTypes m_enumPeriodoDataPrevistaConsegna;

        private DateTime? m_dtDaDataEntrata;

        private DateTime? m_dtADataEntrata;

        private DateTime? m_dtDaDataPrevistaConsegna;

        private DateTime? m_dtADataPrevistaConsegna;

        /// <summary>
        /// Path used by SaveState and filled in by LoadState; it is not written by GetObjectData,
        /// so it never travels inside the saved file.
        /// </summary>
        private string m_strObjectFileName;

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event
        protected void OnPropertyChanged(string strPropName)
        {
            // The event field is null while nobody has subscribed, so raising it without this
            // check would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strPropName));
            }
        }

        #endregion

        #region Properties

        public string DescrizioneVeicolo
        {
            get { return m_strDescrVei; }
            // Raises the change only when the value really differs, and also raises Descrizione
            // because the summary reads this value; every filter setter below follows the same
            // pattern.
            set
            {
                if (m_strDescrVei != value)
                {
                    m_strDescrVei = value;
                    OnPropertyChanged("DescrizioneVeicolo");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public string TargaVeicolo
        {
            get { return m_strTargaVei; }
            set
            {
                if (m_strTargaVei != value)
                {
                    m_strTargaVei = value;
                    OnPropertyChanged("TargaVeicolo");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public string NominativoCliente
        {
            get { return m_strNominativoCli; }
            set
            {
                if (m_strNominativoCli != value)
                {
                    m_strNominativoCli = value;
                    OnPropertyChanged("NominativoCliente");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public int RepartiSelectedIndex
        {
            get { return m_iRepartiSelectedIndex; }
            set
            {
                if (m_iRepartiSelectedIndex != value)
                {
                    m_iRepartiSelectedIndex = value;
                    OnPropertyChanged("RepartiSelectedIndex");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public int RepartiSelectedCod
        {
            get { return m_iRepartiSelectedCod; }
            // Raises no Descrizione change because Descrizione never reads the code; only
            // GetSqlFilterCmd uses it.
            set
            {
                if (m_iRepartiSelectedCod != value)
                {
                    m_iRepartiSelectedCod = value;
                    OnPropertyChanged("RepartiSelectedCod");
                }
            }
        }

        public string RepartiSelectedString
        {
            get { return m_strRepartiSelectedString; }
            set
            {
                if (m_strRepartiSelectedString != value)
                {
                    m_strRepartiSelectedString = value;
                    OnPropertyChanged("RepartiSelectedString");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public int StatiPraticaSelectedIndex
        {
            get { return m_iStatiPraticaSelectedIndex; }
            set
            {
                if (m_iStatiPraticaSelectedIndex != value)
                {
                    m_iStatiPraticaSelectedIndex = value;
                    OnPropertyChanged("StatiPraticaSelectedIndex");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public string StatiPraticaSelectedString
        {
            get { return m_strStatiPraticaSelectedString; }
            set
            {
                if (m_strStatiPraticaSelectedString != value)
                {
                    m_strStatiPraticaSelectedString = value;
                    OnPropertyChanged("StatiPraticaSelectedString");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public int StatiLavorazioneSelectedIndex
        {
            get { return m_iStatiLavorazioneSelectedIndex; }
            set
            {
                if (m_iStatiLavorazioneSelectedIndex != value)
                {
                    m_iStatiLavorazioneSelectedIndex = value;
                    OnPropertyChanged("StatiLavorazioneSelectedIndex");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public string StatiLavorazioneSelectedString
        {
            get { return m_strStatiLavorazioneSelectedString; }
            set
            {
                if (m_strStatiLavorazioneSelectedString != value)
                {
                    m_strStatiLavorazioneSelectedString = value;
                    OnPropertyChanged("StatiLavorazioneSelectedString");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public int StatiLavorazioneVeicSelectedIndex
        {
            get { return m_iStatiLavorazioneVeicSelectedIndex; }
            set
            {
                if (m_iStatiLavorazioneVeicSelectedIndex != value)
                {
                    m_iStatiLavorazioneVeicSelectedIndex = value;
                    OnPropertyChanged("StatiLavorazioneVeicSelectedIndex");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public string StatiLavorazioneVeicSelectedString
        {
            get { return m_StatiLavorazioneVeicSelectedString; }
            set
            {
                if (m_StatiLavorazioneVeicSelectedString != value)
                {
                    m_StatiLavorazioneVeicSelectedString = value;
                    OnPropertyChanged("StatiLavorazioneVeicSelectedString");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public bool IsEnabledVeicoloConLavorazioniInCorsoFilter
        {
            // Derived by comparing the selected vehicle-state string with a resource text, so it
            // raises no notification of its own; listeners see changes only through
            // StatiLavorazioneVeicSelectedString.
            get { return (StatiLavorazioneVeicSelectedString == Resources.APPSTR_DESCR_FILTRO_VEIC_LAV_IN_CORSO); }
        }

        public bool IsEnabledVeicoloConLavorazioniStandByFilter
        {
            get { return (StatiLavorazioneVeicSelectedString == Resources.APPSTR_DESCR_FILTRO_VEIC_LAV_STAND_BY); }
        }

        public bool IsEnabledDataEntrataFilter
        {
            get { return m_bEnableDataEntrataFilter; }
            set
            {
                if (m_bEnableDataEntrataFilter != value)
                {
                    m_bEnableDataEntrataFilter = value;
                    OnPropertyChanged("IsEnabledDataEntrataFilter");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public bool IsEnabledDataPrevistaConsegnaFilter
        {
            get { return m_bEnableDataPrevistaConsegnaFilter; }
            set
            {
                if (m_bEnableDataPrevistaConsegnaFilter != value)
                {
                    m_bEnableDataPrevistaConsegnaFilter = value;
                    OnPropertyChanged("IsEnabledDataPrevistaConsegnaFilter");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public PeriodoDataEntrataTypes PeriodoDataEntrata
        {
            get { return m_enumPeriodoDataEntrata; }
            set
            {
                if (m_enumPeriodoDataEntrata != value)
                {
                    m_enumPeriodoDataEntrata = value;
                    OnPropertyChanged("PeriodoDataEntrata");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public PeriodoDataConsegnaTypes PeriodoDataPrevistaConsegna
        {
            get { return m_enumPeriodoDataPrevistaConsegna; }
            set
            {
                if (m_enumPeriodoDataPrevistaConsegna != value)
                {
                    m_enumPeriodoDataPrevistaConsegna = value;
                    OnPropertyChanged("PeriodoDataPrevistaConsegna");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public DateTime? DaDataEntrata
        {
            get { return m_dtDaDataEntrata; }
            set
            {
                // Nullable Equals compares null and non-null values without throwing, so setting
                // null when the stored value is null raises nothing.
                if (!m_dtDaDataEntrata.Equals(value))
                {
                    m_dtDaDataEntrata = value;
                    OnPropertyChanged("DaDataEntrata");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public DateTime? ADataEntrata
        {
            get { return m_dtADataEntrata; }
            set
            {
                if (!m_dtADataEntrata.Equals(value))
                {
                    m_dtADataEntrata = value;
                    OnPropertyChanged("ADataEntrata");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public DateTime? DaDataPrevistaConsegna
        {
            get { return m_dtDaDataPrevistaConsegna; }
            set
            {
                if (!m_dtDaDataPrevistaConsegna.Equals(value))
                {
                    m_dtDaDataPrevistaConsegna = value;
                    OnPropertyChanged("DaDataPrevistaConsegna");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        public DateTime? ADataPrevistaConsegna
        {
            get { return m_dtADataPrevistaConsegna; }
            set
            {
                if (!m_dtADataPrevistaConsegna.Equals(value))
                {
                    m_dtADataPrevistaConsegna = value;
                    OnPropertyChanged("ADataPrevistaConsegna");
                    OnPropertyChanged("Descrizione");
                }
            }
        }

        /// <summary>
        /// Plain property with no notification, because it is bookkeeping for SaveState and not a
        /// filter.
        /// </summary>
        public string ObjectFileName
        {
            get { return m_strObjectFileName; }
            set { m_strObjectFileName = value; }
        }

        /// <summary>
        /// Builds a summary of the active filters, with each entry followed by "; ", or the text
        /// "Nessun filtro applicato" when none is active. The default state from Init yields three
        /// entries: case state, work state and vehicle work state.
        /// </summary>
        public string Descrizione
        {
            get
            {
                // Starts at -1 so that each ++iElements fills slot 0 first. Entries therefore stay
                // packed at the front, which lets the final check look only at slot 0 to detect an
                // empty summary.
                var iElements = -1;

                // Eleven slots, while the checks below can fill at most nine, so the pre-increment
                // never runs past the end.
                var aFiltersList = new[]
                {
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null,
                    (string) null
                };

                // One builder is reused for every entry and cleared before each; the finished text
                // is copied out with ToString before the next Clear.
                var sbDescrizione = new StringBuilder();

                #region Filtro veicolo

                // Each free-text filter is listed only when non-empty; a null value here would
                // throw, which Init prevents by using String.Empty.
                if (DescrizioneVeicolo.Length > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Veicolo ").Append(DescrizioneVeicolo.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                if (TargaVeicolo.Length > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Targa ").Append(TargaVeicolo.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                if (NominativoCliente.Length > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Cliente ").Append(NominativoCliente.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro veicolo

                #region Filtro reparto

                // Index 0 is the "no department" choice set by Init, so the department appears
                // only when a real choice (index above 0) has a non-empty label.
                if (RepartiSelectedString.Length > 0 && RepartiSelectedIndex > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Reparto ").Append(RepartiSelectedString.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro reparto

                #region Filtro stato pratica

                if (StatiPraticaSelectedString.Length > 0 && StatiPraticaSelectedIndex > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Stato pratica ").Append(StatiPraticaSelectedString.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro stato pratica

                #region Filtro stato lavorazione

                if (StatiLavorazioneSelectedString.Length > 0 && StatiLavorazioneSelectedIndex > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Stato lavorazione ").Append(StatiLavorazioneSelectedString.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro stato lavorazione

                #region Filtro stato lavorazione veicolo

                if (StatiLavorazioneVeicSelectedString.Length > 0 && StatiLavorazioneVeicSelectedIndex > 0)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Stato lavorazioni attuali in officina ")
                                 .Append(StatiLavorazioneVeicSelectedString.ToSqlString(false));
                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro stato lavorazione veicolo

                #region Filtro data entrata

                // A user-chosen period shows both dates as "Dal ... Al ..."; any other period
                // shows the enum member's name.
                if (IsEnabledDataEntrataFilter)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Data Entrata ");
                    if (PeriodoDataEntrata == PeriodoDataEntrataTypes.SceltaUtente)
                    {
                        sbDescrizione.Append("Dal ")
                                     .Append(DaDataEntrata.ToShortDateString(false))
                                     .Append(" Al ")
                                     .Append(ADataEntrata.ToShortDateString(false));
                    }
                    else
                    {
                        sbDescrizione.Append(PeriodoDataEntrata.ToString().ToSqlString(false));
                    }

                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro data entrata

                #region Filtro data prevista consegna

                if (IsEnabledDataPrevistaConsegnaFilter)
                {
                    sbDescrizione.Clear();
                    sbDescrizione.Append("Data Prevista Cons. ");
                    if (PeriodoDataPrevistaConsegna == PeriodoDataConsegnaTypes.SceltaUtente)
                    {
                        sbDescrizione.Append("Dal ")
                                     .Append(DaDataPrevistaConsegna.ToShortDateString(false))
                                     .Append(" Al ")
                                     .Append(ADataPrevistaConsegna.ToShortDateString(false));
                    }
                    else
                    {
                        sbDescrizione.Append(PeriodoDataPrevistaConsegna.ToString().ToSqlString(false));
                    }

                    aFiltersList[++iElements] = sbDescrizione.ToString();
                }

                #endregion Filtro data prevista consegna

                // The builder now switches from holding one entry to holding the joined result.
                sbDescrizione.Clear();

                // Slot 0 is empty only when no entry was added, because entries are packed from
                // the front; in that case the loop below appends nothing.
                if (aFiltersList[0] == null) sbDescrizione.Append("Nessun filtro applicato");

                // Null slots are skipped, so only the filled prefix is joined; every entry,
                // including the last, ends with "; ".
                for (int i = 0; i < aFiltersList.Count(); i++)
                    if (aFiltersList[i] != null)
                        sbDescrizione.Append(aFiltersList[i]).Append("; ");

                return sbDescrizione.ToString();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A new instance starts from the defaults in Init, the same defaults a failed load falls
        /// back to.
        /// </summary>
        public FiltriLavorazioni()
        {
            Init();
        }

        /// <summary>
        /// Serialization constructor. It reads every value by name through the property setters, so
        /// the notification rules above also apply while loading.
        /// </summary>
        public FiltriLavorazioni(SerializationInfo info, StreamingContext ctxt)
        {
            // With no data to read, the object is set to the Init defaults instead of being left
            // with null strings, which Descrizione and GetSqlFilterCmd would dereference.
            if (info == null)
            {
                Init();
                return;
            }
            // If a key is missing (SerializationException) or a value has the wrong type
            // (InvalidCastException), Init overwrites everything read so far. The object is never
            // left half loaded.
            try
            {
                DescrizioneVeicolo = (String)info.GetValue("DescrizioneVeicolo", typeof(string));
                TargaVeicolo = (String)info.GetValue("TargaVeicolo", typeof(string));
                NominativoCliente = (String)info.GetValue("NominativoCliente", typeof(string));
            	
                RepartiSelectedIndex = (Int32)info.GetValue("RepartiSelectedIndex", typeof(Int32));
                RepartiSelectedCod = (Int32)info.GetValue("RepartiSelectedCod", typeof(Int32));
                RepartiSelectedString = (String)info.GetValue("RepartiSelectedString", typeof(string));

                StatiPraticaSelectedIndex = (Int32) info.GetValue("StatiPraticaSelectedIndex", typeof (Int32));
                StatiPraticaSelectedString = (String) info.GetValue("StatiPraticaSelectedString", typeof (string));

                StatiLavorazioneSelectedIndex = (Int32) info.GetValue("StatiLavorazioneSelectedIndex", typeof (Int32));
                StatiLavorazioneSelectedString = (String) info.GetValue("StatiLavorazioneSelectedString", typeof (string));

                StatiLavorazioneVeicSelectedIndex = (Int32) info.GetValue("StatiLavorazioneVeicSelectedIndex",
                                                                          typeof (Int32));
                StatiLavorazioneVeicSelectedString = (String) info.GetValue("StatiLavorazioneVeicSelectedString",
                                                                            typeof (string));

                IsEnabledDataEntrataFilter = (Boolean) info.GetValue("IsEnabledDataEntrataFilter", typeof (Boolean));
                IsEnabledDataPrevistaConsegnaFilter = (Boolean) info.GetValue("IsEnabledDataPrevistaConsegnaFilter",
                                                                              typeof (Boolean));

                // The enums are requested as Int32 and then cast to their enum type.
                PeriodoDataEntrata = (PeriodoDataEntrataTypes) info.GetValue("PeriodoDataEntrata",
                                                                             typeof (Int32));
                PeriodoDataPrevistaConsegna = (PeriodoDataConsegnaTypes) info.GetValue("PeriodoDataPrevistaConsegna",
                                                                                       typeof (Int32));

                DaDataEntrata = (DateTime?) info.GetValue("DaDataEntrata", typeof (DateTime?));
                ADataEntrata = (DateTime?) info.GetValue("ADataEntrata", typeof (DateTime?));
                DaDataPrevistaConsegna = (DateTime?) info.GetValue("DaDataPrevistaConsegna", typeof (DateTime?));
                ADataPrevistaConsegna = (DateTime?) info.GetValue("ADataPrevistaConsegna", typeof (DateTime?));
            }
            catch (SerializationException)
            {
                Init();
            }
            catch (InvalidCastException)
            {
                Init();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets every filter through its setter, so subscribers are notified of each change. The
        /// default indexes (1, 2, 1) and strings are the same pairs GetSqlFilterCmd puts back when
        /// an index is -1.
        /// </summary>
        public void Init()
        {
            DescrizioneVeicolo = String.Empty;
            TargaVeicolo = String.Empty;
            NominativoCliente = String.Empty;

            RepartiSelectedIndex = 0;
            RepartiSelectedCod = 0;
            // Index 0 together with this label means no department filter in either the SQL or the
            // summary.
            RepartiSelectedString = "Nessun filtro per reparto";

            StatiPraticaSelectedIndex = 1;
            StatiPraticaSelectedString = Resources.APPSTR_PRATICA_APERTA;

            StatiLavorazioneSelectedIndex = 2;
            StatiLavorazioneSelectedString = Resources.APPSTR_LAV_IN_CORSO;

            StatiLavorazioneVeicSelectedIndex = 1;
            StatiLavorazioneVeicSelectedString = Resources.APPSTR_DESCR_FILTRO_VEIC_LAV_IN_CORSO;

            // Both date filters start disabled, so the period and date defaults below only prefill
            // the choices.
            IsEnabledDataEntrataFilter = false;
            IsEnabledDataPrevistaConsegnaFilter = false;

            PeriodoDataEntrata = PeriodoDataEntrataTypes.InQuestaSettimana;
            PeriodoDataPrevistaConsegna = PeriodoDataConsegnaTypes.EntroOggi;

            // The default entry range runs from the first day of the current month to now; the
            // delivery range starts and ends now.
            DaDataEntrata = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            ADataEntrata = DateTime.Now;
            DaDataPrevistaConsegna = DateTime.Now;
            ADataPrevistaConsegna = DateTime.Now;
        }

        /// <summary>
        /// Builds the SQL condition from the active filters. Each filter adds one clause to a
        /// packed array, and the clauses are then joined with "AND" on new lines. When
        /// bConClausolaWhere is true the first clause gets "WHERE "; when it is false every clause,
        /// including the first, starts with a newline and "AND ", so the text can be appended after
        /// an existing condition. With no active filter the result is an empty string. It can
        /// change StatiPraticaSelected*, StatiLavorazioneSelected* and
        /// StatiLavorazioneVeicSelected* as a side effect.
        /// </summary>
        public string GetSqlFilterCmd(Boolean bConClausolaWhere)
        {
            // Same packing as in Descrizione: -1 plus pre-increment fills slots from 0 upward,
            // which the final join relies on for placing "WHERE".
            var iElements = -1;

            var aFiltersList = new[]
            {
              	(string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null,
                (string) null
            };

            var sbClausola = new StringBuilder();

            #region Filtro veicolo

            // The % on both sides gives a substring match. Single quotes are doubled because, in a
            // SQL string literal, '' stands for one quote character.
            if (DescrizioneVeicolo.Length > 0)
            {
                sbClausola.Clear();
                sbClausola.Append("vei_descr LIKE '%")
                          .Append(DescrizioneVeicolo.Replace("'", "''"))
                          .Append("%' ");
                aFiltersList[++iElements] = sbClausola.ToString();
            }
            

            if (TargaVeicolo.Length > 0)
            {
                sbClausola.Clear();
                sbClausola.Append("vei_targa LIKE '%")
                          .Append(TargaVeicolo.Replace("'", "''"))
                          .Append("%' ");
                aFiltersList[++iElements] = sbClausola.ToString();
            }
            
            if (NominativoCliente.Length > 0)
            {
            	sbClausola.Clear();
                // The name match is combined with a test that cli_ass_o_cp equals one of the two
                // numbers passed as format arguments. The tabs and line breaks only lay out the
                // generated SQL text.
                sbClausola.AppendFormat("\r\n\t\t\t\t\t\t\tcli_nome LIKE '%{0}%' \r\n\t\t\t\t\t\tAND\t(\tcli_ass_o_cp = {1} \r\n\t\t\t\t\t\t\tOR\tcli_ass_o_cp = {2}) ",
                                        NominativoCliente.Replace("'", "''"), 1, 3);
                aFiltersList[++iElements] = sbClausola.ToString();
            }

            #endregion Filtro veicolo

            #region Filtro reparto

			// Index 1 requires a department code above 0, index 2 requires no code (null or 0),
			// and any higher index matches RepartiSelectedCod exactly. Index 0 or below adds
			// nothing. These conditions refer to reparti_x_tipolav, so the calling query must
			// provide that name.
			if (RepartiSelectedIndex == 1)
				aFiltersList[++iElements] = @"reparti_x_tipolav.rep_cod > 0 ";
			else if (RepartiSelectedIndex == 2)
				aFiltersList[++iElements] = @"(reparti_x_tipolav.rep_cod is null OR reparti_x_tipolav.rep_cod = 0) ";
			else if (RepartiSelectedIndex > 2)
			{
                sbClausola.Clear();
                sbClausola.Append("reparti_x_tipolav.rep_cod = ")
                          .Append(RepartiSelectedCod)
                          .Append(" ");
                aFiltersList[++iElements] = sbClausola.ToString();
            }

            #endregion Filtro reparto
            
            #region Filtro stato pratica

            // -1 means no selection; it is replaced with the pair Init uses (index 1, open case)
            // before the clause is built. These assignments go through the property setters, so
            // building the filter raises PropertyChanged and changes what Descrizione and a later
            // save show.
            if (StatiPraticaSelectedIndex == -1)
            {
                StatiPraticaSelectedString = Resources.APPSTR_PRATICA_APERTA;
                StatiPraticaSelectedIndex = 1;
            }

            // Index 0 adds no case-state clause. Any positive index compares pra_stato with the
            // selected string, not with the index.
            if (StatiPraticaSelectedIndex > 0)
            {
                sbClausola.Clear();
                sbClausola.Append("pra_stato = ")
                          .Append(StatiPraticaSelectedString.ToSqlString(true))
                          .Append(@" ");
                aFiltersList[++iElements] = sbClausola.ToString();
            }
            
            #endregion Filtro stato pratica

            #region Filtro stato lavorazione

            // Same -1 replacement as for the case state, here with the work-state pair Init uses
            // (index 2).
            if (StatiLavorazioneSelectedIndex == -1)
            {
                StatiLavorazioneSelectedString = Resources.APPSTR_LAV_IN_CORSO;
                StatiLavorazioneSelectedIndex = 2;
            }

            if (StatiLavorazioneSelectedIndex > 0)
            {
                sbClausola.Clear();
                sbClausola.Append("pra_stato_lavorazione = ")
                          .Append(StatiLavorazioneSelectedString.ToSqlString(true))
                          .Append(@" ");
                aFiltersList[++iElements] = sbClausola.ToString();
            }
            
            #endregion Filtro stato lavorazione

            #region Filtro stato lavorazione veicolo

            // Same -1 replacement for the vehicle work state, with Init's pair (index 1).
            if (StatiLavorazioneVeicSelectedIndex == -1)
            {
                StatiLavorazioneVeicSelectedString = Resources.APPSTR_DESCR_FILTRO_VEIC_LAV_IN_CORSO;
                StatiLavorazioneVeicSelectedIndex = 1;
            }

            // Only the stand-by choice adds a clause. The in-progress choice, which is Init's
            // default, adds none here even though Descrizione lists it. The clause refers to
            // INCORSO_SU_COMMESSA, which the calling query must provide.
            if (StatiLavorazioneVeicSelectedIndex > 0 && IsEnabledVeicoloConLavorazioniStandByFilter)
                aFiltersList[++iElements] = @"INCORSO_SU_COMMESSA.doc_cod IS NULL";

            #endregion Filtro stato lavorazione veicolo

            #region Filtro data entrata

            // Each period produces at most one clause on pra_data_entr. A period value that
            // matches none of the branches adds nothing.
            if (IsEnabledDataEntrataFilter)
            {
                sbClausola.Clear();
                if (PeriodoDataEntrata == PeriodoDataEntrataTypes.SceltaUtente)
                {
                    // A user-chosen range needs both dates; if either is null, no clause is added
                    // for the entry date.
                    if (DaDataEntrata.HasValue && ADataEntrata.HasValue)
                    {
                        sbClausola.Append("pra_data_entr BETWEEN ")
                                  .Append(DaDataEntrata.Value.ToHourStartSqlString())
                                  .Append(" ")
                                  .Append("AND ")
                                  .Append(ADataEntrata.Value.To23e59e59SqlString())
                                  .Append(" ");
                        aFiltersList[++iElements] = sbClausola.ToString();
                    }
                }
                else if (PeriodoDataEntrata == PeriodoDataEntrataTypes.Oggi)
                {
                    // Compares for equality with today's date string, unlike the other periods,
                    // which use a BETWEEN range.
                    sbClausola.Append("pra_data_entr = ")
                              .Append(DateTime.Now.ToIso8601BasicFormatDateString(true))
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataEntrata == PeriodoDataEntrataTypes.NegliUltimi2Giorni)
                {
                    // One day back, so the range covers yesterday and today: two calendar days
                    // ending at the end of today.
                    var tsLastXDaysStart = new TimeSpan(1,0,0,0);
                    sbClausola.Append("pra_data_entr BETWEEN ")
                              .Append(DateTime.Now.Subtract(tsLastXDaysStart).ToHourStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataEntrata == PeriodoDataEntrataTypes.InQuestaSettimana)
                {
                    // DayOfWeek counts Sunday as 0, so Monday gives 0 days back and Wednesday (3)
                    // gives 2. Sunday is forced to 6 so that the week still starts on the previous
                    // Monday.
                    var eThisDayOfWeek = DateTime.Now.DayOfWeek;
                    var iDaysFromMonday = ((int)eThisDayOfWeek - 1);
                    if (eThisDayOfWeek == DayOfWeek.Sunday) iDaysFromMonday = 6;
                    var tsLastXDaysStart = new TimeSpan(iDaysFromMonday,0,0,0);
                    sbClausola.Append("pra_data_entr BETWEEN ")
                              .Append(DateTime.Now.Subtract(tsLastXDaysStart).ToHourStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataEntrata == PeriodoDataEntrataTypes.NelMeseCorrente)
                {
                    sbClausola.Append("pra_data_entr BETWEEN ")
                              .Append(DateTime.Now.ToThisMonthStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataEntrata == PeriodoDataEntrataTypes.DalMeseScorso)
                {
                    // Steps back one month, wrapping January to December of the previous year. For
                    // example, any day in January of year Y starts the range at 1 December of Y-1.
                    var iStartYear = DateTime.Now.Year;
                    var iStartMonth = DateTime.Now.Month - 1;
                    if (DateTime.Now.Month == 1)
                    {
                        iStartYear--;
                        iStartMonth = 12;
                    }
                    var dtLastMonthStartDate = new DateTime(iStartYear, iStartMonth, 1);
                    sbClausola.Append("pra_data_entr BETWEEN ")
                              .Append(dtLastMonthStartDate.ToThisMonthStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
            }

            #endregion Filtro data entrata

            #region Filtro data prevista consegna

            // Same structure for pra_data_prevista_cons. Apart from the user-chosen range, the
            // ranges run forward from the current time instead of backward.
            if (IsEnabledDataPrevistaConsegnaFilter)
            {
                sbClausola.Clear();
                if (PeriodoDataPrevistaConsegna == PeriodoDataConsegnaTypes.SceltaUtente)
                {
                    if (DaDataPrevistaConsegna.HasValue && ADataPrevistaConsegna.HasValue)
                    {
                        sbClausola.Append("pra_data_prevista_cons BETWEEN ")
                                  .Append(DaDataPrevistaConsegna.Value.ToHourStartSqlString())
                                  .Append(" ")
                                  .Append("AND ")
                                  .Append(ADataPrevistaConsegna.Value.To23e59e59SqlString())
                                  .Append(" ");
                        aFiltersList[++iElements] = sbClausola.ToString();
                    }
                }
                else if (PeriodoDataPrevistaConsegna == PeriodoDataConsegnaTypes.EntroOggi)
                {
                    // "By today" is an equality test on today's date string, not a range from some
                    // earlier date.
                    sbClausola.Append("pra_data_prevista_cons = ")
                              .Append(DateTime.Now.ToIso8601BasicFormatDateString(true))
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataPrevistaConsegna == PeriodoDataConsegnaTypes.Entro2Giorni)
                {
                    // Runs from now to the end of tomorrow.
                    sbClausola.Append("pra_data_prevista_cons BETWEEN ")
                              .Append(DateTime.Now.ToHourStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.AddDays(1).To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataPrevistaConsegna == PeriodoDataConsegnaTypes.EntroQuestaSettimana)
                {
                    // The range ends on Saturday: Wednesday (3) adds 3 days, and Saturday adds 0.
                    // Sunday keeps 0, so on a Sunday the range ends the same day.
                    var eThisDayOfWeek = DateTime.Now.DayOfWeek;
                    var iDaysToSaturday = 0;
                    if (eThisDayOfWeek != DayOfWeek.Sunday) iDaysToSaturday = 6 - ((int)eThisDayOfWeek);
                    sbClausola.Append("pra_data_prevista_cons BETWEEN ")
                              .Append(DateTime.Now.ToHourStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.AddDays(iDaysToSaturday).To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
                else if (PeriodoDataPrevistaConsegna == PeriodoDataConsegnaTypes.EntroLaProssimaSettimana)
                {
                    // The range ends on next week's Saturday: Wednesday gives 3+7=10 days and
                    // Saturday gives 7. On a Sunday it is 6, which reaches the coming Saturday.
                    var eThisDayOfWeek = DateTime.Now.DayOfWeek;
                    var iDaysToSaturday = 6;
                    if (eThisDayOfWeek != DayOfWeek.Sunday)
                    {
                        iDaysToSaturday = 6 - ((int) eThisDayOfWeek);
                        iDaysToSaturday += 7;
                    }
                    sbClausola.Append("pra_data_prevista_cons BETWEEN ")
                              .Append(DateTime.Now.ToHourStartSqlString())
                              .Append(" ")
                              .Append("AND ")
                              .Append(DateTime.Now.AddDays(iDaysToSaturday).To23e59e59SqlString())
                              .Append(" ");
                    aFiltersList[++iElements] = sbClausola.ToString();
                }
            }

            #endregion Filtro data prevista consegna

            // Because clauses are packed from slot 0, "i == 0" marks the first real clause. Two
            // clauses a and b with the flag set give "WHERE a" followed by a newline and "AND b".
            sbClausola.Clear();
            for (int i = 0; i < aFiltersList.Count(); i++)
            {
                if (aFiltersList[i] != null)
                {
                    sbClausola.Append((i == 0 && bConClausolaWhere) ? "WHERE " : Environment.NewLine + "AND ");
                    sbClausola.Append(aFiltersList[i]);
                }
            }
            
            return sbClausola.ToString();
        }

        /// <summary>
        /// Always returns an instance, with ObjectFileName set to the given path. When the file is
        /// missing or cannot be deserialized, the result holds the Init defaults, and sbResMsg is
        /// left unchanged for those two cases. Other failures append the exception message to
        /// sbResMsg and also return defaults.
        /// </summary>
        public static FiltriLavorazioni LoadState(string strInputFileName, StringBuilder sbResMsg)
        {
            var bRes = false;

            FiltriLavorazioni filtriLavoro = null;

            // The catch clauses must list derived exceptions before their bases:
            // ArgumentNullException and ArgumentOutOfRangeException before ArgumentException, and
            // PathTooLongException, DirectoryNotFoundException and FileNotFoundException before
            // IOException. Otherwise the code would not compile.
            try
            {
                using (Stream stream = File.Open(strInputFileName, FileMode.Open))
                {
                    // The two enum types are passed as known types so the serializer can handle
                    // the period values stored with the object, and the same list is used in
                    // SaveState.
                    var serializer = new DataContractSerializer(typeof(FiltriLavorazioni),
                                                                new[] { typeof(PeriodoDataEntrataTypes), typeof(PeriodoDataConsegnaTypes) });
                    filtriLavoro = (FiltriLavorazioni)serializer.ReadObject(stream);
                }
                // Reached only when ReadObject completed; any caught exception leaves bRes false
                // and triggers the default instance below.
                bRes = true;
            }
            catch (ArgumentNullException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (ArgumentOutOfRangeException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (ArgumentException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (PathTooLongException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (DirectoryNotFoundException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (FileNotFoundException)
            {
            }
            catch (SerializationException)
            {
            }
            catch (IOException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (NotSupportedException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                sbResMsg.Append(e.Message);
            }
            
            if (bRes == false)
            {
                filtriLavoro = new FiltriLavorazioni();
            }

            // The path is recorded so that a later SaveState call, which takes no file name,
            // writes back to the same file.
            if (filtriLavoro != null) filtriLavoro.ObjectFileName = strInputFileName;

            return filtriLavoro;
        }

        /// <summary>
        /// Writes this object to ObjectFileName and returns true on success. On any of the caught
        /// failures it returns false and appends the message to sbResMsg, so the caller must supply
        /// a non-null builder.
        /// </summary>
        public Boolean SaveState(StringBuilder sbResMsg)
        {
            var bRes = false;

            try
            {
                // FileMode.Create creates the file or truncates an existing one. A null
                // ObjectFileName, as on an instance not obtained from LoadState, ends in a caught
                // exception and a false result.
                using (Stream stream = File.Open(ObjectFileName, FileMode.Create))
                {
                    var serializer = new DataContractSerializer(typeof(FiltriLavorazioni),
                                                                new[] { typeof(PeriodoDataEntrataTypes), typeof(PeriodoDataConsegnaTypes) });
                    serializer.WriteObject(stream, this);
                }
                bRes = true;
            }
            catch (ArgumentNullException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (ArgumentOutOfRangeException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (ArgumentException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (PathTooLongException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (DirectoryNotFoundException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (FileNotFoundException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (SerializationException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (IOException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (NotSupportedException e)
            {
                sbResMsg.Append(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                sbResMsg.Append(e.Message);
            }
            
            return bRes;
        }

        #endregion Public methods

        #region ISerializable implementation

        /// <summary>
        /// Writes the same keys the serialization constructor reads back; any key added or renamed
        /// here must be changed there too, or loading falls back to Init.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // Without an info object nothing is written, and this instance's own filters are reset
            // to the Init defaults instead.
            if (info == null)
            {
                Init();
                return;
            }
            try
            {
            	info.AddValue("DescrizioneVeicolo", DescrizioneVeicolo);
                info.AddValue("TargaVeicolo", TargaVeicolo);
                info.AddValue("NominativoCliente", NominativoCliente);
            	
                info.AddValue("RepartiSelectedIndex", RepartiSelectedIndex);
                info.AddValue("RepartiSelectedCod", RepartiSelectedCod);
                info.AddValue("RepartiSelectedString", RepartiSelectedString);

                info.AddValue("StatiPraticaSelectedIndex", StatiPraticaSelectedIndex);
                info.AddValue("StatiPraticaSelectedString", StatiPraticaSelectedString);

                info.AddValue("StatiLavorazioneSelectedIndex", StatiLavorazioneSelectedIndex);
                info.AddValue("StatiLavorazioneSelectedString", StatiLavorazioneSelectedString);

                info.AddValue("StatiLavorazioneVeicSelectedIndex", StatiLavorazioneVeicSelectedIndex);
                info.AddValue("StatiLavorazioneVeicSelectedString", StatiLavorazioneVeicSelectedString);

                info.AddValue("IsEnabledDataEntrataFilter", IsEnabledDataEntrataFilter);
                info.AddValue("IsEnabledDataPrevistaConsegnaFilter", IsEnabledDataPrevistaConsegnaFilter);

                info.AddValue("PeriodoDataEntrata", PeriodoDataEntrata);
                info.AddValue("PeriodoDataPrevistaConsegna", PeriodoDataPrevistaConsegna);

                info.AddValue("DaDataEntrata", DaDataEntrata);
                info.AddValue("ADataEntrata", ADataEntrata);
                info.AddValue("DaDataPrevistaConsegna", DaDataPrevistaConsegna);
                info.AddValue("ADataPrevistaConsegna", ADataPrevistaConsegna);
            }
            catch (SerializationException)
            {
                Init();
            }
            catch (ArgumentNullException)
            {
                Init();
            }
        }

        #endregion ISerializable implementation
    }
}
