/*
 * Two record types carry an operator's time data between the database and the touch client.
 * OraPresenza holds one day's entry and exit time, with hours and minutes kept as separate bytes,
 * and OraAzienda holds one day's hours and minutes. GetData fills an object from the current row
 * of a DbDataReader, copying only the columns the reader reports as valid, and returns false with
 * a message on a cast failure. GetSqlInsertCmd turns the object into INSERT statement text.
 * Neither insert includes the progressive key column, so a value read into Progressivo is never
 * written back.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;

using DRAROTEC.Common.Sys;
using DRAROTEC.Data;


namespace DRAROTEC.Touch.Data
{
    using DRAROTEC.Touch.Resources.Properties;

    #region OraPresenza
    /// <summary>
    /// Classe rappresentante le timbrature dell'operaio
    /// </summary>
    public class OraPresenza : TouchItemBase
    {
        #region Variabili Membro

        /// <summary>
        /// Fields share the names of the ore_presenza columns they are read from. Hours and minutes
        /// are nullable bytes, so each can hold 0 to 255, and no code here checks that an hour is
        /// under 24 or a minute under 60.
        /// </summary>
        private int orepre_prog;
        private DateTime? orepre_data;
        private Byte? orepre_ora_entrata;
        private Byte? orepre_min_entrata;
        private Byte? orepre_ora_uscita;
        private Byte? orepre_min_uscita;
        private int ope_key;
        private Data.CausaliOrePresenza cauorepre_cod;
        #endregion

        #region Costruttori

        /// <summary>
        /// Costruisce una OraPresenza inizializzando le variabili membro ai valori di default
        /// </summary>
        public OraPresenza()
        {
            // The time parts start at 0 rather than null, while the date starts null, so a row
            // lacking one of those columns leaves 0 in that part.
            orepre_prog = 0;
            orepre_data = null;
            orepre_ora_entrata = 0;
            orepre_min_entrata = 0;
            orepre_ora_uscita = 0;
            orepre_min_uscita = 0;
            ope_key = 0;
            cauorepre_cod = Data.CausaliOrePresenza.Lavoro;
        }

        #endregion

        #region Proprietà/Campi

        public int Progressivo
        {
            get { return orepre_prog; }
            set { orepre_prog = value; }
        }
        
        public int OpeKey
        {
            get { return ope_key; }
            set { ope_key = value; }
        }

        public DateTime? DataTimbrature
        {
            get { return orepre_data; }
            set { orepre_data = value; }
        }

        public Byte? OraEntrata
        {
            get { return orepre_ora_entrata; }
            set { orepre_ora_entrata = value; }
        }

        public Byte? MinEntrata
        {
            get { return orepre_min_entrata; }
            set { orepre_min_entrata = value; }
        }

        public Byte? OraUscita
        {
            get { return orepre_ora_uscita; }
            set { orepre_ora_uscita = value; }
        }

        public Byte? MinUscita
        {
            get { return orepre_min_uscita; }
            set { orepre_min_uscita = value; }
        }

        #endregion

        #region Metodi

        /// <summary>
        /// Restituisce il comando sql per l'inserimento di this nel db centrale
        /// </summary>
        /// <remarks>
        /// Nuova riga con chiave progressiva.
        /// </remarks>
        /// <returns></returns>
        public string GetSqlInsertCmd()
        {
            StringBuilder sbIns = new StringBuilder();
            // Values are appended in the same order as the column list: date, entry hour, entry
            // minute, exit hour, exit minute, operator key. Adding or moving a column means
            // changing both lists together.
            sbIns.Append("INSERT INTO ore_presenza (orepre_data, orepre_ora_entrata, orepre_min_entrata, orepre_ora_uscita, orepre_min_uscita, ope_key) VALUES (")
                .Append(DataTimbrature.ToIso8601BasicFormatDateString(true))
                .Append(", ")
                .Append(OraEntrata.ToSql())
                .Append(", ")
                .Append(MinEntrata.ToSql())
                .Append(", ")
                .Append(OraUscita.ToSql())
                .Append(", ")
                .Append(MinUscita.ToSql())
                .Append(", ")
                .Append(OpeKey.ToString())
                .Append(")");

            return sbIns.ToString();
        }

        /// <summary>
        /// Expects the reader to be already positioned on a row. Fields are assigned one after
        /// another, so if a later column throws InvalidCastException, the earlier fields keep their
        /// new values. This can happen, for example, when GetByte meets a column whose stored type
        /// is not a byte. In that case the method returns false and appends the resource message
        /// plus the exception text to sbRes. Any other exception type is not caught here and
        /// reaches the caller.
        /// </summary>
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            bool bRes = false;
            int ord = 0;

            try
            {
                // The key column uses the two-argument IsValidColumn, while the other columns pass
                // true. Whenever a column is not valid, the matching field keeps its current
                // value.
                if (DATAREADER.IsValidColumn("orepre_prog", out ord))
                {
                    Progressivo = DATAREADER.GetInt32(ord);
                }

                if (DATAREADER.IsValidColumn("orepre_data", out ord, true))
                {
                    // Once a date has been read, GetData has no path that sets it back to null.
                    orepre_data = DATAREADER.GetDateTime(ord);
                }

                if (DATAREADER.IsValidColumn("orepre_ora_entrata", out ord, true))
                {
                    orepre_ora_entrata = DATAREADER.GetByte(ord);
                }

                if (DATAREADER.IsValidColumn("orepre_min_entrata", out ord, true))
                {
                    orepre_min_entrata = DATAREADER.GetByte(ord);
                }

                if (DATAREADER.IsValidColumn("orepre_ora_uscita", out ord, true))
                {
                    orepre_ora_uscita = DATAREADER.GetByte(ord);
                }

                if (DATAREADER.IsValidColumn("orepre_min_uscita", out ord, true))
                {
                    orepre_min_uscita = DATAREADER.GetByte(ord);
                }

                if (DATAREADER.IsValidColumn("ope_key", out ord, true))
                {
                    ope_key = DATAREADER.GetInt32(ord);
                }

                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(Resources.USRMSGTXT_NO_LOAD_OREPRE).AppendLine().Append(exc.Message);
            }

            return bRes;
        }
        #endregion
    }

    #endregion

    #region OraAzienda
    /// <summary>
    /// Holds one worked-time record for an operator on a date as whole hours plus minutes. It
    /// follows the same read and insert pattern as OraPresenza, against the ore_azienda table.
    /// </summary>
    public class OraAzienda : TouchItemBase
    {
        #region Variabili Membro

        private int oreazi_prog;
        private DateTime? oreazi_data;
        private Byte? oreazi_ore;
        private Byte? oreazi_min;
        private int ope_key;

        #endregion

        #region Costruttori

        /// <summary>
        /// Costruisce una Ora inizializzando le variabili membro ai valori di default
        /// </summary>
        public OraAzienda()
        {
            // As in OraPresenza, hours and minutes start at 0 and the date starts null.
            oreazi_prog = 0;
            oreazi_data = null;
            oreazi_ore = 0;
            oreazi_min = 0;
            ope_key = 0;
        }

        #endregion

        #region Proprietà/Campi
        /// <summary>
        /// Numero progressivo assegnato al record al momento dell'inserimento in SQL Server
        /// </summary>
        public int Progressivo
        {
            get { return oreazi_prog; }
            set { oreazi_prog = value; }
        }

        public int OpeKey
        {
            get { return ope_key; }
            set { ope_key = value; }
        }

        public DateTime? DataTimbrature
        {
            get { return oreazi_data; }
            set { oreazi_data = value; }
        }

        public Byte? Ore
        {
            get { return oreazi_ore; }
            set { oreazi_ore = value; }
        }

        public Byte? Minuti
        {
            get { return oreazi_min; }
            set { oreazi_min = value; }
        }

        #endregion

        #region Metodi

        /// <summary>
        /// Restituisce il comando sql per l'inserimento di this nel db centrale
        /// </summary>
        /// <remarks>
        /// Nuova riga con chiave progressiva.
        /// </remarks>
        /// <returns></returns>
        public string GetSqlInsertCmd()
        {
            StringBuilder sbIns = new StringBuilder();
            // The column list and the appended values must stay in step: date, hours, minutes,
            // operator key. oreazi_prog is left out, matching the remark that the row gets a
            // progressive key.
            sbIns.Append("INSERT INTO ore_azienda (oreazi_data, oreazi_ore, oreazi_min, ope_key) VALUES (")
                .Append(DataTimbrature.ToIso8601BasicFormatDateString(true))
                .Append(", ")
                .Append(Ore.ToSql())
                .Append(", ")
                .Append(Minuti.ToSql())
                .Append(", ")
                .Append(OpeKey.ToString())
                .Append(")");

            return sbIns.ToString();
        }

        /// <summary>
        /// Same contract as OraPresenza.GetData: the reader is already on a row, only
        /// InvalidCastException is caught, and fields set before a failing column stay changed.
        /// Here the key goes straight into oreazi_prog rather than through Progressivo, which has
        /// the same effect because that setter only assigns.
        /// </summary>
        public bool GetData(DbDataReader DATAREADER, StringBuilder sbRes)
        {
            bool bRes = false;
            int ord = 0;

            try
            {
                if(DATAREADER.IsValidColumn("oreazi_prog", out ord))
                {
                    oreazi_prog = DATAREADER.GetInt32(ord);
                }

                if (DATAREADER.IsValidColumn("oreazi_data", out ord, true))
                {
                    oreazi_data = DATAREADER.GetDateTime(ord);
                }

                if (DATAREADER.IsValidColumn("oreazi_ore", out ord, true))
                {
                    oreazi_ore = DATAREADER.GetByte(ord);
                }

                if (DATAREADER.IsValidColumn("oreazi_min", out ord, true))
                {
                    oreazi_min = DATAREADER.GetByte(ord);
                }

                if (DATAREADER.IsValidColumn("ope_key", out ord, true))
                {
                    ope_key = DATAREADER.GetInt32(ord);
                }
                
                bRes = true;
            }
            catch (InvalidCastException exc)
            {
                sbRes.Append(Resources.USRMSGTXT_NO_LOAD_OREAZI).AppendLine().Append(exc.Message);
            }

            return bRes;
        }

        #endregion
    }

    #endregion
}
