namespace DRAROTEC.Common.Sys
{
	/// <summary>
	/// Metodi di estensione per le stringhe.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Vero per la stringa vuota; anche null è considerato vuoto. Gli spazi non sono vuoti.
		/// </summary>
		public static bool IsEmpty(this string s)
		{
			return string.IsNullOrEmpty(s);
		}
	}
}
