using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace DRAROTEC.Common.Sys
{
	/// <summary>
	/// Avvio di processi esterni e controlli sulla versione del sistema operativo.
	/// </summary>
	public static class SystemProcessUtility
	{
		#region Tipi
		/// <summary>
		/// Quali testi del processo vengono riportati nel messaggio di risultato.
		/// </summary>
		public enum MessageMode
		{
			/// <summary>
			/// Tutti: il testo d'errore del processo, l'output standard quando è reindirizzato
			/// e il codice di uscita quando è diverso da 0.
			/// </summary>
			All
		}
		#endregion

		#region Processi
		/// <summary>
		/// Avvia il processo descritto da psi e, con bWaitForExit, ne attende la fine.
		/// Atteso il processo, legge l'errore standard e l'output standard se sono reindirizzati
		/// in psi, e riporta in sbResMsg i testi scelti da eMessageMode.
		/// Restituisce true quando il processo è partito e, se atteso, è terminato con codice 0
		/// senza scrivere testo d'errore. Senza attesa gli output non vengono letti.
		/// Un avvio fallito (programma non trovato, psi non valido) restituisce false e il messaggio
		/// dell'errore in sbResMsg.
		/// </summary>
		public static bool StartProcess(ProcessStartInfo psi, bool bWaitForExit, MessageMode eMessageMode, StringBuilder sbResMsg)
		{
			bool bRes = false;

			try
			{
				using (Process proc = Process.Start(psi))
				{
					// Process.Start restituisce null quando non avvia un nuovo processo
					// (ad esempio con UseShellExecute e un processo già attivo che riceve il documento).
					if (proc == null)
					{
						sbResMsg.Append("Il processo ").Append(psi.FileName).Append(" non è stato avviato.");
						return false;
					}

					if (!bWaitForExit)
						return true;

					// I due flussi si leggono insieme: leggendone uno alla volta, un processo che
					// riempie il buffer dell'altro resterebbe bloccato.
					Task<string> taskStdErr = psi.RedirectStandardError ? proc.StandardError.ReadToEndAsync() : Task.FromResult(string.Empty);
					Task<string> taskStdOut = psi.RedirectStandardOutput ? proc.StandardOutput.ReadToEndAsync() : Task.FromResult(string.Empty);

					proc.WaitForExit();

					string sStdErr = taskStdErr.Result.Trim();
					string sStdOut = taskStdOut.Result.Trim();
					int iExitCode = proc.ExitCode;

					switch (eMessageMode)
					{
						case MessageMode.All:
							{
								if (sStdErr.Length > 0)
								{
									AppendLine(sbResMsg, sStdErr);
								}
								if (sStdOut.Length > 0)
								{
									AppendLine(sbResMsg, sStdOut);
								}
								if (iExitCode != 0)
								{
									AppendLine(sbResMsg, "Il processo " + psi.FileName + " è terminato con codice di uscita " + iExitCode.ToString() + ".");
								}
							} break;
					}

					bRes = iExitCode == 0 && sStdErr.Length == 0;
				}
			}
			catch (Win32Exception exc)
			{
				// Anche il programma non trovato arriva qui.
				sbResMsg.Append("Impossibile avviare ").Append(psi.FileName).Append(": ").Append(exc.Message);
			}
			catch (InvalidOperationException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			catch (PlatformNotSupportedException exc)
			{
				sbResMsg.Append(exc.Message);
			}

			return bRes;
		}

		/// <summary>
		/// Accoda il testo su una riga nuova, se sbResMsg contiene già qualcosa.
		/// </summary>
		private static void AppendLine(StringBuilder sbResMsg, string sText)
		{
			if (sbResMsg.Length > 0)
				sbResMsg.AppendLine();
			sbResMsg.Append(sText);
		}
		#endregion

		#region Versione del sistema operativo
		/// <summary>
		/// Windows 8 (6.2) o successivo. Falso fuori da Windows.
		/// </summary>
		public static bool IsRunningOnWindows8OrGreater()
		{
			return OperatingSystem.IsWindowsVersionAtLeast(6, 2);
		}

		/// <summary>
		/// Esattamente Windows 8 (6.2). Falso fuori da Windows.
		/// </summary>
		public static bool IsRunningOnWindows8()
		{
			return IsRunningOnWindowsVersion(6, 2);
		}

		/// <summary>
		/// Esattamente Windows 8.1 (6.3). Falso fuori da Windows.
		/// </summary>
		public static bool IsRunningOnWindows8Point1()
		{
			return IsRunningOnWindowsVersion(6, 3);
		}

		/// <summary>
		/// Windows 10 (10.0). Windows 11 ha la stessa versione 10.0 e risulta anch'esso vero.
		/// Falso fuori da Windows.
		/// </summary>
		public static bool IsRunningOnWindows10()
		{
			return IsRunningOnWindowsVersion(10, 0);
		}

		/// <summary>
		/// Su .NET Environment.OSVersion riporta la versione reale di Windows, anche senza manifest.
		/// </summary>
		private static bool IsRunningOnWindowsVersion(int iMajor, int iMinor)
		{
			if (!OperatingSystem.IsWindows())
				return false;

			Version ver = Environment.OSVersion.Version;
			return ver.Major == iMajor && ver.Minor == iMinor;
		}
		#endregion
	}
}
