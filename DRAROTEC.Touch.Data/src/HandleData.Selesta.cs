using DRAROTEC.Common.Sys;
using DRAROTEC.Data;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Reflection;
using System.IO;

namespace DRAROTEC.Touch.Data
{
    using DRAROTEC.Touch.Resources.Properties;

    public partial class HandleData:INotifyPropertyChanged
    {
        /// <summary>
        /// Esportazione dati vs. Selesta.
        /// </summary>
        public bool ExportToSelesta(string strServerName, string strUserID, string strPassword, string strDbName, string strOutputFileFullPathName, StringBuilder sbResMsg)
        {
            // SQLCMD.exe is found through the PATH, not next to the application, so the client
            // tools must be installed on the terminal.
            var strCommandEXE = "SQLCMD.exe";

            var dirApp = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
            var strDirInputSQL = Path.Combine(dirApp.FullName, Resources.APPSTR_SCRIPT_EXPORT_SELESTA);

            // An empty output path falls back to the default file name in the application folder;
            // a null path throws here instead.
            if (strOutputFileFullPathName.Length == 0)
            {
                strOutputFileFullPathName = Path.Combine(dirApp.FullName, Resources.APPSTR_SELESTA_DEF_FILENAME);
            }

            var processStartInfo = new System.Diagnostics.ProcessStartInfo(strCommandEXE);
            var sbSqlcmdArguments = new StringBuilder();
            // -h-1 drops column headers and -W trims trailing blanks, so the output file holds
            // only the fixed-width rows; -w 36 caps the line width and -s "" removes the column
            // separator. The script and output paths are wrapped in quotes but not escaped, unlike
            // the credentials.
            sbSqlcmdArguments.Append(" -S ").Append(QuoteArgument(strServerName)).Append(" -U ").Append(QuoteArgument(strUserID)).Append(" -P ").Append(QuoteArgument(strPassword)).Append(" -d ").Append(QuoteArgument(strDbName)).Append(" -i \"").Append(strDirInputSQL).Append("\"").Append(" -h-1 -W -w 36 -s \"\" -o \"").Append(strOutputFileFullPathName).Append("\"");
            processStartInfo.Arguments = sbSqlcmdArguments.ToString();
            processStartInfo.RedirectStandardError = true; //#### "By default, this property is false, and Error data is sent to the Stream inherited from the parent process." ####
            processStartInfo.UseShellExecute = false;   // If you don’t need to start a process using the system shell, you can increase performance by setting UseShellExecute to false.
            processStartInfo.CreateNoWindow = true;  //Gets or sets a value indicating whether to start the process in a new window.  If you do not wish to open a new window, set CreateNoWindow to true.
            // Standard error is redirected so that StartProcess can collect the tool's error text
            // into sbResMsg.
            var bolRes = SystemProcessUtility.StartProcess(processStartInfo, true, SystemProcessUtility.MessageMode.All, sbResMsg);

            if (bolRes)
            {
                // Replace acts on the whole builder, so every occurrence of the placeholder in
                // sbResMsg is replaced, not only the one in the message just added.
                sbResMsg.AppendLine().Append(Resources.USRMSGTXT_EXPORT_DETT).Replace(Resources.APPSTR_PLACEHOLDER_PARAM1, strOutputFileFullPathName);
            }
            return bolRes;
        }
        public static readonly int MaxRowLoadedResultSetInternalFixed = 1000;

        /// <summary>
        /// Racchiude un valore fra doppi apici come singolo argomento della riga di comando.
        /// </summary>
        private static string QuoteArgument(string strValue)
        {
            // Follows the Windows command-line parsing rule: backslashes before a quote are
            // doubled and the quote is escaped. For example, a\"b becomes a\\\"b.
            var strEscaped = Regex.Replace(strValue ?? string.Empty, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so that they do not escape the closing quote added
            // below. For example, c:\dir\ becomes c:\dir\\.
            strEscaped = Regex.Replace(strEscaped, @"(\\+)$", @"$1$1");
            return "\"" + strEscaped + "\"";
        }
    }
}
