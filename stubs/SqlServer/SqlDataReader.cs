// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: the data reader. The batch has already
// run when it is made, so it reads result sets held in memory, with values typed after the T-SQL
// types the columns were declared with.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>One result set, read whole from SQLite.</summary>
    internal sealed class ResultSet
    {
        public string[] Names;
        public Type[] Types;
        public string[] TypeNames;
        public List<object[]> Rows = new List<object[]>();

        static readonly HashSet<string> StorageNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "INTEGER", "REAL", "TEXT", "BLOB" };

        public static ResultSet Load(SqliteDataReader r)
        {
            int n = r.FieldCount;
            var set = new ResultSet { Names = new string[n], Types = new Type[n], TypeNames = new string[n] };
            var kinds = new ColumnKind[n];
            DataTable schema = null;
            for (int i = 0; i < n; i++)
            {
                set.Names[i] = r.GetName(i);
                string declared = r.GetDataTypeName(i);
                // SQLite names a column without declared type after its value (INTEGER, REAL, TEXT, BLOB):
                // only a column taken from a table has really been declared so.
                if (StorageNames.Contains(declared))
                {
                    schema = schema ?? r.GetSchemaTable();
                    if (!(schema.Rows[i]["BaseColumnName"] is string b && b.Length > 0)) declared = null;
                }
                kinds[i] = SqlValues.KindOf(declared);
                set.TypeNames[i] = declared;
            }
            var raw = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? DBNull.Value : r.GetValue(i);
                raw.Add(row);
            }
            for (int i = 0; i < n; i++)
            {
                if (kinds[i] == ColumnKind.Auto) kinds[i] = KindOfValues(raw, i);
                set.Types[i] = SqlValues.TypeOf(kinds[i]);
                set.TypeNames[i] = set.TypeNames[i] ?? TSqlName(kinds[i]);
            }
            foreach (object[] row in raw)
            {
                for (int i = 0; i < n; i++) row[i] = SqlValues.FromSqlite(row[i], kinds[i]);
                set.Rows.Add(row);
            }
            return set;
        }

        /// <summary>The kind of a column without declared type, from all its values.</summary>
        static ColumnKind KindOfValues(List<object[]> rows, int i)
        {
            var kinds = new HashSet<ColumnKind>(rows.Where(r => !(r[i] is DBNull)).Select(r => SqlValues.KindOfValue(r[i])));
            if (kinds.Count == 1) return kinds.First();
            if (kinds.SetEquals(new[] { ColumnKind.Int64, ColumnKind.Double })) return ColumnKind.Double;
            if (kinds.SetEquals(new[] { ColumnKind.String, ColumnKind.DateTime })) return ColumnKind.String;
            return kinds.Count == 0 ? ColumnKind.String : ColumnKind.Auto;
        }

        static string TSqlName(ColumnKind k)
        {
            switch (k)
            {
                case ColumnKind.Int64: return "bigint";
                case ColumnKind.Double: return "float";
                case ColumnKind.DateTime: return "datetime";
                case ColumnKind.Bytes: return "varbinary";
                case ColumnKind.String: return "nvarchar";
                default: return "sql_variant";
            }
        }
    }

    public class SqlDataReader : DbDataReader
    {
        readonly List<ResultSet> sets;
        readonly Action onClose;
        int set, row = -1;
        bool closed;

        internal SqlDataReader(List<ResultSet> sets, int recordsAffected, Action onClose)
        {
            this.sets = sets;
            RecordsAffected = recordsAffected;
            this.onClose = onClose;
        }

        ResultSet Current
        {
            get
            {
                if (closed) throw new InvalidOperationException("Invalid attempt to call method when reader is closed.");
                return set < sets.Count ? sets[set] : null;
            }
        }

        object Cell(int ordinal)
        {
            ResultSet s = Current;
            if (s == null || row < 0 || row >= s.Rows.Count) throw new InvalidOperationException("Invalid attempt to read when no data is present.");
            return s.Rows[row][ordinal];
        }

        T Get<T>(int ordinal, Func<object, T> convert)
        {
            object v = Cell(ordinal);
            if (v is DBNull) throw new SqlNullValueException();
            if (v is T same) return same;
            try { return convert(v); }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is SqlException)
            {
                throw new InvalidCastException("Cannot read a " + v.GetType().Name + " as " + typeof(T).Name + ".", e);
            }
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public override int Depth => 0;
        public override int FieldCount => Current?.Names.Length ?? 0;
        public override bool HasRows => Current?.Rows.Count > 0;
        public override bool IsClosed => closed;
        public override int RecordsAffected { get; }

        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read()
        {
            ResultSet s = Current;
            if (s == null || row >= s.Rows.Count) return false;
            return ++row < s.Rows.Count;
        }

        public override bool NextResult()
        {
            if (Current == null) return false;
            set++;
            row = -1;
            return set < sets.Count;
        }

        public override string GetName(int ordinal) => Current.Names[ordinal];

        public override int GetOrdinal(string name)
        {
            ResultSet s = Current;
            int i = s == null ? -1 : Array.IndexOf(s.Names, name);
            if (i < 0 && s != null) i = Array.FindIndex(s.Names, x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
            if (i < 0) throw new IndexOutOfRangeException(name);
            return i;
        }

        public override Type GetFieldType(int ordinal) => Current.Types[ordinal];
        public override string GetDataTypeName(int ordinal) => Current.TypeNames[ordinal];
        public override object GetValue(int ordinal) => Cell(ordinal);
        public override bool IsDBNull(int ordinal) => Cell(ordinal) is DBNull;

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = Cell(i);
            return n;
        }

        /// <summary>
        /// Unlike real SqlClient, whose typed getters throw InvalidCastException unless the
        /// column's type matches exactly, these getters convert through Convert. For example,
        /// GetInt32 on an Int64 cell holding 7 gives 7, and GetString also formats dates and
        /// GetGuid parses text. Only format and overflow failures become InvalidCastException,
        /// through Get.
        /// </summary>
        public override bool GetBoolean(int ordinal) =>
            Get(ordinal, v => v is string s ? (s == "1" || bool.Parse(s)) : Convert.ToDouble(v, Inv) != 0);
        public override byte GetByte(int ordinal) => Get(ordinal, v => Convert.ToByte(v, Inv));
        public override short GetInt16(int ordinal) => Get(ordinal, v => Convert.ToInt16(v, Inv));
        public override int GetInt32(int ordinal) => Get(ordinal, v => Convert.ToInt32(v, Inv));
        public override long GetInt64(int ordinal) => Get(ordinal, v => Convert.ToInt64(v, Inv));
        public override decimal GetDecimal(int ordinal) => Get(ordinal, v => Convert.ToDecimal(v, Inv));
        public override double GetDouble(int ordinal) => Get(ordinal, v => Convert.ToDouble(v, Inv));
        public override float GetFloat(int ordinal) => Get(ordinal, v => Convert.ToSingle(v, Inv));
        public override char GetChar(int ordinal) => Get(ordinal, v => Convert.ToString(v, Inv)[0]);
        public override DateTime GetDateTime(int ordinal) => Get(ordinal, v => SqlValues.ToDate(v).Value);
        public override Guid GetGuid(int ordinal) => Get(ordinal, v => v is byte[] b ? new Guid(b) : Guid.Parse(Convert.ToString(v, Inv)));

        public override string GetString(int ordinal) =>
            Get(ordinal, v => v is DateTime d ? SqlValues.FormatDate(d) : v is byte[] ? throw new InvalidCastException("Unable to cast binary data to String.") : Convert.ToString(v, Inv));

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = Get<byte[]>(ordinal, v => throw new InvalidCastException("Unable to read " + v.GetType().Name + " as bytes."));
            if (buffer == null) return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string data = GetString(ordinal);
            if (buffer == null) return data.Length;
            int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override Stream GetStream(int ordinal) =>
            new MemoryStream(Get<byte[]>(ordinal, v => throw new InvalidCastException("Unable to read " + v.GetType().Name + " as a stream.")), false);

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, false);

        /// <summary>
        /// The table has only six columns, with ColumnSize always -1 and AllowDBNull always true.
        /// Real SqlClient fills many more columns (keys, precision, base table and more) with the
        /// server's metadata.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            ResultSet s = Current;
            if (s == null) return null;
            var table = new DataTable("SchemaTable");
            table.Columns.Add("ColumnName", typeof(string));
            table.Columns.Add("ColumnOrdinal", typeof(int));
            table.Columns.Add("ColumnSize", typeof(int));
            table.Columns.Add("DataType", typeof(Type));
            table.Columns.Add("DataTypeName", typeof(string));
            table.Columns.Add("AllowDBNull", typeof(bool));
            for (int i = 0; i < s.Names.Length; i++)
                table.Rows.Add(s.Names[i], i, -1, s.Types[i], s.TypeNames[i], true);
            return table;
        }

        public override void Close()
        {
            if (closed) return;
            closed = true;
            onClose?.Invoke();
        }
    }
}
