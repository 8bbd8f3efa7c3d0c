using System;
using System.ComponentModel;
using System.Reflection;

namespace DRAROTEC.Data.Text
{
	public static class EnumTextExtensions
	{
		/// <summary>
		/// Restituisce il membro dell'enumerativo la cui Description è uguale al testo; senza
		/// corrispondenza restituisce il valore di default (0).
		/// </summary>
		public static T DescriptionToEnum<T>(this string sDescription) where T : struct
		{
			foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				DescriptionAttribute attr = fi.GetCustomAttribute<DescriptionAttribute>();
				if (attr != null && attr.Description == sDescription)
					return (T)fi.GetValue(null);
			}
			return default(T);
		}
	}
}
