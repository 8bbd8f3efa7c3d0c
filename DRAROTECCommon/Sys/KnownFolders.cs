using System;
using System.Runtime.InteropServices;

namespace DRAROTEC.Common.Sys
{
	/// <summary>
	/// Cartelle note dell'utente.
	/// </summary>
	public enum KnownFolder
	{
		/// <summary>
		/// Immagini dell'utente.
		/// </summary>
		Pictures
	}

	/// <summary>
	/// Percorsi delle cartelle note.
	/// </summary>
	public static class KnownFolders
	{
		/// <summary>
		/// HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND), l'errore di SHGetKnownFolderPath per una
		/// cartella che non esiste.
		/// </summary>
		private const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);

		/// <summary>
		/// Percorso della cartella nota, che deve esistere.
		/// Lancia ExternalException se la cartella non si può ricavare o non esiste.
		/// </summary>
		public static string GetPath(KnownFolder eFolder)
		{
			Environment.SpecialFolder eSpecialFolder;
			switch (eFolder)
			{
				case KnownFolder.Pictures:
					{
						eSpecialFolder = Environment.SpecialFolder.MyPictures;
					} break;
				default:
					throw new ArgumentOutOfRangeException("eFolder", eFolder, "Cartella nota non gestita.");
			}

			// Senza opzioni GetFolderPath restituisce "" quando la cartella non esiste.
			string sPath = Environment.GetFolderPath(eSpecialFolder);
			if (string.IsNullOrEmpty(sPath))
				throw new ExternalException("La cartella " + eFolder.ToString() + " non è disponibile.", E_FILE_NOT_FOUND);

			return sPath;
		}
	}
}
