using System;
using System.IO;
using System.Text;

namespace DRAROTEC.Common.Sys
{
	/// <summary>
	/// Cartelle standard dei programmi DRAROTEC.
	/// </summary>
	public static class DRAROTECFileNamesUtility
	{
		/// <summary>
		/// Nome della cartella DRAROTEC nelle cartelle dati del sistema e dell'utente.
		/// </summary>
		private const string DRAROTEC_FOLDER_NAME = "DRAROTEC";

		/// <summary>
		/// Cartella dati condivisa da tutti gli utenti: &lt;CommonApplicationData&gt;/DRAROTEC
		/// (C:\ProgramData\DRAROTEC su Windows). La crea se manca.
		/// Restituisce "" e il motivo in sbResMsg se non si può ricavare o creare.
		/// </summary>
		public static string GetDRAROTECProgramDataPathName(StringBuilder sbResMsg)
		{
			return GetDRAROTECPath(Environment.SpecialFolder.CommonApplicationData, null, sbResMsg);
		}

		/// <summary>
		/// Cartella dati locale dell'utente per l'applicazione AppGuid:
		/// &lt;LocalApplicationData&gt;/DRAROTEC/{guid} (guid nel formato "B", tra graffe).
		/// La crea se manca. Restituisce "" e il motivo in sbResMsg se non si può ricavare o creare.
		/// </summary>
		public static string GetLocalUserDataAppSpecificPath(Guid AppGuid, StringBuilder sbResMsg)
		{
			return GetDRAROTECPath(Environment.SpecialFolder.LocalApplicationData, AppGuid.ToString("B"), sbResMsg);
		}

		/// <summary>
		/// &lt;eFolder&gt;/DRAROTEC[/sSubFolder], creata se manca; "" in caso di errore.
		/// </summary>
		private static string GetDRAROTECPath(Environment.SpecialFolder eFolder, string sSubFolder, StringBuilder sbResMsg)
		{
			try
			{
				string sBase = Environment.GetFolderPath(eFolder, Environment.SpecialFolderOption.DoNotVerify);
				if (sBase.Length == 0)
				{
					sbResMsg.Append("Cartella di sistema ").Append(eFolder.ToString()).Append(" non disponibile.");
					return string.Empty;
				}

				string sPath = Path.Combine(sBase, DRAROTEC_FOLDER_NAME);
				if (sSubFolder != null)
					sPath = Path.Combine(sPath, sSubFolder);

				// Non fa nulla se la cartella esiste già.
				Directory.CreateDirectory(sPath);
				return sPath;
			}
			catch (IOException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			catch (UnauthorizedAccessException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			catch (ArgumentException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			catch (NotSupportedException exc)
			{
				// Comprende PlatformNotSupportedException.
				sbResMsg.Append(exc.Message);
			}
			return string.Empty;
		}
	}
}
