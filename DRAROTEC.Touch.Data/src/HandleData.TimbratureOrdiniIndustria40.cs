/*
 * Records end-of-work and pause time stamps, cleans up pauses left open from earlier days, saves
 * modified spare-parts order lines, and loads, checks, saves and deletes Industria 4.0 resources,
 * sensors, units of measure and tokens. The time-stamp methods have two paths: internal mode goes
 * through DbHandler, and external mode runs a plain UPDATE on ore_badge. Database work goes
 * through DAL.UsSys or DAL.Oltre. Every method reports through a caller-supplied StringBuilder,
 * which some methods clear, some append to, and some prefix with a title on failure. The load
 * methods clear and refill the shared collections m_UNITADIMISURE and m_RISORSE_I40 and a
 * resource's SensoriPerRisorsaI40. Saving a resource reloads its stored sensors to work out which
 * ones to delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows;

using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;
using DRAROTEC.Windows;
using DRAROTEC.Cryptography;


using DRAROTEC.Touch.Data.Utility;
using DRAROTEC.Touch.Managers;

namespace DRAROTEC.Touch.Data
{
    public partial class HandleData : INotifyPropertyChanged
    {
        #region methods protected

        /// <summary>
        /// In internal mode it writes the export, may insert the worked hours straight into the job
        /// sheet or company hours, and then records the touch stamp with causale CAUSALE. In
        /// external mode the export must succeed before ore_badge is updated directly. CAUSALE
        /// defaults to FineLavoro; PausaLavoro only changes the failure title used in external
        /// mode.
        /// </summary>
        public bool RegistraFineLavoro(DateTime dtTimbraturaFineLavoro, bool bIsModalitaOperativaEsterna, string strExportToFileName, byte byIdTerminale, int iOpeCod, Commessa CommessaInLav, StringBuilder sbRes, CausaleTimbratura CAUSALE = CausaleTimbratura.FineLavoro)
        {
            bool bRes = false;

            if (!bIsModalitaOperativaEsterna)
            {
                // The export result is not checked here. A successful direct insertion below
                // clears sbRes, which drops any export text.
                DataUtility.RegistraFineLavoroExport(strExportToFileName, byIdTerminale, iOpeCod, CommessaInLav, sbRes);

                int iOreBadgeDaModificare = 0;

                // The status stays Ricevuta unless a direct insertion succeeds, so a stamp is
                // stored as Importata only when its hours were already written.
                StatoTimbratura statoTimb = StatoTimbratura.Ricevuta;

                // Both flags need the direct-insert flow option. The vehicle test comes first, so
                // a job that is both a vehicle and company hours takes the vehicle branch.
                bool isVeicoloModalitaContStdBy = CommessaInLav.IsVeicolo && BLL.Instance.OpzInsDirettoOreLavDaTouch.IsStatoInsDirettoOreOpeDaTouchFlowEnabled == true;
                bool isOreAziendaModalitaContStdBy = CommessaInLav.IsOreAziendaInLavorazione && BLL.Instance.OpzInsDirettoOreLavDaTouch.IsStatoInsDirettoOreOpeDaTouchFlowEnabled == true;

                // Concurrent jobs skip direct insertion entirely, so their stamp is recorded as
                // Ricevuta.
                if (isVeicoloModalitaContStdBy && !CommessaInLav.IsContemporanea)
                {
                    // The insertion runs only if IsLockedPratica is true after this attempt.
                    // Without the lock nothing is inserted and the status stays Ricevuta.
                    BLL.Instance.TryLockPratica(CommessaInLav, 5, 300);

                    if (CommessaInLav.IsLockedPratica == true)
                    {
                        // The worker line spans from the job's start stamp TimbraturaInizioLav to
                        // dtTimbraturaFineLavoro.
                        if (this.DbHandler.InsertVoceOperaio(this.SelectedData.Operaio.OpeNome, CommessaInLav.TimbraturaInizioLav, dtTimbraturaFineLavoro,
                            this.SelectedData.Operaio.OpeKey, CommessaInLav.AttOpeKey, CommessaInLav.OreBadgeAttBaseCod, CommessaInLav.SchedaLavori.DocCod, 
                            UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore), sbRes))
                        {
                            // Clearing here leaves sbRes holding only the recalculation messages
                            // and those of the stamp recorded below.
                            sbRes.Clear();
                            UpdateStatoRicalcoloSchedaLavori(CommessaInLav, sbRes);

                            statoTimb = StatoTimbratura.Importata;
                        }
                        // Unlock runs whether or not the insert succeeded, but only on the path
                        // where the lock was obtained.
                        BLL.Instance.Unlock(CommessaInLav);
                    }
                }
                else if (isOreAziendaModalitaContStdBy && !CommessaInLav.IsContemporanea)
                {
                    // Company-hours insertion takes no lock, unlike the vehicle branch.
                    if (this.DbHandler.InsertOreAzienda(CommessaInLav.TimbraturaInizioLav, dtTimbraturaFineLavoro, this.SelectedData.Operaio.OpeKey, 
                        UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore), sbRes))
                    {
                        sbRes.Clear();
                        statoTimb = StatoTimbratura.Importata;
                    }
                }

                // The stamp is recorded in every internal-mode case, and it carries the status
                // chosen above. The StartJobStandBy enable flag and timer are passed along with
                // it.
                bRes = this.DbHandler.RegistraTimbraturaTouch(0, dtTimbraturaFineLavoro, 0,
                     Convert.ToByte(CAUSALE), 0, null,
                     null, null, 0, 0, CommessaInLav.OreBadgeCod, UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore),
                     AvvisiAutomatismi.IsEnabled(BehaviorIDs.StartJobStandBy), AvvisiAutomatismi.GetTimerToExec(BehaviorIDs.StartJobStandBy),
                     out iOreBadgeDaModificare, sbRes, statoTimb);

                // The return value reflects only the stamp recording, not the export or the direct
                // insertion.
                return bRes;
            }

            // caso modalità ESTERNA

            StringBuilder sbSql = new StringBuilder();

            // In external mode an export failure returns false before any database write.
            if (!DataUtility.RegistraFineLavoroExport(strExportToFileName, byIdTerminale, iOpeCod, CommessaInLav, sbRes))
                return false;

            // Aggiornamento di ore_badge 

            sbSql.Append("UPDATE ore_badge ")
            .Append("SET bad_fine = ").Append("Now()")
            .Append(", bad_causale = ").Append(Convert.ToByte(CAUSALE))
            .Append(" WHERE bad_cod = ")
            .Append(CommessaInLav.OreBadgeCod.ToString());

            // The end time comes from the database's Now(); dtTimbraturaFineLavoro is not used in
            // this path.
            int nrec = this.DbHandler.ExecSqlCmnd(sbSql.ToString(), ExecSqlCmndTypes.ExecuteNonQuery, sbRes);

            // Only -1 counts as failure, so an update that matches zero rows still returns true.
            bRes = nrec != -1;

            // Zero affected rows means no ore_badge row had this bad_cod. The GIA_OK message is
            // appended, but the method still returns true.
            if (nrec == 0)
                sbRes.Append(Resources.Properties.Resources.USRMSGTXT_WRITE_FINELAV_GIA_OK);

            if (!bRes)
            {
                string sResTitle = Resources.Properties.Resources.USRMSGTXT_UPDATE_FINELAV_FAILED;
                // The title depends on the causale: a pause gets the pause-failure text, and every
                // other causale gets the end-of-work text.
                if (CAUSALE == CausaleTimbratura.PausaLavoro)
                    sResTitle = Resources.Properties.Resources.USRMSGTXT_UPDATE_PAUSALAV_FAILED;

                // The title is inserted at position 0 so it comes before any detail ExecSqlCmnd
                // already wrote.
                sbRes.Insert(0, sResTitle + Environment.NewLine);
            }

            return bRes;
        }


        /// <summary>
        /// Records a duration in hours and minutes for SelectedData.CommessaDaLav instead of start
        /// and end stamps, which are passed as null. A vehicle goes into the job sheet under a
        /// lock, and company hours go into the company hours. Any other job returns false.
        /// </summary>
        public bool RegistraDurataLavoro(StringBuilder sbRes)
        {
            bool bRes = false;

            if (this.SelectedData.CommessaDaLav.IsVeicolo)
            {
                // This uses the same lock pattern as RegistraFineLavoro: no lock means no insert
                // and a false result.
                BLL.Instance.TryLockPratica(this.SelectedData.CommessaDaLav, 5, 300);
                if (this.SelectedData.CommessaDaLav.IsLockedPratica == true)
                {
                    if (this.DbHandler.InsertVoceOperaio(this.SelectedData.Operaio.OpeNome, null, null,
                        this.SelectedData.Operaio.OpeKey, this.SelectedData.AttOpe.AttOpeKey, this.SelectedData.AttOpe.AttBaseCod, 
                        this.SelectedData.CommessaDaLav.SchedaLavori.DocCod, UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore), sbRes, 
                        this.SelectedData.CommessaDaLav.OreDurataLavoro, this.SelectedData.CommessaDaLav.MinDurataLavoro))
                    {
                        // bRes is set before the recalculation runs, so a failed recalculation
                        // does not change the returned true.
                        bRes = true;
                        UpdateStatoRicalcoloSchedaLavori(this.SelectedData.CommessaDaLav, sbRes);
                    }
                    // The lock is released after the insert attempt, whether it succeeded or not.
                    BLL.Instance.Unlock(this.SelectedData.CommessaDaLav);
                }
            }
            else if (this.SelectedData.CommessaDaLav.IsOreAziendaDaLavorare)
                bRes = this.DbHandler.InsertOreAzienda(null, null, SelectedData.Operaio.OpeKey, UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore), sbRes, 
                    this.SelectedData.CommessaDaLav.OreDurataLavoro, this.SelectedData.CommessaDaLav.MinDurataLavoro);
            // Stays false when the job is neither a vehicle nor company hours to be worked.
            return bRes;
        }

        #region methods - Ripresa da Pausa Lavoro
        /// <summary>
        /// In internal mode it records a RipresaLavoro stamp at the current time on the job's
        /// OreBadgeCod, with its document code, Ris40Id and Log40Token. In external mode it
        /// rewrites bad_causale on that row to FineLavoro.
        /// </summary>
        public bool ResettaCausalePausaLavoroToInizioLavoro(bool bIsModalitaOperativaEsterna, Commessa CommessaInLav, StringBuilder sbRes)
        {
            if (!bIsModalitaOperativaEsterna)
            {
                int iOreBadgeDaModificare = 0;
                // The current time is used as the stamp time of the resumption.
                DateTime dtFineLav = DateTime.Now;

                return this.DbHandler.RegistraTimbraturaTouch(0, dtFineLav, 0,
                     Convert.ToByte(CausaleTimbratura.RipresaLavoro), 0, CommessaInLav.SchedaLavori.DocCod,
                     CommessaInLav.Ris40Id, CommessaInLav.Log40Token, 0, 0, CommessaInLav.OreBadgeCod,
                     UIControlsState.IsEnabled(BehaviorIDs.Turni24Ore),
                     AvvisiAutomatismi.IsEnabled(BehaviorIDs.StartJobStandBy), AvvisiAutomatismi.GetTimerToExec(BehaviorIDs.StartJobStandBy),
                     out iOreBadgeDaModificare, sbRes, StatoTimbratura.Ricevuta);
            }

            // caso modalità ESTERNA

            StringBuilder sbSql = new StringBuilder();
            // In external mode only the causale changes; bad_fine and bad_inizio are left
            // untouched.
            sbSql.Append("UPDATE ore_badge ")
            .Append("SET bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.FineLavoro))
            .Append(" WHERE bad_cod = ")
            .Append(CommessaInLav.OreBadgeCod.ToString());

            // Only -1 counts as failure, so a missing row still returns true.
            bool bRes = this.DbHandler.ExecSqlCmnd(sbSql.ToString(), ExecSqlCmndTypes.ExecuteNonQuery, sbRes) != -1;

            if (!bRes)
                sbRes.Insert(0, Resources.Properties.Resources.USRMSGTXT_UPDATE_FINELAV_FAILED + Environment.NewLine);

            return bRes;
        }
        #endregion

        #region methods - Pause Lavoro dimenticate
        /// <summary>
        /// Finds ore_badge rows still in PausaLavoro whose bad_inizio is on a different day from
        /// today and changes their causale. Internal mode sets it to InizioLavoro and external mode
        /// sets it to FineLavoro. A pause started today is left as it is.
        /// </summary>
        public bool ResettaTimbratureDimenticateInPausaLavoro(bool bIsModalitaOperativaEsterna, StringBuilder sbRes)
        {
            StringBuilder sbSql = new StringBuilder();

            if (!bIsModalitaOperativaEsterna)
            {
                // DATEADD(dd, 0, DATEDIFF(dd, 0, x)) cuts a value down to midnight. A pause
                // started yesterday at 17:30 gives yesterday's midnight, which differs from
                // today's, so it is reset; one started today at 08:00 gives today's midnight and
                // is kept.
                sbSql.Append("UPDATE ore_badge ")
                .Append("SET bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.InizioLavoro))
                .Append(" WHERE bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.PausaLavoro))
                .Append("   AND DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE())) != DATEADD(dd, 0, DATEDIFF(dd, 0, bad_inizio))");
            }
            else // modalità esterna
            {
                // The external database uses NOW(), a quoted interval and <> for the same day
                // comparison.
                sbSql.Append("UPDATE ore_badge ")
               .Append("SET bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.FineLavoro))
               .Append(" WHERE bad_causale = ").Append(Convert.ToByte(CausaleTimbratura.PausaLavoro))
               .Append("   AND DATEADD('y', 0, DATEDIFF('y', 0, NOW())) <> DATEADD('y', 0, DATEDIFF('y', 0, bad_inizio))");
            }
            
            // Only -1 counts as failure; zero matching rows is a success.
            bool bRes = this.DbHandler.ExecSqlCmnd(sbSql.ToString(), ExecSqlCmndTypes.ExecuteNonQuery, sbRes) != -1;

            // The reset time is stored whether or not the update succeeded.
            m_dLastResetTimeTimbratureDimenticateInPausaLavoro = DateTime.Now;

            if (!bRes)
                sbRes.Insert(0, Resources.Properties.Resources.USRMSGTXT_UPDATE_FINELAV_FAILED + Environment.NewLine);

            return bRes;
        }
        #endregion

        #region methods - Ordini Fornitori + Oltre Gestionale

        /// <summary>
        /// Runs the ordini command built by the order line through DAL.Oltre. It returns true only
        /// on Success and adds no message of its own on other outcomes.
        /// </summary>
        public bool UpdateFittizioOrdini(VoceOrdineRicambi VOCE_ORDRIC, StringBuilder sbResMsg)
        {
            return DAL.Oltre.Update(VOCE_ORDRIC.GetOrdiniUpdateCmd(), "ordini", sbResMsg, false).Item1 == NotificheIO.Success;
        }

        /// <summary>
        /// Runs the given command through DAL.Oltre. Only a NoOp outcome gets the save-failed title
        /// and detail text prefixed; any result other than Success returns false.
        /// </summary>
        public bool UpdateVoceOrdRic(string sSqlCmd, StringBuilder sbResMsg)
        {
            NotificheIO eRiscontroUpdDa = DAL.Oltre.Update(sSqlCmd, Resources.Properties.Resources.APPSTR_BO_DESCR_VOCI_ORDINI,
                sbResMsg, false).Item1;

            if (eRiscontroUpdDa == NotificheIO.NoOp)
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_MEM_VOCI_FAILED + Environment.NewLine + Resources.Properties.Resources.USRMSGTXT_UPD_FAIL_DETT);

            return eRiscontroUpdDa == NotificheIO.Success;
        }

        /// <summary>
        /// Restituisce true se è possibile effettuare l'aggiornamento e false in caso contrario
        /// </summary>
        public bool UpdateVociOrdiniRicambi(VociOrdiniRicambi VociOrdiniRic, StringBuilder sbResMsg)
        {
            // resetta il risultato
            bool bRes = true;
            // Clearing here makes sbResMsg hold only the messages from this pass.
            sbResMsg.Clear();

            // A null or empty collection needs no work and returns true.
            if (VociOrdiniRic == null || VociOrdiniRic.Count == 0)
                return bRes;

            foreach (VoceOrdineRicambi VOCE_ORDRIC in VociOrdiniRic)
            {
                // A null entry ends the loop, so the lines after it are not visited and the result
                // stays true.
                if (VOCE_ORDRIC == null) break;

                // Only modified lines are written; unmodified ones are passed over.
                if (VOCE_ORDRIC.IsModified)
                {
                    string sUpdateCmd = VOCE_ORDRIC.GetUpdateCmd();

                    // The first failed line stops the loop. Lines written before it are already
                    // saved, and the lines after it stay modified.
                    if (!UpdateVoceOrdRic(sUpdateCmd, sbResMsg))
                    {
                        bRes = false;
                        break;
                    }

                    // The flags change only after a successful write, so a retry sends just the
                    // lines still modified.
                    VOCE_ORDRIC.IsModified = false;
                    VOCE_ORDRIC.IsSaved = true;
                }
            }

            return bRes;
        }

        #endregion


        #region methods - Industria 4.0

        /// <summary>
        /// Builds a query counting the open stamps (bad_fine IS NULL) linked to the token through
        /// i40_x_ore_badge. The embedded tabs and newlines only lay out the SQL text, and the token
        /// is inserted through ToSqlString(true).
        /// </summary>
        public static string GetCountTimbratureInCorsoPerRegistrazione40Query(string sToken)
        {
            return string.Format(
                " \r\n\t\t\t\tSELECT COUNT(ORE.bad_cod) \r\n\t\t\t\t\t" +
                "FROM ore_badge ORE\r\n\t\t\t\t\tINNER JOIN i40_x_ore_badge IXO\r\n\t\t\t\t\t\tON\tORE.bad_cod = IXO.bad_cod" +
                "\r\n\t\t\t\t\tWHERE\tIXO.log40_token = {0}\r\n\t\t\t\t\t\tAND\tORE.bad_fine IS NULL",
                sToken.ToSqlString(true)
                );
        }

        /// <summary>
        /// Restituisce true se le unità di misura vengono caricate correttamente
        /// </summary>
        public bool LoadUnitaDiMisure(StringBuilder sbResMsg)
        {
            // Returns false without querying when m_UNITADIMISURE is null. Otherwise the
            // collection is replaced with the rows of unita_misura.
            bool bRes = false;

            // ANNULLAMENTO RIFERIMENTO
            if (m_UNITADIMISURE == null) return false;

            if (m_UNITADIMISURE.Count > 0)
                m_UNITADIMISURE.Clear();


            using (SqlDataReader sdr = DAL.UsSys.ExecuteReader("SELECT * FROM unita_misura", sbResMsg, string.Empty, CommandBehavior.SingleResult, 0))
            {
                // Success means only that a reader was obtained, so an empty table returns true
                // with an empty collection.
                bRes = sdr != null;

                if (sdr != null && sdr.HasRows)
                    while (sdr.Read())
                    {
                        // Each unit is built with the true flag and marked deletable before it is
                        // added.
                        UnitaDiMisura UNIMIS = new UnitaDiMisura(true);
                        UNIMIS.GetData(sdr);
                        UNIMIS.IsItemDeletable = true;
                        m_UNITADIMISURE.Add(UNIMIS);
                    }
            }

            return bRes;
        }

        /// <summary>
        /// Restituisce true se l'operazione è andata a buon fine e false in caso contrario
        /// </summary>
        public bool LoadSensoriPerRisorsaI40(RisorsaI40 RISORSA_I40, StringBuilder sbResMsg)
        {
            // Replaces the resource's sensor list with the sensors stored for its Ris40Cod.
            bool bRes = false;

            // ANNULLAMENTO RIFERIMENTO
            if (RISORSA_I40 == null) return false;

            // The list is cleared before the code check, so a resource with code 0 ends with an
            // empty list and returns true.
            if (RISORSA_I40.SensoriPerRisorsaI40.Count > 0)
                RISORSA_I40.SensoriPerRisorsaI40.Clear();

            if (RISORSA_I40.Ris40Cod == 0) return true;

            // si filtra in base al codice della risorsa
            string sSelectCmd = string.Format(
            "\r\n\t\t\tSELECT * FROM sensori_industria_40 " +
            "\r\n            INNER JOIN risorse_industria_40 " +
			"\r\n\t\t\t\tON\t(\tsensori_industria_40.ris40_cod = risorse_industria_40.ris40_cod " +
                    "\r\n                   \tAND sensori_industria_40.ris40_cod = {0})",
                RISORSA_I40.Ris40Cod
            ); 

            // The code in the join condition limits the result to this resource's sensors.
            using (SqlDataReader sdr = DAL.UsSys.ExecuteReader(sSelectCmd, sbResMsg, string.Empty, CommandBehavior.SingleResult, 0))
            {
                bRes = sdr != null;

                if (sdr != null && sdr.HasRows)
                    while (sdr.Read())
                    {
                        SensoreI40 SENS_I40 = new SensoreI40(true);
                        SENS_I40.GetData(sdr);
                        SENS_I40.IsItemDeletable = true;

                        RISORSA_I40.SensoriPerRisorsaI40.Add(SENS_I40);
                    }
            }

            return bRes;
        }

        /// <summary>
        /// Restituisce true se le risorse I40 vengono caricate correttamente
        /// </summary>
        public bool LoadRisorseI40(StringBuilder sbResMsg, bool bLoadImage = true)
        {
            // Replaces m_RISORSE_I40 with every stored resource and then loads the current-token
            // information for each one. bLoadImage is passed to each resource's constructor.
            bool bRes = false;

            // ANNULLAMENTO RIFERIMENTO
            if (m_RISORSE_I40 == null) return false;

            if (m_RISORSE_I40.Count > 0)
                m_RISORSE_I40.Clear();

            // caricamento informazioni di base
            using (SqlDataReader sdr = DAL.UsSys.ExecuteReader(RisorsaI40.GetLoadAllQuery(), sbResMsg, Resources.Properties.Resources.APPSTR_BO_DESCR_RIS40, CommandBehavior.SingleResult, 0))
            {
                bRes = sdr != null;

                if (sdr != null && sdr.HasRows)
                    while (sdr.Read())
                    {
                        // si crea l'oggetto caricando l'immagine in base a bLoadImage
                        RisorsaI40 RISORSA_I40 = new RisorsaI40(bLoadImage);
                        // GetData is given sbResMsg, so per-row problems are reported there
                        // without stopping the loop.
                        RISORSA_I40.GetData(sdr, sbResMsg);

                        // si trasferisce l'oggetto nella collezione
                        m_RISORSE_I40.Add(RISORSA_I40);
                    }
            }

            // caricamento informazioni aggiuntive
            foreach (RisorsaI40 RISORSA_I40 in m_RISORSE_I40)
                LoadRisorsaI40Info(RISORSA_I40, sbResMsg);

            // The result reflects only the base load; the outcome of LoadRisorsaI40Info is not
            // folded in.
            return bRes;
        }

        /// <summary>
        /// Restituisce true se l'operazione è andata a buon fine e false in caso contrario
        /// </summary>
        public bool LoadRisorsaI40Info(RisorsaI40 RIS40, StringBuilder sbResMsg)
        {
            // A resource with no current token returns true without running a query.
            bool bRes = true;

            if (RIS40.TokenCorrente == null) return true;

            // -----------------------------------------------------------
            // si recuperano le informazioni detagliate relative al token corrente
            using (SqlDataReader sdr = DAL.Oltre.ExecuteReader(RIS40.GetInfoQuery(DAL.UsSys.SqlConn.Database), sbResMsg,
				Resources.Properties.Resources.APPSTR_BO_DESCR_RIS40, CommandBehavior.SingleResult, 0))
            {
                // The query runs on DAL.Oltre but is built with the database name of the DAL.UsSys
                // connection.
                bRes = sdr != null;

                if (sdr != null && sdr.HasRows)
                {
                    // Only the first row is read into the resource.
                    sdr.Read();
                    RIS40.GetInfoData(sdr, sbResMsg);
                }
            }


            return bRes;
        }

        /// <summary>
        /// Always returns a list, which is empty when the read fails or finds nothing; the caller
        /// tells these apart only through sbResMsg. CloseConnection makes disposing the reader also
        /// close its connection.
        /// </summary>
        public List<RegistrazioneDatiI40> LoadI40DataToImport(string sDocCod, StringBuilder sbResMsg)
        {
            if (sbResMsg == null) sbResMsg = new StringBuilder();

            List<RegistrazioneDatiI40> LST_REG_DAT_I40 = new List<RegistrazioneDatiI40>();

            using (SqlDataReader sdr = DAL.UsSys.ExecuteReader(RegistrazioneDatiI40.GetLoadDataToImportQuery(sDocCod), sbResMsg,
				Resources.Properties.Resources.APPSTR_BO_DESCR_LOG40, CommandBehavior.CloseConnection, 0))
            {
                if (sdr != null && sdr.HasRows)
                    while (sdr.Read())
                    {
                        RegistrazioneDatiI40 REG_DAT_I40 = new RegistrazioneDatiI40();
                        REG_DAT_I40.GetData(sdr);
                        LST_REG_DAT_I40.Add(REG_DAT_I40);
                    }
            }

            return LST_REG_DAT_I40;
        }


        /// <summary>
        /// Blocks deletion when any sensor refers to the unit. If the count fails,
        /// ExistsUniMisPerSensoriI40 returns false, so this returns true with the read-failure text
        /// in sbResMsg.
        /// </summary>
        public bool CanDeleteUnitaDiMisura(UnitaDiMisura UNIMIS, StringBuilder sbResMsg)
        {
            bool bRes = true;

            if (ExistsUniMisPerSensoriI40(UNIMIS, sbResMsg))
            {
                bRes = false;
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_CANNOT_DEL_UNITA_DI_MISURA);
            }

            return bRes;
        }

        public bool ExistsUniMisPerSensoriI40(UnitaDiMisura UNIMIS, StringBuilder sbResMsg)
        {
            bool bRes = false;

            StringBuilder sbSelectCmd = new StringBuilder();
            // Matches sensors on um_cod, the unit's code.
            sbSelectCmd.Append("SELECT * FROM sensori_industria_40 ").Append("\tWHERE um_cod = ").Append(UNIMIS.UmCod);

            int nItems = DAL.UsSys.GetItemCount(sbSelectCmd.ToString(), sbResMsg);
            bRes = nItems > 0;

            // A count of -1 marks a failed read. It gives false above and prefixes the
            // read-failure title here.
            if (nItems == -1)
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);

            return bRes;
        }

        /// <summary>
        /// Restituisce true se è possibile eliminare la risorsap i40 e false in caso contrario
        /// </summary>
        public bool CanDeleteRisorsaI40(RisorsaI40 RISORSA_I40, StringBuilder sbResMsg)
        {
            bool bRes = true;

            if (ExistsLogPerRisorsaI40(RISORSA_I40, sbResMsg))
            {
                bRes = false;
                sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_CANNOT_DEL_RISORSA_I40);
            }

            return bRes;
        }

        public bool ExistsLogPerRisorsaI40(RisorsaI40 RISORSA_I40, StringBuilder sbResMsg)
        {
            bool bRes = false;

            StringBuilder sbSelectCmd = new StringBuilder();
            // Matches logs on ris40_cod, the resource's code.
            sbSelectCmd.Append("SELECT * FROM log_industria_40 ").Append("\tWHERE ris40_cod = ").Append(RISORSA_I40.Ris40Cod);

            int nItems = DAL.UsSys.GetItemCount(sbSelectCmd.ToString(), sbResMsg);
            bRes = nItems > 0;

            if (nItems == -1)
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);

            return bRes;
        }

        /// <summary>
        /// Returns true when the token's log has a registration timestamp more than 12 hours old. A
        /// null timestamp gives false, and so does a failed query.
        /// </summary>
        public bool TimeoutTokenI40(string sToken, StringBuilder sbResMsg = null)
        {
            if (sbResMsg == null) sbResMsg = new StringBuilder();

            bool bRes = false;

            // ---------------------------------------------------------------
            // Si cerca il log che detiene il token selezionato
            using (SqlDataReader sdr = DAL.UsSys.ExecuteReader(LogIndustria40.GetInfoOnStartTokenQuery(sToken), sbResMsg, Resources.Properties.Resources.APPSTR_BO_DESCR_LOG40,
                CommandBehavior.SingleRow, 0))
            {
                // If the query runs but finds no row, bRes keeps the true it gets here.
                bRes = sdr != null;

                if (sdr != null && sdr.HasRows)
                    if (sdr.Read())
                    {
                        LogIndustria40 LOG_I40 = new LogIndustria40();
                        LOG_I40.GetData(sdr);

                        // ---------------------------------------------------------------
                        // Si controlla se il log è sopratempo ed in tal caso scade il token

                        // attualmente si usa un thereshold di 12 ore
                        DateTime dtNow = DateTime.Now;
                        // A missing timestamp makes the span null, which then gives false.
                        TimeSpan? tmSpan = LOG_I40.TimestampRegistrazione == null ? null : dtNow - LOG_I40.TimestampRegistrazione;

                        // The test is strict: registered 13 hours ago gives true, while exactly 12
                        // hours ago gives false.
                        bRes = tmSpan == null ? false : tmSpan > new TimeSpan(12, 0, 0);
                    }
            }

            return bRes;
        }

        /// <summary>
        /// Restituisce true se il token viene aggiornato correttamente in database e false in caso contrario
        /// </summary>
        public bool InvalidaTokenI40(ref string sToken, Commesse COMMESSE_INLAV, StringBuilder sbResMsg = null)
        {
            if (sbResMsg == null) sbResMsg = new StringBuilder();

            NotificheIO eRiscontro = DAL.UsSys.Update(RisorsaI40.GetInvalidaTokenSqlCmd(sToken), Resources.Properties.Resources.APPSTR_BO_DESCR_LOG40, sbResMsg, false).Item1;

            if (eRiscontro == NotificheIO.Success)
            {
                foreach (Commessa COMMESSA in COMMESSE_INLAV)
                    if (COMMESSA.Log40Token == sToken)
                        COMMESSA.Log40Token = string.Empty;

                // The token is cleared only after the loop, because the loop compares each job
                // against it.
                sToken = string.Empty;
            }

            return eRiscontro == NotificheIO.Success;
        }

        public bool ExistsSubRisorseIndustria40(RisorsaI40 RISORSA_I40, StringBuilder sbResMsg)
        {
            bool bRes = false;

            StringBuilder sbSelectCmd = new StringBuilder();
            // Counts the sensors attached to the resource's code; -1 from the count means the read
            // failed.
            sbSelectCmd.Append("SELECT * FROM sensori_industria_40 ").Append("\tWHERE ris40_cod = ").Append(RISORSA_I40.Ris40Cod);

            int nItems = DAL.UsSys.GetItemCount(sbSelectCmd.ToString(), sbResMsg);
            bRes = nItems > 0;

            if (nItems == -1)
                sbResMsg.Insert(0, Resources.Properties.Resources.USRMSGTXT_READ_DB_FAILED + Environment.NewLine);

            return bRes;
        }

        /// <summary>
        /// A failed count returns -1, which gives false like an empty result.
        /// </summary>
        public bool ExistsRegistrazioniIndustria40(string sDocCod, StringBuilder sbResMsg = null)
        {
            if (sbResMsg == null) sbResMsg = new StringBuilder();

            return DAL.UsSys.GetItemCount(
                LogIndustria40.GetExistsRegistrazioniToImportQuery(sDocCod), sbResMsg) > 0;
        }

        /// <summary>
        /// Runs the command from GetUpdateToAcquisitaSqlCmd for the document and returns true only
        /// on Success.
        /// </summary>
        public bool UpdateStatoRegistrazioneI40(string sDocCod, StringBuilder sbResMsg = null)
        {
            if (sbResMsg == null) sbResMsg = new StringBuilder();

            return DAL.UsSys.Update(LogIndustria40.GetUpdateToAcquisitaSqlCmd(sDocCod), Resources.Properties.Resources.APPSTR_BO_DESCR_LOG40, sbResMsg, false).Item1 == NotificheIO.Success;
        }

        #endregion


        #region methods Save

        /// <summary>
        /// Restituisce true se la memorizzazione ha successo e false in caso contrario
        /// </summary>
        public bool Save(UnitaDiMisura UNIMIS, StringBuilder sbResMsg)
        {
            // Save returns the new identity through nScopeIdn.
            int? nScopeIdn = null;
            
            bool bRes = DAL.UsSys.Save(UNIMIS.GetWriteRowSqlCmd(), out nScopeIdn, sbResMsg, true);

            // The code is assigned only for a new unit (UmCod 0) with a positive identity. A null
            // identity fails the lifted > comparison. Convert.ToInt16 throws if the identity
            // exceeds 32767.
            if (bRes)
                if (UNIMIS.UmCod == 0)
                    if (nScopeIdn > 0)
                    {
                        UNIMIS.UmCod = Convert.ToInt16(nScopeIdn);
                        UNIMIS.IsNew = false;
                    }

            return bRes;
        }

        /// <summary>
        /// Restituisce true se la memorizzazione ha successo e false in caso contrario
        /// </summary>
        public bool Save(RisorsaI40 RISORSA_I40, StringBuilder sbResMsg)
        {
            // Saves the resource row, then reconciles its sensors with the database: it deletes
            // stored sensors missing from memory, then saves the new and changed ones. The first
            // failure stops the work and returns false, and the writes already made stay in place.
            int? nScopeIdn = null;
            bool bRes = DAL.UsSys.Save(RISORSA_I40.GetWriteRowSqlCmd(), out nScopeIdn, sbResMsg, true);

            if (bRes)
            {
                // aggiorna assegnando l'identificativo se necessario
                if (RISORSA_I40.IsNew)
                    if (nScopeIdn > 0)
                    {
                        RISORSA_I40.Ris40Cod = Convert.ToInt16(nScopeIdn);
                        RISORSA_I40.IsNew = false;
                    }

                // in caso di successo occorre modificare gli annessi delle risorse
                RisorsaI40 RIS40_OLD = new RisorsaI40(RISORSA_I40);
                this.LoadSensoriPerRisorsaI40(RIS40_OLD, new StringBuilder());

                // 1. si rimuovono le sotto-risore eliminate (cancellazione fisica), confrontate per identificativo
                foreach (SensoreI40 SENS_I40 in RIS40_OLD.SensoriPerRisorsaI40.Except(RISORSA_I40.SensoriPerRisorsaI40, L => L.Identificativo, R => R.Identificativo).ToList())
                {
                    if (SENS_I40 == null) break;

                    // IsDeleted is set before GetSaveSQLCmd is called, so the command is built for
                    // a deleted sensor.
                    SENS_I40.IsDeleted = true;

                    nScopeIdn = null;
                    bRes = DAL.UsSys.Save(SENS_I40.GetSaveSQLCmd(), out nScopeIdn, sbResMsg, true);

                    // A failed delete stops deletions, and the sensors below are then not saved.
                    if (!bRes) break;
                }

                // 2. si memorizzano le sotto-risore ancora attive e quelle nuove
                foreach (SensoreI40 SENS_I40 in RISORSA_I40.SensoriPerRisorsaI40)
                {
                    // A failure in the deletion step skips this whole loop.
                    if (SENS_I40 == null || !bRes) break;

                    //se devo salvare
                    if (SENS_I40.HasToSave)
                    {
                        // New sensors take the parent's code, which for a new resource was
                        // assigned just above.
                        if (SENS_I40.IsNew)
                            SENS_I40.Ris40Cod = RISORSA_I40.Ris40Cod;

                        nScopeIdn = null;
                        bRes = DAL.UsSys.Save(SENS_I40.GetSaveSQLCmd(), out nScopeIdn, sbResMsg, true);

                        if (!bRes) break;

                        // si assegna l'identificativo se necessario
                        if (SENS_I40.Sns40Cod == 0 && (nScopeIdn > 0))
                        {
                            // The identity is assigned only to sensors whose Sns40Cod was still 0.
                            SENS_I40.IsNew = false;
                            SENS_I40.Sns40Cod = Convert.ToInt16(nScopeIdn);
                        }
                    }
                }
            }

            return bRes;
        }

        /// <summary>
        /// Restituisce true se la memorizzazione ha successo e false in caso contrario
        /// </summary>
        public bool Save(SensoreI40 SENS_I40, StringBuilder sbResMsg)
        {
            // Any outcome is returned as is; the identity is assigned only when Sns40Cod is 0 and
            // a positive identity came back.
            int? nScopeIdn = null;
            bool bRes = DAL.UsSys.Save(SENS_I40.GetSaveSQLCmd(), out nScopeIdn, sbResMsg, true);

            // aggiorna assegnando l'identificativo se necessario
            if (SENS_I40.Sns40Cod == 0 && nScopeIdn > 0)
            {
                SENS_I40.IsNew = false;
                SENS_I40.Sns40Cod = Convert.ToInt16(nScopeIdn);
            }

            return bRes;
        }

        #endregion

        #region methods Delete

        /// <summary>
        /// Restituisce true se l'eliminazione ha successo e false in caso contrario
        /// </summary>
        public bool DeleteUnitaDiMisura(UnitaDiMisura UNIMIS, StringBuilder sbResMsg)
        {
            // Runs the unit's delete command and appends either the success text or the
            // deletion-failed text.
            bool bRes = DAL.UsSys.Update(UNIMIS.GetDeleteSQLCmd(), Resources.Properties.Resources.APPSTR_BO_DESCR_UNIMIS, sbResMsg, true).Item1 == NotificheIO.Success;

            if (bRes) { sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_MEM_OK); return bRes; }
            sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_CANC_FAILED);
            return bRes;
        }

        public bool DeleteRisorsaI40(RisorsaI40 RISORSA_I40, StringBuilder sbResMsg)
        {
            // Runs the resource's delete command and appends the success or failure text.
            // CanDeleteRisorsaI40 is not called here.
            bool bRes = DAL.UsSys.Update(RISORSA_I40.GetDeleteSQLCmd(), Resources.Properties.Resources.APPSTR_BO_DESCR_RIS40, sbResMsg, true).Item1 == NotificheIO.Success;

            if (bRes) { sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_MEM_OK); return bRes; }
            sbResMsg.Append(Resources.Properties.Resources.USRMSGTXT_CANC_FAILED);
            return bRes;
        }
        #endregion
        #endregion
    }
}
