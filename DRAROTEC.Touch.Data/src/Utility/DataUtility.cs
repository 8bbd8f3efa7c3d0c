/*
 * Static helpers that build SQL for the corr_id association table, subtract one collection from
 * another, append fixed-width clocking records to a text file, and write photos to a folder.
 * GetCorrIdSqlCmd maps an association kind to the types and ids of the three corr_id columns, then
 * emits a SELECT or DELETE carrying only the filters that are set. RegistraFineLavoroExport and
 * RegistraTimbraturaExport format reason, timestamp, job and task codes and pass them to
 * WriteSelestaRec, which checks for a 34-digit line and appends it with retries. ExportToFolder
 * writes each photo that has an image and turns failures into ImageManagerException, choosing the
 * message by how many files were written. The only shared state is the static CliNomeSize value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;   
using System.IO;   
using System.Linq;
using System.Text;
using System.Threading;
using DRAROTEC.Common.Sys;     
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;

namespace DRAROTEC.Touch.Data.Utility
{
    using DRAROTEC.Touch.Resources.Properties;

    public static class DataUtility
    {
        /// <summary>
        /// Backing value for CliNomeSize, 40 until a caller sets it; being static, one value holds
        /// for the whole process.
        /// </summary>
        private static uint m_iCliNomeSize = 40;

        /// <summary>
        /// No validation: any uint, including 0, is stored as is, and setting the current value
        /// again does nothing.
        /// </summary>
        public static uint CliNomeSize
        {
            set
            {
                if (m_iCliNomeSize != value)
                {
                    m_iCliNomeSize = value;
                }
            }
            get
            {
                return (m_iCliNomeSize);
            }
        }

        /// <summary>
        /// Fornisce la stringa SQL per la corrispondenza fra coppie di ID. 
        /// </summary>
        public static string GetCorrIdSqlCmd(CorrIdSqlCmdTypes SqlCmdType, CorrAssociazioneTypes TipoAssociazione, string strTheId0ToCorr, string strTheId1ToCorr, string strTheId2ToCorr)
        {           
            var sbSQLCmnd = new StringBuilder();
            var id0 = string.Empty;
            var id1 = string.Empty;
            var id2 = string.Empty;
            // Every command filters corr_type on this value, 1 for Associazione, so rows of any
            // other corr_type are never selected or deleted.
            var byCorrType = Convert.ToByte(CorrTypes.Associazione);
            var byCorrTypeId0 = default(byte);
            var byCorrTypeId1 = default(byte);
            var byCorrTypeId2 = default(byte);
            
            // The two branches differ only in the verb; the filters appended below are the same
            // for both, except the join that only SELECT gets for job kinds.
            if (SqlCmdType == CorrIdSqlCmdTypes.Delete)
            {
                sbSQLCmnd.Append("DELETE corr_id");
            }
            if (SqlCmdType == CorrIdSqlCmdTypes.Select)
            {
                sbSQLCmnd.Append("SELECT * FROM corr_id");
            }

            // Each case fixes which column types are filtered and which caller ids are used; an id
            // a case does not copy stays empty and adds no condition, so for MansioniPerOperaio
            // only strTheId1ToCorr matters.
            switch (TipoAssociazione)
            {
                case CorrAssociazioneTypes.TerminaliPerReparto:
                    id0 = strTheId0ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Reparto);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Terminale);
                    // A type left at 0 (NessunaCorrispondenza) adds no condition, so corr_type_id2
                    // is not filtered here even though it is set explicitly.
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.NessunaCorrispondenza);
                    break;
                case CorrAssociazioneTypes.OperaiPerReparto:
                    id0 = strTheId0ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Reparto);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.NessunaCorrispondenza); //E' scritto nella tabella corr_id, ma per ora nessun controllo ai fini funzionali, nel caso di ReadMode.xxOpeNoAddXX
                    break;
                case CorrAssociazioneTypes.MansioniPerOperaioPerReparto:
                    id0 = strTheId0ToCorr;
                    id1 = strTheId1ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Reparto);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Mansione);
                    break;
                case CorrAssociazioneTypes.MansioniPerOperaio:
                    id1 = strTheId1ToCorr;
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Mansione);
                    break;
                case CorrAssociazioneTypes.LavoriPerOperaio:
                    id1 = strTheId1ToCorr;
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Lavorazione);
                    break;
                // The caller id for this kind is the job in strTheId2ToCorr, while column 0 gets
                // no type filter, so rows for any terminal match.
                case CorrAssociazioneTypes.OperaiPerLavoro:
                    id2 = strTheId2ToCorr;
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Lavorazione);
                    break;
                // Only columns 0 and 1 are typed; corr_type_id2 stays 0 and is not filtered, so
                // rows with any third type match.
                case CorrAssociazioneTypes.OperaiPerTerminale:
                    id0 = strTheId0ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Terminale);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    break;
                case CorrAssociazioneTypes.OperaiPerLavoroPerTerminale:
                    id0 = strTheId0ToCorr;
                    id2 = strTheId2ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Terminale);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Lavorazione);
                    break;
                case CorrAssociazioneTypes.MansioniPerOperaioPerTerminale:
                    id0 = strTheId0ToCorr;
                    id1 = strTheId1ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Terminale);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Mansione);
                    break;
                case CorrAssociazioneTypes.LavoriPerOperaioPerTerminale:
                    id0 = strTheId0ToCorr;
                    id1 = strTheId1ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Terminale);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Lavorazione);
                    break;
                // corr_id0 is typed as Terminale but its id is not matched, so rows for every
                // terminal linked to the given worker and job come back.
                case CorrAssociazioneTypes.TerminaliPerOperaioPerLavoro:
                    id1 = strTheId1ToCorr;
                    id2 = strTheId2ToCorr;
                    byCorrTypeId0 = Convert.ToByte(CorrIdTypes.Terminale);
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Operaio);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.Lavorazione);
                    break;
                // Reuses corr_id for a different pair: column 1 typed Applicazione and matched on
                // the given id, column 2 typed MinimaAppVerCompatibileConOltreDb.
                case CorrAssociazioneTypes.AppVerAppNome:
                    id1 = strTheId1ToCorr;
                    byCorrTypeId1 = Convert.ToByte(CorrIdTypes.Applicazione);
                    byCorrTypeId2 = Convert.ToByte(CorrIdTypes.MinimaAppVerCompatibileConOltreDb);
                    break;
                // A value matching no case leaves every type and id filter off, so the command
                // covers all rows with corr_type 1.
                default:
                    break;
            }

            // For SELECT, each kind whose third column is Lavorazione (LavoriPerOperaio,
            // OperaiPerLavoro and the three terminal kinds with a job) joins documenti and
            // pratiche, returning only rows whose job is a Consuntivo document in a practice whose
            // state contains 'in corso'; SELECT * then also returns the joined columns. DELETE
            // never joins, so it removes rows whatever the document state.
            if (SqlCmdType == CorrIdSqlCmdTypes.Select && byCorrTypeId2 == Convert.ToByte(CorrIdTypes.Lavorazione)) //Distinzione necessaria, in quanto in questi casi sono da escludere sempre e solo
                                                                                                                    //le lavorazioni di tipo standard-comm (che non sono + commesse)
                                                                                                                    // rese "chiuse", ma ancora presenti nel ts36!!! 
            {
                sbSQLCmnd.Append(" INNER JOIN documenti ON corr_id.corr_id2 = documenti.doc_cod");
                sbSQLCmnd.Append(" INNER JOIN pratiche ON documenti.pra_cod = pratiche.pra_cod");
                sbSQLCmnd.Append(" WHERE pra_stato_lavorazione LIKE '%in corso%'");
                // Ends with AND so the corr_type condition appended next continues the same WHERE;
                // the else branch opens the WHERE instead, and both leave the builder ready for
                // that condition.
                sbSQLCmnd.Append(" AND doc_tipo = ").Append(Convert.ToByte(DocTypes.Consuntivo)).Append(" AND");
            }
            else
            {
                sbSQLCmnd.Append(" WHERE");
            }

            sbSQLCmnd.Append(" corr_type = ").Append(byCorrType.ToString());

            // Example: SELECT for OperaiPerLavoro with id2 "123" yields SELECT * FROM corr_id plus
            // the two joins, then WHERE pra_stato_lavorazione LIKE '%in corso%' AND doc_tipo = 1
            // AND corr_type = 1 AND corr_type_id1 = 3 AND corr_type_id2 = 5 AND corr_id2 = '123'.
            if (byCorrTypeId0 > 0)
            {
                sbSQLCmnd.Append(" AND corr_type_id0 = ").Append(byCorrTypeId0.ToString());
            }
            if (byCorrTypeId1 > 0)
            {
                sbSQLCmnd.Append(" AND corr_type_id1 = ").Append(byCorrTypeId1.ToString());
            }
            if (byCorrTypeId2 > 0)
            {
                sbSQLCmnd.Append(" AND corr_type_id2 = ").Append(byCorrTypeId2.ToString());
            }

            // Ids are inlined as quoted literals with each single quote doubled, so A'B becomes
            // 'A''B'. Only an empty id skips its filter; an id the case copied must not be null,
            // since Length is read on it.
            if (id0.Length > 0)
            {
                sbSQLCmnd.Append(" AND corr_id0 = '").Append(id0.Replace("'", "''")).Append("'");
            }
            if (id1.Length > 0)
            {
                sbSQLCmnd.Append(" AND corr_id1 = '").Append(id1.Replace("'", "''")).Append("'");
            }
            if (id2.Length > 0)
            {
                sbSQLCmnd.Append(" AND corr_id2 = '").Append(id2.Replace("'", "''")).Append("'");
            }

            return
                (sbSQLCmnd.ToString());
        }   

        /// <summary>
        /// Builds a new Commesse from the jobs to do that are not also in progress, keeping the SQL
        /// ordering of COMMESSE_DA_LAV; which items count as equal depends on how Commessa
        /// compares.
        /// </summary>
        public static Commesse GetCommesseDaLavExceptEqualsInLav(Commesse COMMESSE_DA_LAV, Commesse COMMESSE_IN_LAV)
        {
            var COMMESSE_TO_LOAD = COMMESSE_DA_LAV.Except(COMMESSE_IN_LAV).ToList();
            return
                (new Commesse(COMMESSE_DA_LAV.GetSqlDefaultOrd(), COMMESSE_TO_LOAD));
        }

        /// <summary>
        /// Keeps the predefined voices that match no work-sheet voice, comparing Descrizione on
        /// both sides, and returns them in a new ObservableCollection.
        /// </summary>
        public static ObservableCollection<VocePredefinita> GetVociPredefiniteExceptEqualsVociSchedaLav(List<VocePredefinita> VOCI_PREDEF, VociSchedaLavori VOCI_SCHEDALAV)
        {
            return new ObservableCollection <VocePredefinita>(
                        VOCI_PREDEF.Except(VOCI_SCHEDALAV, i => i.Descrizione, i => i.Descrizione).ToList());
         }


        /// <summary>
        /// Records end of work on the job in progress at the current clock time with task 00; a
        /// DocNumero above 999999 gives seven digits, which fails the 34-character check in
        /// WriteSelestaRec so nothing is written.
        /// </summary>
        public static bool RegistraFineLavoroExport(string strFullPathFileName, byte byIdTerminale, int iOpeCod, Commessa CommessaInLav, StringBuilder sbRes)
        {
            // FineLavoro is 21, so the reason field is always "21".
            var strCausale = Convert.ToByte(CausaleTimbratura.FineLavoro).ToString("D2");
            var strTimbratura = DRAROTEC.Data.DataExtensionMethods.ToIso8601BasicFormatFullString(DateTime.Now, false);
            var strLavCodice = CommessaInLav.SchedaLavori.DocNumero.ToString("D6");
            var strMansCodice = "00";   //Non qui presente

            return WriteSelestaRec(strFullPathFileName, byIdTerminale, iOpeCod, strCausale, strTimbratura, strLavCodice, strMansCodice, sbRes);            
        }

        /// <summary>
        /// Fills job and task by reason: InizioLavoro carries both, FineLavoro and
        /// LavorazioniTerminate carry only the job with task 00, and Entrata, PausaLavoro and
        /// RipresaLavoro send 000000 and 00 whatever iDocNumero and wBadgeAttCod hold.
        /// </summary>
        public static bool RegistraTimbraturaExport(string strFullPathFileName, byte byIdTerminale, int iOpeCod, short wBadgeAttCod, int iDocNumero, CausaleTimbratura CAUSALE, DateTime dtTimbratura, StringBuilder sbResMsg)
        {
            string strCausale = Convert.ToByte(CAUSALE).ToString("D2");
            string strTimbratura = DRAROTEC.Data.DataExtensionMethods.ToIso8601BasicFormatFullString(dtTimbratura, false);
            string strLavCodice = "000000";
            string strMansCodice = "00";

            // Example: InizioLavoro (20) with document 1234 and task 7 gives reason 20, job
            // 001234, task 07; a task code of 100 or more, or a negative one such as -5 giving
            // "-05", widens the field and the line is rejected.
            if (CAUSALE == CausaleTimbratura.InizioLavoro)
            {
                strLavCodice = iDocNumero.ToString("D6");
                strMansCodice = wBadgeAttCod.ToString("D2");
            }
            else if (CAUSALE == CausaleTimbratura.FineLavoro || CAUSALE == CausaleTimbratura.LavorazioniTerminate)
            {
                strLavCodice = iDocNumero.ToString("D6");
            }
           
            return WriteSelestaRec(strFullPathFileName, byIdTerminale, iOpeCod, strCausale, strTimbratura, strLavCodice, strMansCodice, sbResMsg);
        }

        /// <summary>
        /// Appends one 34-character, all-digit record per line: terminal (2), worker (8),
        /// timestamp, "00", reason (2), job (6), task (2). The length check implies that the
        /// timestamp is 12 characters (yyyyMMddHHmm). The file and its folder are created when missing.
        /// </summary>
        private static bool WriteSelestaRec(string strFullPathFileName, byte byIdTerminale,  int iOpeCod, string strCausale, string strTimbratura, string strLavCodice, string strMansCodice
                                                            , StringBuilder sbResMsg)
        {
            var bolRes = true;
            var sbLine = new StringBuilder();
            // Field order is terminal D2, worker D8, timestamp, literal 00, reason, job, task. A
            // terminal id of 100 or more, or a worker code above 99999999 or below zero, makes the
            // line too long.
            sbLine.Append(byIdTerminale.ToString("D2")).Append(iOpeCod.ToString("D8")).Append(strTimbratura).Append("00").Append(strCausale).Append(strLavCodice).Append(strMansCodice);

            // Both checks run before any file access, so a rejected record leaves the file
            // untouched and only appends a message to sbResMsg.
            if (!sbLine.Length.Equals(34))
            {
                sbResMsg.AppendLine().Append(Resources.USRMSGTXT_EXPORT_DATA_POSERR);
                return false;
            }

            if (!CheckUtility.IsNumeric(sbLine.ToString()))
            {
                sbResMsg.AppendLine().Append(Resources.USRMSGTXT_INVALID_DATA_4EXPORT);
                return false;
            }


            // Up to five attempts: success sets iCnt to 0 to leave the loop, each exception uses
            // one attempt and waits 250 ms before the next, so a path that keeps failing costs
            // four waits, about one second, before false is returned with the last exception's
            // message.
            var iCnt = 5;    //Retry per 5 volte
            do
            {      
                try
                {
                    //Se non esiste la directory, si crea la directory
                    string strCartella = Path.GetDirectoryName(strFullPathFileName);
                    // strFullPathFileName needs a folder part: for a bare file name
                    // GetDirectoryName returns an empty string, CreateDirectory then throws, and
                    // all five attempts fail.
                    if (!Directory.Exists(strCartella))
                    {
                        Directory.CreateDirectory(strCartella);
                    }

                    //Si apre il file in scrittura
                    if (!File.Exists(strFullPathFileName))
                    // Se non c'è già!
                    {
                        // A missing file is created with this record as its first line; an
                        // existing one is opened by AppendText below so earlier records stay.
                        using (TextWriter twLog = File.CreateText(strFullPathFileName))
                        {
                            twLog.WriteLine(sbLine.ToString());
                            iCnt = 0;
                        }
                    }
                    else
                    // Se c'è già!
                    {
                        using (TextWriter twLog = File.AppendText(strFullPathFileName))
                        {
                            twLog.WriteLine(sbLine.ToString());
                            iCnt = 0;
                        }
                    }
                }
                catch (Exception exc)
                {   
                    // Every exception type counts as a failed attempt, including a file held open
                    // elsewhere; a later success drops the earlier failures with no message.
                    iCnt--;
                    if (iCnt > 0)
                    {
                        Thread.Sleep(250); //Frazione di secondo in millisecondi
                    }
                    else
                    {
                        sbResMsg.AppendLine().Append(Resources.USRMSGTXT_WRITE_TIMBR_FAILED).AppendLine().Append(exc.Message);
                        bolRes = false;
                    }
                }
            } while (iCnt > 0);            
            return bolRes;
        }     

        /// <summary>
        /// Writes every photo that has an image into sFolderToExport, named from sTarga and the
        /// photo's position; progress gets that 1-based position for each photo, with or without
        /// image.
        /// </summary>
        public static void ExportToFolder(Fotografie FOTOGRAFIE, string sTarga, string sFolderToExport, IProgress<int> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var sMethodName = "ExportToFolder";

            // Bad arguments throw here, before the try, so they are not passed through
            // ManageException; a list where no photo has an image is rejected the same way.
            if (FOTOGRAFIE.Count == 0 || sTarga.Length == 0 || sFolderToExport.Length == 0 || FOTOGRAFIE.Where(F => F.ImageSource != null || F.ImageStream != null).Count() == 0)
            {
                throw new ImageManagerException(Resources.USRMSGTXT_WARN_IMAGE_EXPORT_ARGS, sMethodName, string.Empty, String.Empty, null);
            }

            var iCntRes = 0;
            var iCntExported = 0;
            // Always throws. The message tells apart a user cancel, a partial export and no export
            // at all, based on the count of photos written.
            Action<Exception> ManageException = delegate (Exception exc)
            {
                // A cancel is reported as such, with no inner exception, even when some photos
                // were already written; those files stay in the folder.
                if (exc is OperationCanceledException)
                {
                    throw new ImageManagerException(Resources.USRMSGTXT_USER_CANCEL, sMethodName, string.Empty, string.Empty, null);
                }

                if (iCntExported > 0)
                {
                    throw new ImageManagerException(Resources.USRMSGTXT_OK_FOTO_EXPORT_PARZIALE, sMethodName, string.Empty, string.Empty, exc);
                }
                else
                {
                    throw new ImageManagerException(Resources.USRMSGTXT_NONE_FOTO_EXPORT, sMethodName, string.Empty, string.Empty, exc);
                }
            };

            try
            {
                foreach (Fotografia F in FOTOGRAFIE)
                {
                    // Cancellation is checked only between photos, so a photo already being
                    // written is finished before the cancel takes effect.
                    cancellationToken.ThrowIfCancellationRequested();

                    iCntRes++;
                    if (progress != null)
                    {
                        progress.Report(iCntRes);
                    }

                    if (F.ImageSource != null || F.ImageStream != null)
                    // Controllo aggiuntivo, già presente la select();
                    {
                        // Numbering follows position, not export count: with photos [image, none,
                        // image] the files are sTarga_1 and sTarga_3.
                        var strFileName = string.Format("{0}_{1}", sTarga, iCntRes);
                        var strFullPathFileName = Path.Combine(sFolderToExport, strFileName);

                        // When a photo has both, the stream is written and ImageSource is ignored.
                        if (F.ImageStream != null)
                        {
                            ImageManager.ToFile(F.ImageStream, strFullPathFileName);
                        }
                        else if (F.ImageSource != null)
                        {
                            ImageManager.ToFile(F.ImageSource, strFullPathFileName);
                        }
                        // Counted only after ToFile returns, so a photo that fails mid-write does
                        // not count when choosing between the partial and none messages.
                        iCntExported++;
                    }
                } 
            }
            catch (ArgumentNullException exc)
            {
                // Each caught type goes to ManageException, which always throws, so after any of
                // these errors the method never returns normally; exception types not caught here
                // propagate unchanged.
                ManageException(exc);
            }
            catch (ArgumentException exc)
            {
                ManageException(exc);
            }
            catch (NotSupportedException exc)
            {
                ManageException(exc);
            }
            catch (UnauthorizedAccessException exc)
            {
                ManageException(exc);
            }
            catch (PathTooLongException exc)
            {
                ManageException(exc);
            }
            catch (DirectoryNotFoundException exc)
            {
                ManageException(exc);
            }
            catch (IOException exc)
            {
                ManageException(exc);
            }
            catch (ObjectDisposedException exc)
            {
                ManageException(exc);
            }
            catch (OperationCanceledException exc)
            {
                ManageException(exc);
            }
            catch (ImageManagerException exc)
            {
                // An ImageManagerException from ToFile becomes the inner exception of a new one
                // carrying the partial or none message.
                ManageException(exc);
            }
        }
    }
}
