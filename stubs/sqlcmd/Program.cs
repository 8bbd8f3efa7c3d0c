// Stand-in for SQLCMD.exe, the SQL Server command-line tool, over the SQL Server stand-in
// (stubs/SqlServer): SQL Server and its tools cannot run here. It takes the options that
// HandleData.ExportToSelesta passes: -S server (the stand-in's Data Source folder), -d database,
// -U/-P login, -i script file (split on GO), -o output file (standard output without it), and the
// output format -h-1 (no column headers), -W (trailing blanks trimmed), -w n (lines of at most n
// characters, longer ones wrapped) and -s (column separator, "" for none). It writes the rows of
// every result set; "(n rows affected)" is never written, as if SET NOCOUNT ON were always set.
// Values appear as SQLCMD shows them: NULL, dates as yyyy-MM-dd HH:mm:ss.fff, binary as 0x....
// An error goes to standard error with exit code 1.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.Sqlcmd
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			try
			{
				Dictionary<string, string> opt = ParseArgs(args);
				if (!opt.ContainsKey("-i"))
					throw new ArgumentException("Sqlcmd: the -i option (input file) is required.");

				SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder
				{
					DataSource = Get(opt, "-S", "."),
					InitialCatalog = Get(opt, "-d", "master")
				};
				if (opt.ContainsKey("-U"))
				{
					csb.UserID = opt["-U"];
					csb.Password = Get(opt, "-P", "");
				}
				bool bHeaders = Get(opt, "-h", "0") != "-1";
				bool bTrim = opt.ContainsKey("-W");
				int iWidth = int.Parse(Get(opt, "-w", "80"), CultureInfo.InvariantCulture);
				string sSep = Get(opt, "-s", " ");

				StringBuilder sbOut = new StringBuilder();
				using (SqlConnection conn = new SqlConnection(csb.ConnectionString))
				{
					conn.Open();
					string sScript = File.ReadAllText(opt["-i"]);
					foreach (string sBatch in Regex.Split(sScript, @"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline))
					{
						if (sBatch.Trim().Length == 0)
							continue;
						using (SqlDataReader sdr = new SqlCommand(sBatch, conn).ExecuteReader())
							do
							{
								if (sdr.FieldCount == 0)
									continue;
								if (bHeaders)
									WriteLine(sbOut, Enumerable.Range(0, sdr.FieldCount).Select(sdr.GetName), sSep, bTrim, iWidth);
								while (sdr.Read())
									WriteLine(sbOut, Enumerable.Range(0, sdr.FieldCount).Select(i => Text(sdr.GetValue(i))), sSep, bTrim, iWidth);
							} while (sdr.NextResult());
					}
				}

				if (opt.ContainsKey("-o"))
					File.WriteAllText(opt["-o"], sbOut.ToString());
				else
					Console.Out.Write(sbOut.ToString());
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

		private static string Get(Dictionary<string, string> opt, string sName, string sDefault)
		{
			return opt.TryGetValue(sName, out string s) ? s : sDefault;
		}

		private static string Text(object v)
		{
			switch (v)
			{
				case DBNull _: return "NULL";
				case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
				case bool b: return b ? "1" : "0";
				case byte[] bytes: return "0x" + Convert.ToHexString(bytes);
				default: return Convert.ToString(v, CultureInfo.InvariantCulture);
			}
		}

		private static void WriteLine(StringBuilder sbOut, IEnumerable<string> values, string sSep, bool bTrim, int iWidth)
		{
			string sLine = string.Join(sSep, bTrim ? values.Select(s => s.TrimEnd()) : values);
			if (bTrim)
				sLine = sLine.TrimEnd();
			for (int i = 0; i < sLine.Length; i += iWidth)
				sbOut.Append(sLine, i, Math.Min(iWidth, sLine.Length - i)).AppendLine();
			if (sLine.Length == 0)
				sbOut.AppendLine();
		}
	}
}
