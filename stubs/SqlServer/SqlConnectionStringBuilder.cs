// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: the connection string builder.
// "Data Source" names a folder and "Initial Catalog" a database file <folder>/<name>.db in it.
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlClient
{
    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        // Synonyms that SQL Server accepts, mapped to the keyword this builder keeps.
        static readonly Dictionary<string, string> Synonyms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Data Source"] = "Data Source", ["Server"] = "Data Source", ["Address"] = "Data Source",
            ["Addr"] = "Data Source", ["Network Address"] = "Data Source",
            ["Initial Catalog"] = "Initial Catalog", ["Database"] = "Initial Catalog",
            ["User ID"] = "User ID", ["UID"] = "User ID", ["User"] = "User ID",
            ["Password"] = "Password", ["PWD"] = "Password",
            ["Integrated Security"] = "Integrated Security", ["Trusted_Connection"] = "Integrated Security",
        };

        public SqlConnectionStringBuilder() { }

        public SqlConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        static string Canonical(string keyword) =>
            keyword != null && Synonyms.TryGetValue(keyword.Trim(), out string k) ? k : keyword;

        public override object this[string keyword]
        {
            get => TryGetValue(Canonical(keyword), out object v) ? v : "";
            // Any keyword is stored, and reading one that was never set gives the empty string;
            // real SqlConnectionStringBuilder throws ArgumentException for a keyword it does not
            // support and knows more synonyms than the table above.
            set => base[Canonical(keyword)] = value;
        }

        public override bool ContainsKey(string keyword) => base.ContainsKey(Canonical(keyword));

        public override bool Remove(string keyword) => base.Remove(Canonical(keyword));

        string Get(string keyword) => Convert.ToString(this[keyword]) ?? "";

        public string DataSource { get => Get("Data Source"); set => this["Data Source"] = value; }

        public string InitialCatalog { get => Get("Initial Catalog"); set => this["Initial Catalog"] = value; }

        public string UserID { get => Get("User ID"); set => this["User ID"] = value; }

        public string Password { get => Get("Password"); set => this["Password"] = value; }

        public bool IntegratedSecurity
        {
            get
            {
                string v = Get("Integrated Security").Trim();
                return v.Equals("true", StringComparison.OrdinalIgnoreCase) || v.Equals("sspi", StringComparison.OrdinalIgnoreCase)
                    || v.Equals("yes", StringComparison.OrdinalIgnoreCase);
            }
            set => this["Integrated Security"] = value ? "True" : "False";
        }
    }
}
