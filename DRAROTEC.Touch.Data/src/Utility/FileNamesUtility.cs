/*
 * Builds full paths for the logo images, the behaviors XML, several .Dat settings files and the
 * application's .ini file, without creating or reading any of them. Argument errors from path
 * building are caught: the logo methods drop them silently, the others append the exception
 * message to sbResMsg, and each method returns whatever path was built, often an empty string. The
 * .Dat paths sit in the folder from DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName; the
 * .ini lookups try candidate folders in order and keep the first one that holds an existing file,
 * else the last candidate built.
 */
using DRAROTEC.Common.Sys;
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace DRAROTEC.Touch.Data.Utility
{
    using DRAROTEC.Touch.Resources.Properties;

    public static class FileNamesUtility
    {
        /// <summary>
        /// Relative to the process's current directory, not the executable folder, so the result
        /// depends on where the process was started; an argument error gives an empty string with
        /// no message.
        /// </summary>
        public static string GetLogoJpgFileName()
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                sbDirFilePos.Append(Path.Combine(Directory.GetCurrentDirectory(), "Logo.jpg"));
            }
            catch (ArgumentNullException) { }
            catch (ArgumentException) { }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Same as GetLogoJpgFileName but for Logo.png.
        /// </summary>
        public static string GetLogoPngFileName()
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                sbDirFilePos.Append(Path.Combine(Directory.GetCurrentDirectory(), "Logo.png"));
            }
            catch (ArgumentNullException) { }
            catch (ArgumentException) { }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Fornisce il nome completo del file XML dei comportamenti.
        /// </summary>
        public static string GetXmlBehaviorsFileName(StringBuilder sbResMsg)
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                // The file name comes from resources; if Path.Combine rejects it the result is
                // empty and the message is appended to sbResMsg with no separating newline.
                sbDirFilePos.Append(Path.Combine(Directory.GetCurrentDirectory(), Resources.APPSTR_BEHAVIORS_FILENAME));
            }
            catch (ArgumentNullException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            
            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Impostazioni dei Filtri di Touch Flow.
        /// </summary>        
        public static string GetFiltriLavorazioniDataFileName(StringBuilder sbResMsg)
        {   
            var sbDirFilePos = new StringBuilder();
            try
            {
                // An empty data path returns an empty string rather than a bare file name, so
                // callers can test Length to detect failure; no argument exception leaves this
                // method.
                var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                if (strPathData.Length > 0)
                {
                    sbDirFilePos.Append(Path.Combine(strPathData, "FiltriLavorazioni.Dat"));
                }
            }
            catch (ArgumentNullException exc) 
            { 
                sbResMsg.Append(exc.Message); 
            }
            catch (ArgumentException exc) 
            { 
                sbResMsg.Append(exc.Message); 
            }
            
            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Impostazioni dei Filtri di TouchFlow in modalità Timbrature, per salvarne lo stato.
        /// </summary>        
        public static string GetFiltriTimbratureDataFileName(StringBuilder sbResMsg)
        {
            // Same pattern as GetFiltriLavorazioniDataFileName, only the file name differs; the
            // next three methods repeat it for their own .Dat files.
            var sbDirFilePos = new StringBuilder();
            try
            {
                var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                if (strPathData.Length > 0)
                {
                    sbDirFilePos.Append(Path.Combine(strPathData, "FiltriTimbrature.Dat"));
                }
            }
            catch (ArgumentNullException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Impostazioni di gestione del Cloud.
        /// </summary>        
        public static string GetCloudSettingsDataFileName(StringBuilder sbResMsg)
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                if (strPathData.Length > 0)
                {
                    sbDirFilePos.Append(Path.Combine(strPathData, "CloudSettings.Dat"));
                }
            }
            catch (ArgumentNullException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Impostazioni di importaizone fotografie dalla fotocamera del terminalino.
        /// </summary>        
        public static string GetImportFotoSettingsDataFileName(StringBuilder sbResMsg)
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                if (strPathData.Length > 0)
                {
                    sbDirFilePos.Append(Path.Combine(strPathData, "ImportFotoSettings.Dat"));
                }
            }
            catch (ArgumentNullException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Impostazioni di acquisizione delle fotografie manualmente tramite fotocamera.
        /// </summary>        
        public static string GetWebCamSettingsDataFileName(StringBuilder sbResMsg)
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                if (strPathData.Length > 0)
                {
                    sbDirFilePos.Append(Path.Combine(strPathData, "WebCamSettings.Dat"));
                }
            }
            catch (ArgumentNullException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Legge i settinggi eventualmente presenti nel file TouchFlow.ini
        /// </summary>        
        public static string GetTouchFlowINIFileName(Guid AppGuid, StringBuilder sbResMsg)
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                //La prima opzione mi serve dal punto di vista dello sviluppatore, per cui se ho settato alcuni dati,
                //da file, questi vengono presi in considerazione subito!              
                sbDirFilePos.Length = 0;
                // Lookup order is the entry assembly's folder, then the program-data folder, then
                // the per-user folder for AppGuid. The name is the entry assembly's CodeBase file
                // name without extension plus .ini, so App.exe gives App.ini.
                sbDirFilePos.Append(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase))).Append(".ini");
                if (!File.Exists(sbDirFilePos.ToString()))
                {
                    var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                    if (strPathData.Length > 0)
                    {
                        // Cleared before each new candidate so paths do not run together; if the
                        // data path is empty the executable-folder candidate stays and is checked
                        // again below, failing the same way.
                        sbDirFilePos.Length = 0;
                        sbDirFilePos.Append(Path.Combine(strPathData, Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase))).Append(".ini");
                    }

                    if (!File.Exists(sbDirFilePos.ToString()))
                    {
                        // If no candidate exists, the last one built is returned anyway, so the
                        // caller may get a path to a file that does not exist and must check
                        // before reading.
                        var strPathRoaming = DRAROTECFileNamesUtility.GetLocalUserDataAppSpecificPath(AppGuid, sbResMsg);
                        if (strPathRoaming.Length > 0)
                        {
                            sbDirFilePos.Length = 0;
                            sbDirFilePos.Append(Path.Combine(strPathRoaming, Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase))).Append(".ini");
                        }
                    }
                }
            }
            catch (PathTooLongException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }

            return
                (sbDirFilePos.ToString());
        }

        /// <summary>
        /// Legge i settinggi eventualmente presenti nel file TouchFlowManager.exe.ini
        /// </summary>        
        public static string GetTouchFlowManagerINIFileName(Guid AppGuid, StringBuilder sbResMsg)
        {
            var sbDirFilePos = new StringBuilder();
            try
            {
                // Unlike GetTouchFlowINIFileName, the executable folder is never tried:
                // program-data first, then the per-user folder for AppGuid.
                var strPathData = DRAROTECFileNamesUtility.GetDRAROTECProgramDataPathName(sbResMsg);
                if (strPathData.Length > 0)
                {
                    sbDirFilePos.Append(Path.Combine(strPathData, Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase))).Append(".ini");
                }

                // With an empty data path the builder is empty and File.Exists on it is false, so
                // the per-user folder is tried; if that path is empty too, the result is an empty
                // string.
                if (!File.Exists(sbDirFilePos.ToString()))
                {
                    var strPathRoaming = DRAROTECFileNamesUtility.GetLocalUserDataAppSpecificPath(AppGuid, sbResMsg);
                    if (strPathRoaming.Length > 0)
                    {
                        sbDirFilePos.Length = 0;
                        sbDirFilePos.Append(Path.Combine(strPathRoaming, Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().CodeBase))).Append(".ini");
                    }
                }
            }
            catch (PathTooLongException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentNullException exc)
            {
                sbResMsg.Append(exc.Message);
            }
            catch (ArgumentException exc)
            {
                sbResMsg.Append(exc.Message);
            }

            return
                (sbDirFilePos.ToString());
        }
    }
}
