// Stand-in for SQLCMD.exe, the SQL Server command-line tool, over the SQL Server stand-in
// (stubs/SqlServer): SQL Server and its tools cannot run here. It takes the options that
// HandleData.ExportToSelesta passes: -S server (the stand-in's Data Source folder), -d database,
// -U/-P login (ignored: the stand-in has no logins), -i script file (run as one batch), -o output
// file, and the output format -h-1 (no column headers) and -W (trailing blanks trimmed), which are
// the only format it writes, -w n (lines of at most n characters, longer ones wrapped) and -s
// (column separator, "" for none). It writes the rows of the script's result set, whose columns are
// text; "(n rows affected)" is never written, as if SET NOCOUNT ON were always set. An error goes
// to standard error with exit code 1.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs.Sqlcmd
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			try
			{
				Dictionary<string, string> opt = ParseArgs(args);
				SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder
				{
					DataSource = opt["-S"],
					InitialCatalog = opt["-d"]
				};
				int iWidth = int.Parse(opt["-w"], CultureInfo.InvariantCulture);
				string sSep = opt["-s"];

				StringBuilder sbOut = new StringBuilder();
				using (SqlConnection conn = new SqlConnection(csb.ConnectionString))
				{
					conn.Open();
					using (SqlDataReader sdr = new SqlCommand(File.ReadAllText(opt["-i"]), conn).ExecuteReader())
						while (sdr.Read())
							WriteLine(sbOut, Enumerable.Range(0, sdr.FieldCount).Select(sdr.GetString), sSep, iWidth);
				}

				File.WriteAllText(opt["-o"], sbOut.ToString());
				return 0;
			}
			catch (Exception ex) when (ex is SqlException || ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is FormatException || ex is InvalidOperationException)
			{
				Console.Error.WriteLine(ex is SqlException sex ? "Msg " + sex.Number + ": " + sex.Message : ex.Message);
				return 1;
			}
		}

		/// <summary>
		/// Options as "-x value" or "-xvalue" (-h-1, -w36); -W takes no value.
		/// </summary>
		private static Dictionary<string, string> ParseArgs(string[] args)
		{
			Dictionary<string, string> opt = new Dictionary<string, string>(StringComparer.Ordinal);
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				if (a.Length < 2 || a[0] != '-')
					throw new ArgumentException("Sqlcmd: '" + a + "': unexpected argument.");
				string sName = a.Substring(0, 2);
				if (sName == "-W")
					opt[sName] = "";
				else if (a.Length > 2)
					opt[sName] = a.Substring(2);
				else if (i + 1 < args.Length)
					opt[sName] = args[++i];
				else
					throw new ArgumentException("Sqlcmd: '" + a + "': missing argument.");
			}
			return opt;
		}

		private static void WriteLine(StringBuilder sbOut, IEnumerable<string> values, string sSep, int iWidth)
		{
			string sLine = string.Join(sSep, values.Select(s => s.TrimEnd())).TrimEnd();
			for (int i = 0; i < sLine.Length; i += iWidth)
				sbOut.Append(sLine, i, Math.Min(iWidth, sLine.Length - i)).AppendLine();
		}
	}
}
