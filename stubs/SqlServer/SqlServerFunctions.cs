// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: the T-SQL (and Access) functions the
// code calls, registered on every SQLite connection. Dates come and go in the stored text form; an
// integer taken as a date counts days from 1900-01-01 (0), as in T-SQL.
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    internal static class SqlServerFunctions
    {
        public static void Register(SqliteConnection sqlite, SqlConnection owner)
        {
            sqlite.CreateFunction<object>("GETDATE", () => SqlValues.FormatDate(DateTime.Now));
            sqlite.CreateFunction<object>("NOW", () => SqlValues.FormatDate(DateTime.Now));
            sqlite.CreateFunction<object, object>("YEAR", d => SqlValues.ToDate(d)?.Year);
            sqlite.CreateFunction<object, object>("MONTH", d => SqlValues.ToDate(d)?.Month);
            sqlite.CreateFunction<object, object>("DAY", d => SqlValues.ToDate(d)?.Day);
            sqlite.CreateFunction<object, object, object, object>("DATEADD", DateAdd);
            sqlite.CreateFunction<object, object, object, object>("DATEDIFF", DateDiff);
            sqlite.CreateFunction<object, object>("DATALENGTH", DataLength);
            sqlite.CreateFunction<object>("NEWID", () => Guid.NewGuid().ToString("D"));
            sqlite.CreateFunction<object, object>("SERVERPROPERTY", ServerProperty);
            sqlite.CreateFunction<object, object, object>("FORMAT", Format);
            sqlite.CreateFunction<object, object, object>("CURSOR_STATUS", (scope, name) => owner.CursorStatus(Convert.ToString(name)));
            sqlite.CreateFunction<object>("ERROR_NUMBER", () => owner.CurrentError?.Number);
        }

        /// <summary>The T-SQL date part named by a bare word (made a string by the rewriter) or by an Access string.</summary>
        static string Part(object part)
        {
            string p = Convert.ToString(part, CultureInfo.InvariantCulture).Trim().ToLowerInvariant();
            switch (p)
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": case "h": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                default: throw new SqlException("'" + p + "' is not a recognized datepart option.", 155);
            }
        }

        static object DateAdd(object part, object number, object date)
        {
            string p = Part(part);
            DateTime? d = SqlValues.ToDate(date);
            if (d == null || number == null) return null;
            int n = (int)Math.Truncate(Convert.ToDouble(number, CultureInfo.InvariantCulture));
            DateTime v = d.Value;
            switch (p)
            {
                case "year": v = v.AddYears(n); break;
                case "quarter": v = v.AddMonths(3 * n); break;
                case "month": v = v.AddMonths(n); break;
                case "week": v = v.AddDays(7 * n); break;
                case "hour": v = v.AddHours(n); break;
                case "minute": v = v.AddMinutes(n); break;
                case "second": v = v.AddSeconds(n); break;
                case "millisecond": v = v.AddMilliseconds(n); break;
                default: v = v.AddDays(n); break; // day, dayofyear, weekday
            }
            return SqlValues.FormatDate(v);
        }

        /// <summary>The number of <paramref name="part"/> boundaries crossed from start to end, as T-SQL counts them.</summary>
        static object DateDiff(object part, object start, object end)
        {
            string p = Part(part);
            DateTime? s0 = SqlValues.ToDate(start), e0 = SqlValues.ToDate(end);
            if (s0 == null || e0 == null) return null;
            DateTime s = s0.Value, e = e0.Value;
            switch (p)
            {
                case "year": return (long)(e.Year - s.Year);
                case "quarter": return (long)((e.Year * 4 + (e.Month - 1) / 3) - (s.Year * 4 + (s.Month - 1) / 3));
                case "month": return (long)((e.Year * 12 + e.Month) - (s.Year * 12 + s.Month));
                case "week": // weeks start on Sunday; 1899-12-31 was a Sunday
                    var sunday = new DateTime(1899, 12, 31);
                    return (long)(Math.Floor((e.Date - sunday).Days / 7.0) - Math.Floor((s.Date - sunday).Days / 7.0));
                case "hour": return e.Ticks / TimeSpan.TicksPerHour - s.Ticks / TimeSpan.TicksPerHour;
                case "minute": return e.Ticks / TimeSpan.TicksPerMinute - s.Ticks / TimeSpan.TicksPerMinute;
                case "second": return e.Ticks / TimeSpan.TicksPerSecond - s.Ticks / TimeSpan.TicksPerSecond;
                case "millisecond": return e.Ticks / TimeSpan.TicksPerMillisecond - s.Ticks / TimeSpan.TicksPerMillisecond;
                default: return (long)(e.Date - s.Date).Days;
            }
        }

        /// <summary>Bytes of a value: text counts 2 a character (nvarchar); an integer counts 8, since the only
        /// integer column measured is a rowversion.</summary>
        static object DataLength(object v)
        {
            switch (v)
            {
                case null: return null;
                case byte[] b: return b.Length;
                case string s: return 2 * s.Length;
                default: return 8;
            }
        }

        /// <summary>FORMAT(value, format) with a .NET format string, as T-SQL does it: a number, or a date
        /// (stored as text); NULL for a format .NET refuses.</summary>
        static object Format(object v, object format)
        {
            if (v == null || format == null) return null;
            string f = Convert.ToString(format, CultureInfo.InvariantCulture);
            try
            {
                switch (v)
                {
                    case long l: return l.ToString(f, CultureInfo.InvariantCulture);
                    case double x: return x.ToString(f, CultureInfo.InvariantCulture);
                    default: return SqlValues.ToDate(v).Value.ToString(f, CultureInfo.InvariantCulture);
                }
            }
            catch (FormatException) { return null; }
        }

        static object ServerProperty(object name)
        {
            switch (Convert.ToString(name, CultureInfo.InvariantCulture).ToLowerInvariant())
            {
                case "editionid": return -2117995310L; // Developer Edition
                case "engineedition": return 3;        // Enterprise / Developer
                case "productversion": return "16.0.1000.6";
                case "productmajorversion": return "16";
                case "productminorversion": return "0";
                default: return null;
            }
        }
    }
}
