// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: how values cross between .NET, SQLite
// storage and the T-SQL column types (dates are stored as text "yyyy-MM-dd HH:mm:ss.fff", GUIDs as
// lower-case text, bit as 0/1, rowversion as an increasing integer).
using System.Globalization;
using System.IO;

namespace System.Data.SqlClient
{
    /// <summary>What a result column holds, after the T-SQL type it was declared with.</summary>
    internal enum ColumnKind { Auto, Bool, Byte, Int16, Int32, Int64, Decimal, Double, Single, DateTime, Guid, String, Bytes, RowVersion }

    internal static class SqlValues
    {
        /// <summary>
        /// SQL Server's datetime rounds to steps of .000, .003 and .007 seconds, and datetime2
        /// keeps 100 ns. This form keeps whole milliseconds for every date type, with no rounding.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>Day 0 of SQL Server's integers-as-dates.</summary>
        public static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss",
            "yyyyMMdd HH:mm:ss.fff", "yyyyMMdd HH:mm", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyyMMddHHmmss",
        };

        public static string FormatDate(DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

        public static bool IsStoredDateText(string s) =>
            s.Length == 23 && s[4] == '-' && s[7] == '-' && s[10] == ' ' && s[13] == ':' && s[16] == ':' && s[19] == '.'
            && DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);

