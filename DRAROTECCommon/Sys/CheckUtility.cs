namespace DRAROTEC.Common.Sys
{
	/// <summary>
	/// Controlli di validità sui dati.
	/// </summary>
	public static class CheckUtility
	{
		/// <summary>
		/// Vero solo se la stringa non è vuota ed è fatta di sole cifre da 0 a 9: segni, spazi,
		/// separatori decimali e cifre non latine la rendono non numerica.
		/// </summary>
		public static bool IsNumeric(string s)
		{
			if (string.IsNullOrEmpty(s))
				return false;

			foreach (char c in s)
			{
				if (c < '0' || c > '9')
					return false;
			}
			return true;
		}
	}
}
