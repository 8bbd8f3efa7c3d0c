using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

using DRAROTEC.Common.IO;
using DRAROTEC.Common.Sys;

using DRAROTEC.Data;
using DRAROTEC.Data.Text;
using DRAROTEC.Cryptography;


namespace DRAROTEC.Touch.Data
{
    using DRAROTEC.Touch.Resources.Properties;

    public class CStatoLavorazione : TouchItemBase
    {
        #region Variabili Membro
        StatiLavorazioneTypes m_enumStatoLavorazione;
        private string m_strDescrizione;
        #endregion

        #region Costruttori

        /// <summary>
        /// Costruttore di default
        /// </summary>
        public CStatoLavorazione()
        {
            m_strDescrizione = "";
            // Set through the property so the initial state is Nessuno even though the field has
            // no initializer of its own.
            StatoLavorazione = StatiLavorazioneTypes.Nessuno;
        }
        #endregion

        #region Proprietà

        /// <summary>
        /// Descrizione della attività
        /// </summary>
        public string Descrizione { get { return m_strDescrizione; } set { if (m_strDescrizione != value) { m_strDescrizione = value; } } }
        
        /// <summary>
        /// Stato della lavorazione
        /// </summary>
        public StatiLavorazioneTypes StatoLavorazione { get { return m_enumStatoLavorazione; } set { if (m_enumStatoLavorazione != value) { m_enumStatoLavorazione = value; } } }

        #endregion

        #region Metodi

        /// <summary>
        /// Imposta i valori degli attributi di questo oggettoautente leggendoli dalla riga creata dal database
        /// </summary>
        /// <param name="DATAREADER">DataReader sul quale è stato appena eseguito il metodo Read</param>
        /// <param name="sbRes">contenitore di messaggi</param>
        /// <returns>True se l'operazione è riuscita, false altrimenti</returns>
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            bool bRes = false;
            int ord = 0;

            try
            {
                // When the column is not valid the method still returns true, leaving the empty
                // description and Nessuno state.
                if (DATAREADER.IsValidColumn("statlav_descr", out ord, true))
                {
                    Descrizione = DATAREADER.GetString(ord);

                    // The state is derived from the description text, so a description with no
                    // matching enum description leaves the result up to DescriptionToEnum; the
                    // state is only recomputed when the column is valid, otherwise it stays at
                    // Nessuno from the constructor.
                    StatoLavorazione = Descrizione.DescriptionToEnum<StatiLavorazioneTypes>();
                }

                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(Resources.USRMSGTXT_NO_LOAD_STATI_PRA).AppendLine().Append(exc.Message);
            }

            return bRes;
        }

        public static string GetLoadSqlCmd()
        {
            // Default states come first (descending on the flag), then alphabetical by
            // description, so the first row read is a default state when one exists. Only the
            // description is selected, so GetData has nothing else to read.
            return "SELECT statlav_descr FROM stati_lavorazione ORDER BY statlav_predefinito DESC, statlav_descr ASC";
        }
        #endregion
    }
}
