using System;
using System.Data.Common;
using System.Globalization;

namespace DRAROTEC.Data
{
	/// <summary>
	/// Metodi di estensione per comporre testi SQL e leggere i valori dei DbDataReader.
	/// </summary>
	public static class DataExtensionMethods
	{
		#region Testi SQL
		/// <summary>
		/// Letterale SQL di testo: con bQuoted tra apici e con gli apici raddoppiati (O'Neil diventa
		/// 'O''Neil'), null NULL; senza bQuoted il testo com'è, null una stringa vuota.
		/// </summary>
		public static string ToSqlString(this string s, bool bQuoted = true)
		{
			if (s == null)
				return bQuoted ? "NULL" : string.Empty;

			string sEscaped = s.Replace("'", "''");
			return bQuoted ? "'" + sEscaped + "'" : s;
		}

		/// <summary>
		/// Parte destra di una condizione WHERE: "= n", oppure "IS NULL" senza valore.
		/// </summary>
		public static string ToSqlCondition(this int? v)
		{
			return v.HasValue ? "= " + v.Value.ToString(CultureInfo.InvariantCulture) : "IS NULL";
		}

		/// <summary>
		/// Numero nullable come letterale SQL con il punto decimale, o NULL.
		/// </summary>
		public static string ToSql<T>(this T? v) where T : struct
		{
			return v.HasValue ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : "NULL";
		}

		/// <summary>
		/// Data in formato ISO 8601 base (yyyyMMdd); bQuoted la racchiude tra apici.
		/// </summary>
		public static string ToIso8601BasicFormatDateString(this DateTime dt, bool bQuoted)
		{
			string s = dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
			return bQuoted ? "'" + s + "'" : s;
		}

		/// <summary>
		/// Come sopra; null diventa NULL.
		/// </summary>
		public static string ToIso8601BasicFormatDateString(this DateTime? dt, bool bQuoted)
		{
			return dt.HasValue ? dt.Value.ToIso8601BasicFormatDateString(bQuoted) : "NULL";
		}

		/// <summary>
		/// Data e ora in formato ISO 8601 base di 12 cifre (yyyyMMddHHmm), come vuole il
		/// tracciato Selesta.
		/// </summary>
		public static string ToIso8601BasicFormatFullString(this DateTime dt, bool bQuoted)
		{
			string s = dt.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture);
			return bQuoted ? "'" + s + "'" : s;
		}

		/// <summary>
		/// Letterale SQL dell'inizio del giorno (00:00:00).
		/// </summary>
		public static string ToHourStartSqlString(this DateTime dt)
		{
			return "'" + dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + " 00:00:00'";
		}

		/// <summary>
		/// Letterale SQL della fine del giorno (23:59:59).
		/// </summary>
		public static string To23e59e59SqlString(this DateTime dt)
		{
			return "'" + dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + " 23:59:59'";
		}

		/// <summary>
		/// Letterale SQL del primo giorno del mese alle 00:00:00.
		/// </summary>
		public static string ToThisMonthStartSqlString(this DateTime dt)
		{
			return "'" + dt.ToString("yyyyMM", CultureInfo.InvariantCulture) + "01 00:00:00'";
		}
		#endregion

		#region Testi per l'utente
		/// <summary>
		/// Data breve; una data mancante dà una stringa vuota con bEmptyIfNull, altrimenti un
		/// segnaposto.
		/// </summary>
		public static string ToShortDateString(this DateTime? dt, bool bEmptyIfNull)
		{
			if (dt.HasValue)
				return dt.Value.ToShortDateString();
			return bEmptyIfNull ? string.Empty : "--/--/----";
		}

		/// <summary>
		/// Data breve e ora breve; una data mancante come in ToShortDateString.
		/// </summary>
		public static string ToShortDateAndShortTimeString(this DateTime? dt, bool bEmptyIfNull = false)
		{
			if (dt.HasValue)
				return dt.Value.ToShortDateString() + " " + dt.Value.ToShortTimeString();
			return bEmptyIfNull ? string.Empty : "--/--/---- --:--";
		}
		#endregion

		#region Conversioni
		/// <summary>
		/// Valore letto dal database convertito in T; null e DBNull danno default(T).
		/// </summary>
		public static T ConvertFromDBVal<T>(this object obj)
		{
			if (obj == null || obj == DBNull.Value)
				return default(T);

			return (T)ChangeType(obj, typeof(T));
		}

		/// <summary>
		/// I 4 byte meno significativi di un rowversion (8 byte, il più significativo per primo),
		/// come li confronta SQL Server con un intero.
		/// </summary>
		public static int ToInt32(this byte[] bytes)
		{
			int iRes = 0;
			for (int i = Math.Max(0, bytes.Length - 4); i < bytes.Length; i++)
				iRes = (iRes << 8) | bytes[i];
			return iRes;
		}

		private static object ChangeType(object obj, Type type)
		{
			Type tTarget = Nullable.GetUnderlyingType(type) ?? type;
			if (tTarget.IsInstanceOfType(obj))
				return obj;
			if (tTarget == typeof(string))
				return Convert.ToString(obj, CultureInfo.InvariantCulture);
			if (tTarget.IsEnum)
				return Enum.ToObject(tTarget, obj);
			return Convert.ChangeType(obj, tTarget, CultureInfo.InvariantCulture);
		}
		#endregion

		#region DbDataReader
		/// <summary>
		/// Vero se il reader ha la colonna (ordinale in iOrdinal) e, con bCheckDBNull, se il suo
		/// valore corrente non è DBNull. Una colonna assente non solleva eccezioni.
		/// </summary>
		public static bool IsValidColumn(this DbDataReader dr, string sColumnName, out int iOrdinal, bool bCheckDBNull = false)
		{
			iOrdinal = -1;
			for (int i = 0; i < dr.FieldCount; i++)
			{
				if (string.Equals(dr.GetName(i), sColumnName, StringComparison.OrdinalIgnoreCase))
				{
					iOrdinal = i;
					return !bCheckDBNull || !dr.IsDBNull(i);
				}
			}
			return false;
		}

		/// <summary>
		/// Valore della colonna convertito in T; default(T) se la colonna manca o è DBNull.
		/// </summary>
		public static T GetColumnValue<T>(this DbDataReader dr, string sColumnName)
		{
			return dr.GetColumnValue(sColumnName, default(T));
		}

		/// <summary>
		/// Valore della colonna convertito in T; defaultValue se la colonna manca o è DBNull.
		/// </summary>
		public static T GetColumnValue<T>(this DbDataReader dr, string sColumnName, T defaultValue)
		{
			int iOrdinal;
			if (!dr.IsValidColumn(sColumnName, out iOrdinal, true))
				return defaultValue;

			return (T)ChangeType(dr.GetValue(iOrdinal), typeof(T));
		}
		#endregion
	}
}
