using System;
using System.IO;
using System.Security;
using System.Text;

namespace DRAROTEC.Common.Sys
{
	/// <summary>
	/// Operazioni sul file system.
	/// </summary>
	public static class FileSystemUtility
	{
		#region File
		/// <summary>
		/// Accoda a sbContent tutto il testo del file (la codifica si ricava dal BOM, altrimenti UTF-8).
		/// Se il file non si può leggere restituisce false, lascia sbContent com'era e accoda il
		/// motivo a sbResMsg.
		/// </summary>
		public static bool LoadTextFile(string sFullPathFileName, StringBuilder sbContent, StringBuilder sbResMsg)
		{
			try
			{
				sbContent.Append(File.ReadAllText(sFullPathFileName));
				return true;
			}
			catch (ArgumentException exc)
			{
				// Comprende ArgumentNullException: nome del file null, vuoto o non valido.
				sbResMsg.Append(exc.Message);
			}
			catch (IOException exc)
			{
				// Comprende file o cartella non trovati e percorso troppo lungo.
				sbResMsg.Append(exc.Message);
			}
			catch (UnauthorizedAccessException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			catch (NotSupportedException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			catch (SecurityException exc)
			{
				sbResMsg.Append(exc.Message);
			}
			return false;
		}
		#endregion

		#region Cartelle
		/// <summary>
		/// Vero se la cartella esiste. sNormalizedPath riceve allora il percorso completo e
		/// normalizzato (assoluto, senza separatore finale salvo per la radice); se la cartella non
		/// esiste riceve sPath così com'è.
		/// </summary>
		public static bool DirectoryExist(string sPath, out string sNormalizedPath)
		{
			sNormalizedPath = sPath;

			// Directory.Exists è falso anche per un percorso null, vuoto o non valido.
			if (!Directory.Exists(sPath))
				return false;

			sNormalizedPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(sPath));
			return true;
		}
		#endregion
	}
}
