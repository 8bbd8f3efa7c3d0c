/*
 * Loads order lines, header history and pratica history into a Commessa, sorts cached lists by
 * association status, and answers yes/no questions about terminals, operai, mansioni, departments,
 * badge clockings and pratica states. Most checks build SQL text, run a COUNT(*) through
 * m_DbHandler.ExecSqlCmnd as a scalar, and treat a value above zero as true. A returned -1 is
 * treated as a read failure, and a message is inserted at the start of the shared sbResMsg. The
 * loaders read through DAL.Oltre and fill properties on the Commessa they receive, so the caller
 * inspects that object after a true result. Badge checks choose their day filter by operating
 * mode: external mode matches today's calendar date, while other modes compare dates truncated to
 * midnight, add yesterday when Turni24Ore is enabled, and also require bad_stato = 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DRAROTEC.Common;
using DRAROTEC.Common.Sys;
using DRAROTEC.Data;
using DRAROTEC.Touch.Managers;
using DRAROTEC.Touch.Resources;

namespace DRAROTEC.Touch.Data
{

    public partial class HandleData : INotifyPropertyChanged
    {
        #region VOCI_ORDINI_RIC
        /// <summary>
        /// Rebuilds COMMESSA.VociOrdiniRicambi from the order lines whose document belongs to the
        /// commessa's pratica. It returns true when a reader was obtained, even if it has no rows.
        /// It returns false on a null COMMESSA, a null reader or a SqlException.
        /// </summary>
        public bool LoadVociOrdiniRicambi
        (
            Commessa COMMESSA,
            StringBuilder sbResMsg
        )
        {
            // A null COMMESSA returns false without writing anything to sbResMsg.
            if (COMMESSA == null)
                return false;

            // Starts true but is overwritten as soon as the reader is obtained, so the initial
            // value only matters if the call throws something other than SqlException.
            bool bResult = true;

            // The list is cleared before the query runs, so after a failure it is empty or holds
            // only the rows read before the failure, never stale data from an earlier load.
            COMMESSA.VociOrdiniRicambi.Clear();

            // The derived table PRADOCS restricts documents to the pratica code passed in {0},
            // formatted by ToSqlString. Order lines are matched to those documents by type, number
            // and date. DATEADD(DAY, DATEDIFF(DAY, 0, x), 0) drops the time part, so 14:35 and
            // 09:10 on the same day both become that day's midnight and match. The LEFT JOIN keeps
            // orders with no supplier; forn_rag_soc is then NULL.
            string _sSql = string.Format
                (
                " \r\n" +
                "\t\t\tSELECT \r\n" +
                "\t\t\t\tvocord_cod, vocord_stato, vocord_descr, vocord_cod_costr, vocord_qta, vocord_prezzo, vocord_sconto_perc, vocord_prezzo_scontato, vocord_data_prevista_cons, vocord_data_effettiva_cons\r\n" +
                "\t\t\t\t, ordini.ord_cod, ordini.ord_row_ver, DATALENGTH(ordini.ord_row_ver) AS ord_row_ver_size, ordini.ord_numero, ordini.ord_data, ord_stato, fornitori.forn_rag_soc \r\n" +
                "\t\t\t\tFROM voci_ordini \r\n" +
                "\t\t\t\tINNER JOIN\r\n" +
                "\t\t\t\t(\r\n" +
                "\t\t\t\t\tSELECT documenti.doc_tipo, documenti.doc_numero, documenti.doc_data\r\n" +
                "\t\t\t\t\t\tFROM documenti\r\n" +
                "\t\t\t\t\t\tINNER JOIN pratiche\r\n" +
                "\t\t\t\t\t\t\tON\t(\tdocumenti.pra_cod = pratiche.pra_cod\r\n" +
                "\t\t\t\t\t\t\t\tAND\tpratiche.pra_cod = {0})\r\n" +
                "\t\t\t\t) AS PRADOCS\r\n" +
                "\t\t\t\t\tON (\tvocord_doc_tipo = PRADOCS.doc_tipo\r\n" +
                "\t\t\t\t\t\tAND\tvocord_doc_numero = PRADOCS.doc_numero\r\n" +
                "\t\t\t\t\t\tAND DATEADD(DAY, DATEDIFF(DAY, 0, vocord_doc_data), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, PRADOCS.doc_data), 0)) -- Data completa (senza time) \r\n" +
                "\t\t\t\tINNER JOIN ordini\r\n" +
                "\t\t\t\t\tON\tvoci_ordini.ord_cod = ordini.ord_cod\r\n" +
                "\t\t\t\tLEFT JOIN fornitori\r\n" +
                "\t\t\t\t\tON\tordini.forn_cod = fornitori.forn_cod\r\n" +
                "\t\t\t", COMMESSA.PraCod.ToSqlString(true)
                );


            try
            {
                // SingleResult asks for only the first result set. The resource string describing
                // the table is passed to the DAL together with sbResMsg.
                using (SqlDataReader readerData = DAL.Oltre.ExecuteReader(_sSql, sbResMsg, Resources.Properties.Resources.APPSTR_BO_DESCR_VOCI_ORDINI, CommandBehavior.SingleResult))
                {
                    // A null reader counts as failure. A reader with no rows counts as success and
                    // leaves the list empty.
                    bResult = (readerData != null);
                    if (readerData != null && readerData.HasRows)
                    {
                        while (readerData.Read())
                        {
                            VoceOrdineRicambi VOCORD = new VoceOrdineRicambi();
                            // A row that GetData rejects stops the loop. Rows already added stay
                            // in the list, and bResult is not changed by this.
                            if (!VOCORD.GetData(readerData, sbResMsg))
                                break;
                            COMMESSA.VociOrdiniRicambi.Add(VOCORD);
                        }
                    }
                }

                if (!bResult)
                {
                    // Appended after a line break, so it follows any text the DAL already wrote.
                    sbResMsg.AppendLine().Append(Resources.Properties.Resources.USRMSGTXT_NO_LOAD_VOCEORDRIC);
                }
            }
            catch (SqlException ex)
            {
                // The formatted read-failure text names the table, and the driver's message
                // follows on a new line.
                bResult = false;
                sbResMsg.Append(string.Format(Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED, Resources.Properties.Resources.APPSTR_BO_DESCR_VOCI_ORDINI)).AppendLine().Append(ex.Message);
            }

            return bResult;
        }
        #endregion VOCI_ORDINI_RIC

        #region HEADER_HISTORY
        /// <summary>
        /// Runs p_load_header_history_data for the commessa's pratica and hands the first row to
        /// COMMESSA.GetDataHeaderHistory. The result is true when the procedure returned a reader,
        /// whether or not it had rows.
        /// </summary>
        public bool LoadHeaderHistoryData
        (
            Commessa COMMESSA,
            StringBuilder sbResMsg
        )
        {
            // A null COMMESSA returns false with no message.
            if (COMMESSA == null)
                return false;

            bool bResult = false;

            Guid Pracod = Guid.Empty;

            // An empty PraCod sends Guid.Empty to the procedure. A non-empty PraCod must be GUID
            // text, or the Guid constructor throws FormatException out of this method.
            if (COMMESSA.PraCod.Length > 0)
            {
                Pracod = new Guid(COMMESSA.PraCod);
            }

            List<SqlParameter> _CollSPParams = new List<SqlParameter>();

            SqlParameter _Pracod = new SqlParameter()
            {
                ParameterName = "@PraCod",
                DbType = DbType.Guid,
                Size = 36,
                Direction = ParameterDirection.Input,
                Value = Pracod
            };
            _CollSPParams.Add(_Pracod);

            // With CloseConnection, disposing the reader at the end of the using block also closes
            // the connection it ran on.
            using (SqlDataReader readerData = DAL.Oltre.ExecuteSPReader("p_load_header_history_data", _CollSPParams, sbResMsg, CommandBehavior.CloseConnection))
            {
                bResult = (readerData != null);
                if (readerData != null && readerData.HasRows)
                {
                    // Only the first row is read; any further rows from the procedure are ignored.
                    readerData.Read();
                    COMMESSA.GetDataHeaderHistory(readerData, sbResMsg);
                }
            }

            if (!bResult)
            {
                // Inserted at position 0 so this headline comes before whatever the DAL appended
                // while failing.
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_LOAD_PRATICA_HISTORY_FAILED + Environment.NewLine);
            }

            return bResult;
        }
        #endregion HEADER_HISTORY

        #region PRATICA_HISTORY
        /// <summary>
        /// Runs p_load_pratica_history and copies every returned row into a DataTable whose columns
        /// mirror the reader's schema. The table is stored in COMMESSA.PraticaHistoryQueryResult
        /// only when a reader was obtained.
        /// </summary>
        public bool LoadPraticaHistory
        (
            Commessa COMMESSA,
            StringBuilder sbResMsg
        )
        {
            // A null COMMESSA returns false with no message.
            if (COMMESSA == null)
                return false;

            bool bResult = false;

            Guid Pracod = Guid.Empty;

            // Same rule as the header load: an empty PraCod becomes Guid.Empty, and any other
            // value must parse as a GUID.
            if (COMMESSA.PraCod.Length > 0)
            {
                Pracod = new Guid(COMMESSA.PraCod);
            }

            // If the procedure returns no rows, this empty table with no columns is what gets
            // stored on the commessa.
            DataTable dt = new DataTable();

            List<SqlParameter> _CollSPParams = new List<SqlParameter>();

            SqlParameter _Pracod = new SqlParameter()
            {
                ParameterName = "@PraCod",
                DbType = DbType.Guid,
                Size = 36,
                Direction = ParameterDirection.Input,
                Value = Pracod
            };
            _CollSPParams.Add(_Pracod);

            using (SqlDataReader readerData = DAL.Oltre.ExecuteSPReader("p_load_pratica_history", _CollSPParams, sbResMsg, CommandBehavior.CloseConnection))
            {
                bResult = (readerData != null);

                if (readerData != null && readerData.HasRows)
                {
                    while (readerData.Read())
                    {
                        DataRow dr;
                        // The table has no rows only before the first row is added. This makes the
                        // columns get built exactly once, from the first row's reader schema.
                        if (dt.Rows.Count == 0)
                        {
                            dt = new DataTable();
                            foreach (DataRow col in readerData.GetSchemaTable().Rows)
                            {
                                // The schema's DataType value is a Type whose text is its full
                                // name, such as System.Int32. Type.GetType turns that name back
                                // into the column type.
                                dt.Columns.Add(col["ColumnName"].ToString(), Type.GetType(col["DataType"].ToString()));
                            }
                        }
                        dr = dt.NewRow();
                        // The array is sized to the table's columns. GetValues fills it in reader
                        // column order, which matches the column order built above.
                        object[] values = new object[dt.Columns.Count];
                        readerData.GetValues(values);
                        dr.ItemArray = values;
                        dt.Rows.Add(dr);
                    }
                }
            }

            if (!bResult)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_LOAD_PRATICA_HISTORY_FAILED + Environment.NewLine);
            }
            else
            {
                // On failure the previous PraticaHistoryQueryResult is left untouched.
                COMMESSA.PraticaHistoryQueryResult = dt;
            }


            return bResult;
        }
        #endregion PRATICA_HISTORY

        #region "Ordinamento Commesse / Mansioni / Opeari per presenza di associazioni corrispondenze"
        /// <summary>
        /// OrderByDescending on a bool puts entries with HaCorrispondenze true before false. The
        /// sort is stable, so each group keeps its original relative order. A new list is returned
        /// and AttivitaOperaiList is not reordered.
        /// </summary>
        public CAttivitaOperaiList GetMansioniOrderedByCorrStatus()
        {
            List<AttivitaOperai> mansioni = AttivitaOperaiList.OrderByDescending(att => att.HaCorrispondenze).ToList();
            return new CAttivitaOperaiList(mansioni);   // Riordinata
        }

        /// <summary>
        /// Same ordering as for mansioni: operai with associations come first, and the original
        /// order is kept within each group in a new Operai object.
        /// </summary>
        public Operai GetOperaiOrderedByCorrStatus()
        {
            List<Operaio2> dipl = OperaiList.OrderByDescending(ope => ope.HaCorrispondenze).ToList();
            return new Operai(dipl); // Riordinata
        }

        /// <summary>
        /// Builds the new Commesse with the source's GetSqlDefaultOrd value, so only the in-memory
        /// order changes. Commesse with associations come first.
        /// </summary>
        public Commesse GetCommesseDaLavOrderedByCorrStatus(Commesse COMMESSE_DA_LAV)
        {
            List<Commessa> comm = COMMESSE_DA_LAV.OrderByDescending(COMMESSA => COMMESSA.HaCorrispondenze).ToList();
            return new Commesse(COMMESSE_DA_LAV.GetSqlDefaultOrd(), comm);  // Riordinata
        }

        /// <summary>
        /// Sorts ascending by CuboMagnetico with a stable sort. Ties keep their input order, and
        /// the source collection is not modified.
        /// </summary>
        public Commesse GetCommesseDaLavOrderedByCuboM(Commesse COMMESSE_DA_LAV)
        {
            List<Commessa> comm = COMMESSE_DA_LAV.OrderBy(COMMESSA => COMMESSA.CuboMagnetico).ToList();
            return new Commesse(COMMESSE_DA_LAV.GetSqlDefaultOrd(), comm);  // Riordinata
        }
        #endregion "Ordinamento Commesse / Mansioni / Opeari per presenza di associazioni corrispondenze"

        #region Terminali
        public bool ExistTerminali()
        {
            return Terminali.Count > 0;
        }
        /// <summary>
        /// Scans Terminali in index order and returns true at the first terminal in external
        /// operating mode.
        /// </summary>
        public bool AlmenoUnTerminaleInModalitaEsterna()
        {
            bool bResult = false;

            for (int i = 0; i < Terminali.Count; i++)
            {
                // A null entry ends the scan, so terminals after it are never examined and cannot
                // make the result true.
                if (Terminali[i] == null)
                    break;
                if (Terminali[i].IsModalitaOperativaEsterna)
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }
        /// <summary>
        /// Controlla se l'id passato è associato a un terminale
        /// </summary>
        public bool ExistIdTerminale
        (
            SqlConnection TOUCHDBCONN,
            byte byIdTerminale,
            StringBuilder sbResMsg
        )
        {
            // Works only on a connection the caller has already opened. A null or non-open
            // connection returns false without a message, which looks the same as an unknown id.
            bool bResult = false;

            if (TOUCHDBCONN == null || TOUCHDBCONN.State != ConnectionState.Open)
                return bResult;

            StringBuilder sbSQLCmnd = new StringBuilder();

            // The byte id is appended as decimal text, for example 7 gives "t_id = 7".
            sbSQLCmnd.Append("SELECT COUNT(*) FROM terminali WHERE t_id = ").Append(byIdTerminale);

            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg, null, TOUCHDBCONN, true);
            // Zero matching rows gives false. -1 from ExecSqlCmnd is also not above zero, so a
            // failed read returns false too, but with a message.
            bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);
            }

            return bResult;
        }
        // Verifica se almeno un terminale usa difinizioni analitiche
        public bool ExistAlmenoUnTerminaleCheUsaDiffAnalitiche(StringBuilder sbResMsg)
        {
            // Unlike ExistIdTerminale, this method fetches its own connection from m_DbHandler and
            // reports USRMSGTXT_NO_CONN when it is not open.
            bool bResult = false;

            SqlConnection TOUCHDBCONN = m_DbHandler.GetTouchDbConn();
            if (TOUCHDBCONN == null || TOUCHDBCONN.State != ConnectionState.Open)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_NO_CONN);
                return bResult;
            }

            StringBuilder sbSQLCmnd = new StringBuilder();

            // A terminal counts if either association flag, operaio–mansione or
            // operaio–lavorazione, is set, because the two are joined with OR.
            sbSQLCmnd
                .Append("SELECT COUNT(*) FROM terminali ")
                .Append("WHERE t_abilita_associazioni_term_ope_man = 1 ")
                .Append("OR    t_abilita_associazioni_term_ope_lav = 1 ");

            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg, null, TOUCHDBCONN, true);
            bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);
            }

            return bResult;
        }
        #endregion

        #region ANAGRAFICA MANSIONI
        /// <summary>
        /// Counts operai with the given ope_key, using the ExecSqlCmnd overload without an explicit
        /// connection. -1 means a failed read and adds a message while returning false.
        /// </summary>
        public bool ExistOpeKey
        (
            long lOpeKey,
            StringBuilder sbResMsg
        )
        {
            bool bResult = false;

            string strCmnd = "SELECT COUNT(*) FROM operai WHERE ope_key = ";
            strCmnd += lOpeKey.ToString();

            int iVal = m_DbHandler.ExecSqlCmnd(strCmnd, ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);
            }

            return bResult;
        }

        /// <summary>
        /// Deletion is allowed unless some pratica of this tipologia is in progress. If the count
        /// query fails, the inner check returns false, so this returns true while sbResMsg holds
        /// the read-failure text.
        /// </summary>
        public bool CanDeleteTipologiaLav
        (
            TipologiaLav TIPOLAV,
            StringBuilder sbResMsg
        )
        {
            bool bResult = true;

            if (ExistPraticaStatoLavInCorsoPerTipologiaLav(TIPOLAV, sbResMsg))
            {
                bResult = false;
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_CANNOT_DEL_TIPOLAV);
            }

            return bResult;
        }

        /// <summary>
        /// LIKE '%in corso%' matches any state text that contains that phrase anywhere. Case
        /// sensitivity follows the column's collation.
        /// </summary>
        public bool ExistPraticaStatoLavInCorsoPerTipologiaLav
        (
            TipologiaLav TIPOLAV,
            StringBuilder sbResMsg
        )
        {
            bool bResult = false;

            StringBuilder sbSQLCmnd = new StringBuilder();
            sbSQLCmnd
                .Append("SELECT COUNT(*) FROM pratiche ")
                .Append("WHERE pra_stato_lavorazione LIKE '%in corso%' ")
                .Append("  AND tla_cod = ").Append(TIPOLAV.TipoLavCod);

            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);
            }

            return bResult;
        }

        /// <summary>
        /// Lists the distinct tipologie di lavorazione linked to the reparto through
        /// reparti_x_tipolav. Deletion is allowed only when there are no links. When links exist,
        /// the message's placeholder is replaced with a bulleted list of their descriptions.
        /// </summary>
        public bool CanDeleteReparto
        (
            Reparto REPARTO,
            StringBuilder sbResMsg
        )
        {
            // Starts false, so an exception in the try block also reads as "cannot delete".
            bool bResult = false;

            StringBuilder sbSQLCmnd = new StringBuilder();
            sbSQLCmnd
                .Append("SELECT DISTINCT(tla_descr) FROM reparti ")
                .Append("INNER JOIN reparti_x_tipolav ")
                .Append("   ON reparti.rep_cod = reparti_x_tipolav.rep_cod ")
                .Append("INNER JOIN tipologie_lav ")
                .Append("   ON reparti_x_tipolav.tla_cod = tipologie_lav.tla_cod ")
                .Append("WHERE reparti.rep_cod = ").Append(REPARTO.RepCod);

            StringBuilder sbTipiLav = new StringBuilder();

            try
            {
                DbDataReader dr = m_DbHandler.ReadOltreDbData(sbSQLCmnd.ToString());
                // Any linked row blocks deletion, even one whose description is null or empty and
                // is therefore left out of the list.
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        string _sTlaDescr = dr.GetColumnValue<string>("tla_descr");
                        if (_sTlaDescr != null && !_sTlaDescr.IsEmpty())
                        {
                            // Each description becomes a "- " line. For descriptions A and B, the
                            // text is "- A" and "- B" on separate lines.
                            sbTipiLav.Append("- ").AppendLine(_sTlaDescr);
                        }
                    }
                }
                else
                {
                    bResult = true;
                }

                dr.Close();

                if (!bResult)
                {
                    // StringBuilder.Replace works on the whole of sbResMsg, so the placeholder is
                    // replaced anywhere it appears, including text appended before this call.
                    sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_CANNOT_DEL_REPARTO)
                            .Replace(Resources.Properties.Resources.APPSTR_PLACEHOLDER_PARAM1, sbTipiLav.ToString());
                }
            }
            catch (System.InvalidOperationException ex)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED).AppendLine().Append(ex.Message);
            }
            catch (SqlException ex)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED).AppendLine().Append(ex.Message);
            }

            return bResult;
        }

        /// <summary>
        /// Counts attivita_operai rows with the given key. As with the other scalar checks, 0 and
        /// -1 both return false, and only -1 adds a message.
        /// </summary>
        public bool ExistAttKey
        (
            long lAttKey,
            StringBuilder sbResMsg
        )
        {
            bool bResult = false;

            string strCmnd = "SELECT COUNT(*) FROM attivita_operai WHERE att_ope_key = ";
            strCmnd += lAttKey.ToString();

            int iVal = m_DbHandler.ExecSqlCmnd(strCmnd, ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);
            }

            return bResult;
        }
        #endregion ANAGRAFICA MANSIONI

        #region TIMBRATURE
        /// <summary>
        /// Finds the operaio's latest Entrata clocking in the day window and records whether it is
        /// still open, meaning it has no bad_fine. The result is true whenever the query completed,
        /// even with no matching row.
        /// </summary>
        public bool GetDataEntrataSenzaUscita
        (
            Operaio2 OPERAIO,
            bool bIsModalitaOperativaEsterna,
            StringBuilder sbResMsg
        )
        {
            bool bResult = false;

            // Reset first, so on no row or an exception the operaio shows no pending entry.
            OPERAIO.ExistsEntrataSenzaUscita = false;
            OPERAIO.TimbraturaEntrata = DateTime.MinValue;

            StringBuilder sbSQLCmnd = new StringBuilder();

            try
            {
                sbSQLCmnd
                    .Append("SELECT TOP 1 bad_inizio, bad_fine FROM ore_badge")
                    .Append(" WHERE ope_cod = ").Append(OPERAIO.OpeCod.ToString())
                    .Append(" AND bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.Entrata))
                    .Append(" AND bad_inizio IS NOT NULL");

                // External mode matches only today's calendar date and does not filter on
                // bad_stato.
                if (bIsModalitaOperativaEsterna)
                {
                    // Vale solo la data odierna, in quanto esistono sicuramente degli inizi mansione successivamente mezzanotte 
                    // (nel caso in cui sia abilitata una modalita24/7 i tastI Inizia/Termina giorn lavorativa non appaiono)"
                    sbSQLCmnd
                        .Append(" AND YEAR(bad_inizio) = YEAR(GETDATE())")
                        .Append(" AND MONTH(bad_inizio) = MONTH(GETDATE())")
                        .Append(" AND DAY(bad_inizio) = DAY(GETDATE())");
                }
                else
                {
                    // The truncated-date comparison matches any time today. With Turni24Ore, the
                    // second clause uses -1 as the base. If DATEDIFF gives N days since day 0,
                    // DATEADD(DAY, N, 0) is today's midnight and DATEADD(DAY, N, -1) is
                    // yesterday's, so an entry started before midnight still matches.
                    string strGiorno = " AND   DATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0) ";
                    if (UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore))
                    {
                        strGiorno = " AND (" +
                                    "\tDATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0)      OR" +
                                    "\tDATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), -1) ) ";
                    }
                    sbSQLCmnd
                            .Append(strGiorno)
                            .Append(" AND bad_stato = 0");
                }
                // Combined with TOP 1, the descending order picks the most recent entry.
                sbSQLCmnd.Append(" ORDER BY bad_inizio DESC");

                DbDataReader readerData= m_DbHandler.ReadOltreDbData(sbSQLCmnd.ToString());

                // Only one row is read. No row leaves the reset values in place.
                if (readerData.Read())
                {
                    // A filled bad_fine means the entry was closed. Because the query requires
                    // bad_inizio, the next branch applies to every row without bad_fine.
                    if (!readerData.IsDBNull(readerData.GetOrdinal("bad_fine")))
                    {
                        OPERAIO.ExistsEntrataSenzaUscita = false;
                    }
                    else if (!readerData.IsDBNull(readerData.GetOrdinal("bad_inizio")))
                    {
                        OPERAIO.ExistsEntrataSenzaUscita = true;
                        OPERAIO.TimbraturaEntrata = readerData.GetDateTime(readerData.GetOrdinal("bad_inizio"));
                    }
                }
                readerData.Close();
                bResult = true;
            }
            catch (System.InvalidOperationException ex)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_ENTUSC_FAILED).AppendLine().Append(ex.Message);
                bResult = false;
            }
            catch (System.InvalidCastException ex)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_ENTUSC_FAILED).AppendLine().Append(ex.Message);
                bResult = false;
            }
            catch (DbException ex)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_ENTUSC_FAILED).AppendLine().Append(ex.Message);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// In count mode it returns whether any badge row matches the combined filters. In report
        /// mode it appends one "INIZIO: … - OPERATORE: …" line per matching row to sbResMsg and
        /// returns whether there were rows. Exceptions leave the result false and add a message.
        /// </summary>
        public bool ExistsTimbratura
        (
            CausaleTimbratura CAUSALE,
            bool bPerOperaioSpecifico,
            bool bPerVeicConsSpecifico,
            bool bPerDataOdierna,
            bool bDoReport,
            bool bIsModalitaOperativaEsterna,
            int iOpeCod,
            short wDocAnno,
            int iDocNumero,
            StringBuilder sbResMsg
        )
        {
            bool bResult = false;

            StringBuilder sbSQLCmnd = new StringBuilder();

            try
            {
                if (!bDoReport)
                {
                    sbSQLCmnd.Append("SELECT COUNT(*) FROM ore_badge");
                    // The non-short-circuit & still means logical AND here. The join to documenti
                    // is added only in count mode when both the operaio and today filters apply.
                    // It keeps badge rows whose number and year match a Consuntivo document.
                    if (bPerOperaioSpecifico & bPerDataOdierna)
                    {
                        sbSQLCmnd
                            .Append(" INNER JOIN documenti")
                                .Append("\tON\t(\tore_badge.doc_numero = documenti.doc_numero")
                                .Append("\t\tAND ore_badge.doc_anno = YEAR(doc_data)")
                                .Append("        AND documenti.doc_tipo = ").Append(Convert.ToByte(DocTypes.Consuntivo))
                                .Append(") ");
                    }
                }
                else
                {
                    // Operai is joined for ope_nome. Later filters qualify ore_badge.ope_cod
                    // because both tables have an ope_cod column in this query.
                    sbSQLCmnd.Append("SELECT bad_inizio, operai.ope_nome FROM operai INNER JOIN ore_badge ON operai.ope_cod = ore_badge.ope_cod");
                }

                sbSQLCmnd
                    .Append(" WHERE\tbad_inizio IS NOT NULL")
                        .Append("\tAND bad_causale = ").Append(Convert.ToByte(CAUSALE));

                // For InizioLavoro only open rows count, meaning those without bad_fine.
                if (CAUSALE == CausaleTimbratura.InizioLavoro)
                {
                    sbSQLCmnd.Append(" AND bad_fine IS NULL");
                }

                if (bPerOperaioSpecifico)
                {
                    sbSQLCmnd.Append(" AND ore_badge.ope_cod = ").Append(iOpeCod.ToString());
                }
                else
                {
                    // Without the operaio-specific flag, the filter is reversed and matches every
                    // other operaio.
                    sbSQLCmnd.Append(" AND ore_badge.ope_cod <> ").Append(iOpeCod.ToString());
                }

                // External mode matches the document by number only, with no year, limits the date
                // to today when requested, and does not filter on bad_stato.
                if (bIsModalitaOperativaEsterna)
                {
                    if (bPerVeicConsSpecifico)
                    {
                        sbSQLCmnd.Append(" AND ore_badge.doc_numero = ").Append(iDocNumero.ToString());
                    }

                    if (bPerDataOdierna)
                    {
                        // Vale solo la data odierna, in quanto esistono sicuramente degli inizi mansione successivamente mezzanotte 
                        // (nel caso in cui sia abilitata una modalita24/7 i tastI Inizia/Termina giorn lavorativa non appaiono)"
                        sbSQLCmnd
                            .Append(" AND YEAR(bad_inizio) = YEAR(GETDATE())")
                            .Append(" AND MONTH(bad_inizio) = MONTH(GETDATE())")
                            .Append(" AND DAY(bad_inizio) = DAY(GETDATE())");
                    }
                }
                else
                {
                    if (bPerVeicConsSpecifico)
                    {
                        // Other modes match the document by both number and year.
                        sbSQLCmnd
                            .Append(" AND ore_badge.doc_numero = ").Append(iDocNumero.ToString())
                            .Append(" AND ore_badge.doc_anno = ").Append(wDocAnno.ToString());
                    }

                    if (bPerDataOdierna)
                    {
                        // Same day window as in GetDataEntrataSenzaUscita: today, plus yesterday
                        // when Turni24Ore is enabled.
                        string strGiorno = " AND DATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0) ";
                        if (UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore))
                        {
                            strGiorno = " AND (" +
                                        "\tDATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0)      OR" +
                                        "\tDATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), -1) ) ";
                        }
                        sbSQLCmnd.Append(strGiorno);
                    }

                    // Applied in every non-external case, whether or not the date filter is on.
                    sbSQLCmnd.Append(" AND bad_stato = 0");
                }

                if (!bDoReport)
                {
                    // A count above zero is true. -1 returns false and puts the read-failure text
                    // first in sbResMsg.
                    int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
                    bResult = (iVal > 0);

                    if (iVal == -1)
                    {
                        sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);
                    }
                }
                else
                {
                    using DbDataReader readerData = m_DbHandler.ReadOltreDbData(sbSQLCmnd.ToString());
                    // The result is decided by HasRows before reading, so it does not depend on
                    // how many lines are appended below.
                    bResult = readerData.HasRows;

                    while (readerData.Read())
                    {
                        sbResMsg.AppendLine();
                        sbResMsg.Append("INIZIO: ");
                        if (!readerData.IsDBNull(readerData.GetOrdinal("bad_inizio")))
                        {
                            // A null bad_inizio leaves the line with the "INIZIO: " label only.
                            sbResMsg.Append(readerData.GetDateTime(readerData.GetOrdinal("bad_inizio")).ToString("dd/MM/yyyy HH:mm"));
                        }
                        sbResMsg.Append(" - OPERATORE: ");
                        sbResMsg.Append(readerData.GetString(readerData.GetOrdinal("ope_nome")));
                    }

                    readerData.Close();
                }
            }
            catch (System.InvalidOperationException ex)
            {
                // In report mode, lines already appended before the exception stay in sbResMsg
                // ahead of this message.
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_INILAV_FAILED).AppendLine().Append(ex.Message);
            }
            catch (DbException ex)
            {
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_INILAV_FAILED).AppendLine().Append(ex.Message);
            }

            return bResult;
        }

        /// <summary>
        /// Checks whether the operaio has an open InizioLavoro clocking with no document, meaning
        /// doc_numero is 0 or NULL, in the relevant day window.
        /// </summary>
        public bool ExistsOreAziendaInLav
        (
            int iOpeCod,
            bool bIsModalitaOperativaEsterna,
            StringBuilder sbResMsg
        )
        {
            bool bResult = false;

            StringBuilder sbSQLCmnd = new StringBuilder();

            sbSQLCmnd
                .Append("SELECT COUNT(*) FROM ore_badge")
                    .Append(" WHERE ope_cod = ").Append(iOpeCod.ToString())
                    .Append(" AND bad_inizio IS NOT NULL")
                    .Append(" AND bad_fine IS NULL")
                    .Append(" AND bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.InizioLavoro))
                    .Append(" AND (\t doc_numero = 0")
                    .Append("     OR doc_numero IS NULL)");

            // External mode matches today only and skips the bad_stato and mansione filters.
            if (bIsModalitaOperativaEsterna)
            {
                sbSQLCmnd
                    .Append(" AND YEAR(bad_inizio) = YEAR(GETDATE())")
                    .Append(" AND MONTH(bad_inizio) = MONTH(GETDATE())")
                    .Append(" AND DAY(bad_inizio) = DAY(GETDATE())");
            }
            else
            {
                string strGiorno = " AND   DATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0) ";
                if (UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore))
                {
                    strGiorno = " AND (" +
                                "\tDATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0)      OR" +
                                "\tDATEADD(DAY, DATEDIFF(DAY, 0, bad_inizio), 0) = DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), -1) ) ";
                }
                // Outside external mode, the row must also have bad_stato 0 and the predefined
                // Azienda mansione code, within the same today/yesterday window used elsewhere.
                sbSQLCmnd
                        .Append(" AND bad_stato = 0")
                        .Append(" AND att_ope_badge_att_cod = ").Append(Convert.ToByte(CodiciMansionePredefiniti.Azienda))
                        .Append(strGiorno);
            }


            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bResult = (iVal > 0);

            if (iVal == -1)
            {
                // A failed count prepends a message specific to this company-hours check rather
                // than the generic read failure.
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_INILAV_OREAZI_FAILED + Environment.NewLine);
            }

            return bResult;
        }

        /// <summary>
        /// Returns whether the document's work is in progress. External mode answers from badge
        /// rows; TF5Stelle mode answers from the pratica's state text. External is tested first, so
        /// it wins when both flags are set.
        /// </summary>
        public bool IsStatoPraticaLavorazioniInCorso
        (
            bool bIsModalitaOperativaTF5Stelle,
            bool bIsModalitaOperativaEsterna,
            short wDocAnno,
            int iDocNumero,
            StringBuilder sbResMsg
        )
        {
            // A zero year or number returns true without touching the database.
            if (wDocAnno == 0 || iDocNumero == 0)
                return true;

            StringBuilder sbSQLCmnd = new StringBuilder();

            if (bIsModalitaOperativaEsterna)
            {
                // Any badge row for this document number with a causale other than
                // LavorazioniTerminate counts as work in progress. The year is not part of this
                // filter.
                sbSQLCmnd
                    .Append("SELECT COUNT(*) FROM ore_badge")
                        .Append(" WHERE bad_causale <> ").Append(Convert.ToByte(CausaleTimbratura.LavorazioniTerminate))
                        .Append(" AND doc_numero = ").Append(iDocNumero.ToString())
                        .Append(" AND bad_inizio IS NOT NULL");
            }
            else if (bIsModalitaOperativaTF5Stelle)
            {
                // The state must equal the resource text exactly. The document is identified as a
                // Consuntivo by number and by the year of doc_data.
                sbSQLCmnd
                    .Append("SELECT COUNT(*) FROM documenti inner join pratiche ON documenti.pra_cod = pratiche.pra_cod")
                       .Append(" WHERE pra_stato_lavorazione = ").Append(Resources.Properties.Resources.APPSTR_LAV_IN_CORSO.ToSqlString(true))
                       .Append(" AND doc_tipo = ").Append(Convert.ToByte(DocTypes.Consuntivo))
                       .Append(" AND YEAR(doc_data) = ").Append(wDocAnno.ToString())
                       .Append(" AND doc_numero = ").Append(iDocNumero.ToString());
            }


            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bool bResult = (iVal > 0);

            if (iVal == -1)
            {
                // A failed count returns false and puts the check-failure text first in sbResMsg.
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_LAVTERM + Environment.NewLine);
            }

            return bResult;
        }

        /// <summary>
        /// Mirror of the in-progress check, with the terminated causale or state text. There is no
        /// early return for zero year or number, so those values go into the query as they are.
        /// </summary>
        public bool IsStatoPraticaLavorazioniTerminate
        (
            bool bIsModalitaOperativaTF5Stelle,
            bool bIsModalitaOperativaEsterna,
            short wDocAnno,
            int iDocNumero,
            StringBuilder sbResMsg
        )
        {
            StringBuilder sbSQLCmnd = new StringBuilder();

            if (bIsModalitaOperativaEsterna)
            {
                // In external mode, a single LavorazioniTerminate badge row for the document
                // number is enough to return true.
                sbSQLCmnd
                    .Append("SELECT COUNT(*) FROM ore_badge")
                       .Append(" WHERE bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.LavorazioniTerminate))
                       .Append(" AND doc_numero = ").Append(iDocNumero.ToString())
                       .Append(" AND bad_inizio IS NOT NULL");
            }
            else if (bIsModalitaOperativaTF5Stelle)
            {
                sbSQLCmnd
                    .Append("SELECT COUNT(*) FROM documenti inner join pratiche ON documenti.pra_cod = pratiche.pra_cod")
                       .Append(" WHERE pra_stato_lavorazione = ").Append(Resources.Properties.Resources.APPSTR_LAV_TERMINATE.ToSqlString(true))
                       .Append(" AND doc_tipo = ").Append(Convert.ToByte(DocTypes.Consuntivo))
                       .Append(" AND YEAR(doc_data) = ").Append(wDocAnno.ToString())
                       .Append(" AND doc_numero = ").Append(iDocNumero.ToString());
            }


            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bool bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_LAVTERM + Environment.NewLine);
            }

            return bResult;
        }

        /// <summary>
        /// Counts documenti rows with the given doc_cod. The two outcomes that return false each
        /// insert their own text at the start of sbResMsg.
        /// </summary>
        public bool ExistConsuntivo
        (
            string sDocCod,
            StringBuilder sbResMsg
        )
        {
            StringBuilder sbSQLCmnd = new StringBuilder();

            // count(doc_numero) counts only rows where doc_numero is not NULL, so a matching
            // document with a NULL number gives 0.
            sbSQLCmnd
                .Append("SELECT count(doc_numero) FROM documenti ")
                    .Append("\tWHERE doc_cod = ").Append(sDocCod.ToSqlString(true));

            int iVal = m_DbHandler.ExecSqlCmnd(sbSQLCmnd.ToString(), ExecSqlCmndTypes.ExecuteScalar, sbResMsg);
            bool bResult = (iVal > 0);

            if (iVal == -1)
            {
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_QUERYCHECK_LAVTERM + Environment.NewLine);
            }
            else if (iVal == 0)
            {
                // Zero matches inserts the clocking-write failure followed by the data-load
                // failure text.
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_WRITE_TIMBR_FAILED + Environment.NewLine +
                    Resources.Properties.Resources.USRMSGTXT_LOAD_FAILED_DATICANC);
            }

            return bResult;
        }
        #endregion TIMBRATURE
    }
}
