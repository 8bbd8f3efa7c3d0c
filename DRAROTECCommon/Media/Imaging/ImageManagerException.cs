using System;
using System.Text;

namespace DRAROTEC.Media.Imaging
{
	/// <summary>
	/// Errore nel trattamento di un'immagine, con un testo per l'utente (UserMessage) distinto dal
	/// messaggio tecnico (Message). UserMessage può contenere il segnaposto del primo parametro
	/// (APPSTR_PLACEHOLDER_PARAM1 delle risorse), che il chiamante sostituisce.
	/// </summary>
	public class ImageManagerException : Exception
	{
		#region Costruttori
		/// <summary>
		/// sMethodName è il metodo che ha rilevato l'errore, sDetail il dettaglio tecnico e
		/// sFileName il file o l'URI dell'immagine: entrano nel messaggio tecnico quando non sono
		/// vuoti. inner è l'eccezione d'origine, se c'è.
		/// </summary>
		public ImageManagerException(string sUserMessage, string sMethodName, string sDetail, string sFileName, Exception inner)
			: base(BuildMessage(sUserMessage, sMethodName, sDetail, sFileName), inner)
		{
			UserMessage = sUserMessage;
		}
		#endregion

		#region Proprietà
		/// <summary>
		/// Testo da mostrare all'utente.
		/// </summary>
		public string UserMessage { get; set; }
		#endregion

		#region Metodi privati
		/// <summary>
		/// "metodo: testo per l'utente", poi il dettaglio e il file su righe proprie.
		/// </summary>
		private static string BuildMessage(string sUserMessage, string sMethodName, string sDetail, string sFileName)
		{
			StringBuilder sbMsg = new StringBuilder();
			if (!string.IsNullOrEmpty(sMethodName))
				sbMsg.Append(sMethodName).Append(": ");
			sbMsg.Append(sUserMessage);
			if (!string.IsNullOrEmpty(sDetail))
				sbMsg.AppendLine().Append(sDetail);
			if (!string.IsNullOrEmpty(sFileName))
				sbMsg.AppendLine().Append("File: ").Append(sFileName);
			return sbMsg.ToString();
		}
		#endregion
	}
}
