// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: command parameters. They are bound to
// SQLite by name (@name); OUTPUT and InputOutput parameters get the value the batch leaves in them.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter : DbParameter
    {
        SqlDbType? sqlDbType;
        string name = "", sourceColumn = "";

        public SqlParameter() { }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
            : this(parameterName, dbType)
        {
            Size = size;
        }

        public override string ParameterName { get => name; set => name = value ?? ""; }

        /// <summary>The type set, else the one the value implies, else NVarChar (as SqlClient does).</summary>
        public SqlDbType SqlDbType
        {
            get => sqlDbType ?? Infer(Value);
            set => sqlDbType = value;
        }

        public override DbType DbType
        {
            get => ToDbType(SqlDbType);
            set => sqlDbType = FromDbType(value);
        }

        public override void ResetDbType() => sqlDbType = null;

        internal bool HasType => sqlDbType != null;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get => sourceColumn; set => sourceColumn = value ?? ""; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        public override string ToString() => ParameterName;

        /// <summary>The value as SQLite gets it: a rowversion given as bytes becomes its integer.</summary>
        internal object SqliteValue =>
            SqlDbType == SqlDbType.Timestamp && Value is byte[] b && b.Length == 8 ? SqlValues.RowVersionValue(b) : SqlValues.ToSqlite(Value);

        static SqlDbType Infer(object v)
        {
            switch (v)
            {
                case bool _: return SqlDbType.Bit;
                case byte _: return SqlDbType.TinyInt;
                case short _: return SqlDbType.SmallInt;
                case int _: return SqlDbType.Int;
                case long _: return SqlDbType.BigInt;
                case decimal _: return SqlDbType.Decimal;
                case double _: return SqlDbType.Float;
                case float _: return SqlDbType.Real;
                case DateTime _: return SqlDbType.DateTime;
                case Guid _: return SqlDbType.UniqueIdentifier;
                case byte[] _: return SqlDbType.VarBinary;
                case Enum e: return Infer(Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType())));
                // TimeSpan, DateTimeOffset, char arrays and the System.Data.SqlTypes types all
                // fall to NVarChar here. Real SqlClient infers Time for TimeSpan and
                // DateTimeOffset for DateTimeOffset.
                default: return SqlDbType.NVarChar;
            }
        }

        static DbType ToDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Binary: case SqlDbType.Image: case SqlDbType.Timestamp: case SqlDbType.VarBinary: return DbType.Binary;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.Char: return DbType.AnsiStringFixedLength;
                case SqlDbType.DateTime: case SqlDbType.SmallDateTime: return DbType.DateTime;
                case SqlDbType.Decimal: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Money: case SqlDbType.SmallMoney: return DbType.Currency;
                case SqlDbType.NChar: return DbType.StringFixedLength;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.Text: case SqlDbType.VarChar: return DbType.AnsiString;
                case SqlDbType.Variant: return DbType.Object;
                case SqlDbType.Xml: return DbType.Xml;
                case SqlDbType.Date: return DbType.Date;
                case SqlDbType.Time: return DbType.Time;
                case SqlDbType.DateTime2: return DbType.DateTime2;
                case SqlDbType.DateTimeOffset: return DbType.DateTimeOffset;
                default: return DbType.String; // NVarChar, NText
            }
        }

        static SqlDbType FromDbType(DbType t)
        {
            switch (t)
            {
                case DbType.Int64: case DbType.UInt32: return SqlDbType.BigInt;
                case DbType.Binary: return SqlDbType.VarBinary;
                case DbType.Boolean: return SqlDbType.Bit;
                case DbType.AnsiStringFixedLength: return SqlDbType.Char;
                case DbType.DateTime: return SqlDbType.DateTime;
                case DbType.Decimal: case DbType.UInt64: case DbType.VarNumeric: return SqlDbType.Decimal;
                case DbType.Double: return SqlDbType.Float;
                case DbType.Int32: case DbType.UInt16: return SqlDbType.Int;
                case DbType.Currency: return SqlDbType.Money;
                case DbType.StringFixedLength: return SqlDbType.NChar;
                case DbType.Single: return SqlDbType.Real;
                case DbType.Guid: return SqlDbType.UniqueIdentifier;
                case DbType.Int16: case DbType.SByte: return SqlDbType.SmallInt;
                case DbType.Byte: return SqlDbType.TinyInt;
                case DbType.AnsiString: return SqlDbType.VarChar;
                case DbType.Object: return SqlDbType.Variant;
                case DbType.Xml: return SqlDbType.Xml;
                case DbType.Date: return SqlDbType.Date;
                case DbType.Time: return SqlDbType.Time;
                case DbType.DateTime2: return SqlDbType.DateTime2;
                case DbType.DateTimeOffset: return SqlDbType.DateTimeOffset;
                default: return SqlDbType.NVarChar;
            }
        }
    }

    public sealed class SqlParameterCollection : DbParameterCollection
    {
        readonly List<SqlParameter> items = new List<SqlParameter>();

        internal SqlParameterCollection() { }

        public new SqlParameter this[int index] { get => items[index]; set => items[index] = value; }

        public new SqlParameter this[string parameterName]
        {
            get => items[IndexOrThrow(parameterName)];
            set => items[IndexOrThrow(parameterName)] = value;
        }

        public SqlParameter Add(SqlParameter value)
        {
            // No check is made that the parameter already belongs to a collection, so one
            // SqlParameter can be added twice or to two commands. Real SqlClient throws
            // ArgumentException when the parameter is already contained by another
            // SqlParameterCollection.
            items.Add(value ?? throw new ArgumentNullException(nameof(value)));
            return value;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) => Add(new SqlParameter(parameterName, sqlDbType));

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size) => Add(new SqlParameter(parameterName, sqlDbType, size));

        public SqlParameter AddWithValue(string parameterName, object value) => Add(new SqlParameter(parameterName, value));

        public override int Add(object value)
        {
            Add((SqlParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add((SqlParameter)v);
        }

        public override int Count => items.Count;
        public override object SyncRoot => ((ICollection)items).SyncRoot;
        public override void Clear() => items.Clear();
        public override bool Contains(object value) => value is SqlParameter p && items.Contains(p);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => value is SqlParameter p ? items.IndexOf(p) : -1;
        public override int IndexOf(string parameterName) => items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => items.Insert(index, (SqlParameter)value);
        public override void Remove(object value) => items.Remove((SqlParameter)value);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOrThrow(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOrThrow(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOrThrow(parameterName)] = (SqlParameter)value;

        int IndexOrThrow(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
            return i;
        }
    }
}