        /// <summary>A value of SQLite (or .NET) read as a date: text is parsed, numbers count days from 1900-01-01.</summary>
        public static DateTime? ToDate(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case DateTime d: return d;
                case DateTimeOffset o: return o.DateTime;
                case long l: return BaseDate.AddDays(l);
                case int i: return BaseDate.AddDays(i);
                case double x: return BaseDate.AddDays(x);
                case decimal m: return BaseDate.AddDays((double)m);
                case string s:
                    s = s.Trim();
                    if (DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime r)) return r;
                    if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out r)) return r;
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double n)) return BaseDate.AddDays(n);
                    throw new SqlException("Conversion failed when converting date and/or time from character string '" + s + "'.", 241);
                default: throw new SqlException("Cannot convert a value of type " + v.GetType().Name + " to datetime.", 206);
            }
        }

        /// <summary>A .NET value as SQLite should store or compare it.</summary>
        public static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return DBNull.Value;
                case string _: case long _: case double _: case byte[] _: return v;
                case DateTime d: return FormatDate(d);
                case DateTimeOffset o: return FormatDate(o.DateTime);
                case Guid g: return g.ToString("D");
                case bool b: return b ? 1L : 0L;
                case Enum e: return Convert.ToInt64(e, CultureInfo.InvariantCulture);
                // A decimal with a fraction becomes a double, so digits beyond about 15 to 17
                // significant ones are lost. SQL Server's decimal and money keep them exactly.
                case decimal m: return m == decimal.Truncate(m) && Math.Abs(m) < long.MaxValue ? (object)(long)m : (double)m;
                case float f: return (double)f;
                case char c: return c.ToString();
                case TimeSpan t: return t.ToString("c", CultureInfo.InvariantCulture);
                case Stream s: { var ms = new MemoryStream(); s.CopyTo(ms); return ms.ToArray(); }
                case ulong u: return (double)u;
                case IConvertible c when c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.UInt32:
                    return Convert.ToInt64(c, CultureInfo.InvariantCulture);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>The kind of a result column from its declared T-SQL type (null when it has none).</summary>
        public static ColumnKind KindOf(string declaredType)
        {
            if (string.IsNullOrEmpty(declaredType)) return ColumnKind.Auto;
            string t = declaredType.ToLowerInvariant();
            int p = t.IndexOf('(');
            if (p >= 0) t = t.Substring(0, p);
            switch (t.Trim())
            {
                case "bit": return ColumnKind.Bool;
                case "tinyint": return ColumnKind.Byte;
                case "smallint": return ColumnKind.Int16;
                case "int": case "integer": return ColumnKind.Int32; // "integer" is what IDENTITY columns become
                case "bigint": return ColumnKind.Int64;
                case "money": case "smallmoney": case "decimal": case "numeric": return ColumnKind.Decimal;
                case "float": case "double": return ColumnKind.Double;
                case "real": return ColumnKind.Single;
                case "datetime": case "smalldatetime": case "date": case "datetime2": return ColumnKind.DateTime;
                case "uniqueidentifier": return ColumnKind.Guid;
                case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": case "sysname": case "xml":
                    return ColumnKind.String;
                case "image": case "varbinary": case "binary": case "blob": return ColumnKind.Bytes;
                case "rowversion": case "timestamp": return ColumnKind.RowVersion;
                default: return ColumnKind.Auto;
            }
        }

        public static Type TypeOf(ColumnKind kind)
        {
            switch (kind)
            {
                case ColumnKind.Bool: return typeof(bool);
                case ColumnKind.Byte: return typeof(byte);
                case ColumnKind.Int16: return typeof(short);
                case ColumnKind.Int32: return typeof(int);
                case ColumnKind.Int64: return typeof(long);
                case ColumnKind.Decimal: return typeof(decimal);
                case ColumnKind.Double: return typeof(double);
                case ColumnKind.Single: return typeof(float);
                case ColumnKind.DateTime: return typeof(DateTime);
                case ColumnKind.Guid: return typeof(Guid);
                case ColumnKind.String: return typeof(string);
                case ColumnKind.Bytes: case ColumnKind.RowVersion: return typeof(byte[]);
                default: return typeof(object);
            }
        }

        /// <summary>The kind of a column without a declared type, from the value SQLite gave.</summary>
        public static ColumnKind KindOfValue(object raw)
        {
            switch (raw)
            {
                case long _: return ColumnKind.Int64;
                case double _: return ColumnKind.Double;
                case byte[] _: return ColumnKind.Bytes;
                // A column with no declared type comes back as a DateTime whenever its text
                // matches the stored date form exactly, even if the expression was plain text. SQL
                // Server types such a column by its expression.
                case string s: return IsStoredDateText(s) ? ColumnKind.DateTime : ColumnKind.String;
                default: return ColumnKind.Auto;
            }
        }

        /// <summary>A value read from SQLite (long, double, string, byte[]) as the .NET type of its column.</summary>
        public static object FromSqlite(object raw, ColumnKind kind)
        {
            if (raw == null || raw is DBNull) return DBNull.Value;
            if (kind == ColumnKind.Auto) kind = KindOfValue(raw);
            try
            {
                var inv = CultureInfo.InvariantCulture;
                switch (kind)
                {
                    case ColumnKind.Bool: return raw is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToDouble(raw, inv) != 0;
                    case ColumnKind.Byte: return Convert.ToByte(raw, inv);
                    case ColumnKind.Int16: return Convert.ToInt16(raw, inv);
                    case ColumnKind.Int32: return Convert.ToInt32(raw, inv);
                    case ColumnKind.Int64: return Convert.ToInt64(raw, inv);
                    case ColumnKind.Decimal: return Convert.ToDecimal(raw, inv);
                    case ColumnKind.Double: return Convert.ToDouble(raw, inv);
                    case ColumnKind.Single: return Convert.ToSingle(raw, inv);
                    case ColumnKind.DateTime: return ToDate(raw).Value;
                    case ColumnKind.Guid: return raw is byte[] g ? new Guid(g) : Guid.Parse(Convert.ToString(raw, inv));
                    case ColumnKind.String: return raw is byte[] b ? Convert.ToBase64String(b) : Convert.ToString(raw, inv);
                    case ColumnKind.Bytes: return raw is byte[] ? raw : raw is string t ? System.Text.Encoding.Unicode.GetBytes(t) : raw;
                    case ColumnKind.RowVersion: return raw is byte[] ? raw : RowVersionBytes(Convert.ToInt64(raw, inv));
                    default: return raw;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is SqlException)
            {
                return raw; // a value that does not fit its declared type is handed back as stored
            }
        }

        /// <summary>The 8 bytes of a rowversion, big-endian as SQL Server gives them.</summary>
        public static byte[] RowVersionBytes(long value)
        {
            var b = new byte[8];
            for (int i = 7; i >= 0; i--) { b[i] = (byte)value; value >>= 8; }
            return b;
        }

        public static long RowVersionValue(byte[] b)
        {
            long v = 0;
            foreach (byte x in b) v = (v << 8) | x;
            return v;
        }

        /// <summary>A value converted to the .NET type of a parameter's SqlDbType (for OUTPUT parameters).</summary>
        public static object ToParameterType(object v, SqlDbType type)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (type)
                {
                    case SqlDbType.Bit: return FromSqlite(ToSqlite(v), ColumnKind.Bool);
                    case SqlDbType.TinyInt: return Convert.ToByte(v, inv);
                    case SqlDbType.SmallInt: return Convert.ToInt16(v, inv);
                    case SqlDbType.Int: return Convert.ToInt32(v, inv);
                    case SqlDbType.BigInt: return Convert.ToInt64(v, inv);
                    case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return Convert.ToDecimal(v, inv);
                    case SqlDbType.Float: return Convert.ToDouble(v, inv);
                    case SqlDbType.Real: return Convert.ToSingle(v, inv);
                    case SqlDbType.DateTime: case SqlDbType.SmallDateTime: case SqlDbType.Date: case SqlDbType.DateTime2: return ToDate(v).Value;
                    case SqlDbType.UniqueIdentifier: return v is Guid ? v : Guid.Parse(Convert.ToString(v, inv));
                    case SqlDbType.NVarChar: case SqlDbType.VarChar: case SqlDbType.NChar: case SqlDbType.Char:
                    // A DateTime becomes the stored form here. SQL Server's default conversion of
                    // datetime to a character type gives the 'mon dd yyyy hh:miAM' style instead.
                    case SqlDbType.NText: case SqlDbType.Text: return v is DateTime d ? FormatDate(d) : Convert.ToString(v, inv);
                    default: return v;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return v;
            }
        }
    }
}
