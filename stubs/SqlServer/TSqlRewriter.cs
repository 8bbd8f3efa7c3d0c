// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: rewrites one plain T-SQL statement into
// SQLite: names (db.dbo.t), literals (N'..', 'yyyyMMdd'), functions (ISNULL, date parts,
// SCOPE_IDENTITY), TOP n, DELETE t WHERE, UPDATE .. FROM .. JOIN, and CREATE TABLE (IDENTITY,
// rowversion, case-insensitive text).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Data.SqlClient
{
    /// <summary>What the rewriter needs from the batch that runs the statement.</summary>
    internal interface IRewriteContext
    {
        /// <summary>The schema name under which database <paramref name="db"/> is reached (attaching it
        /// if needed), or null when it is the connection's own database.</summary>
        string SchemaOf(string db);
        /// <summary>The last identity of the batch (SCOPE_IDENTITY), null when no INSERT ran.</summary>
        object Identity { get; }
    }

    internal static class TSqlRewriter
    {
        /// <summary>The SQLite statements for one T-SQL statement (CREATE TABLE may need several).</summary>
        public static List<string> Rewrite(IList<Token> statement, IRewriteContext ctx)
        {
            var t = new List<Token>(statement);
            RewriteTokens(t, ctx);
            if (t.Count > 1 && t[0].Is("CREATE") && t[1].Is("TABLE"))
                return CreateTable(t);
            if (t[0].Is("DELETE") && t.Count > 1 && !t[1].Is("FROM"))
                t.Insert(1, Token.Word("FROM"));
            if (t[0].Is("UPDATE"))
                UpdateFrom(t);
            TopToLimit(t);
            return new List<string> { TSqlTokenizer.Join(t) };
        }

        /// <summary>The rewrites that look at a token and its neighbours only.</summary>
        static void RewriteTokens(List<Token> t, IRewriteContext ctx)
        {
            for (int i = 0; i < t.Count; i++)
            {
                Token k = t[i];
                bool dotBefore = i > 0 && t[i - 1].IsSymbol(".");
                // db.dbo.table -> schema.table (or table in the own database)
                if (k.IsIdentifier && !dotBefore && i + 4 < t.Count && t[i + 1].IsSymbol(".") && IsDbo(t[i + 2]) && t[i + 3].IsSymbol("."))
                {
                    // Only db.dbo.t is mapped to a schema; SQL Server's other three-part forms,
                    // such as db..t or a schema other than dbo, pass through unchanged.
                    string schema = ctx.SchemaOf(k.Name);
                    if (schema == null) { t.RemoveRange(i, 4); t[i].Leading = k.Leading; }
                    else { t[i] = new Token(TokenKind.Name, schema, k.Leading); t.RemoveRange(i + 1, 2); }
                    i--;
                    continue;
                }
                if (k.Kind == TokenKind.String)
                {
                    // Any 8- or 17-character literal in yyyyMMdd form becomes the stored date
                    // text, even where it is used as plain text, whereas SQL Server converts such
                    // a string only when it meets a date type.
                    string date = DateLiteral(k.StringValue);
                    if (date != null) t[i] = new Token(TokenKind.String, "'" + date + "'", k.Leading);
                }
                else if (k.Is("ISNULL") && Next(t, i, "("))
                    t[i] = new Token(TokenKind.Word, "IFNULL", k.Leading);
                else if (k.IsAny("DATEADD", "DATEDIFF") && Next(t, i, "(") && i + 2 < t.Count && t[i + 2].Kind == TokenKind.Word)
                    t[i + 2] = new Token(TokenKind.String, "'" + t[i + 2].Text + "'", t[i + 2].Leading);
                else if (k.Is("SCOPE_IDENTITY") && Next(t, i, "(") && i + 2 < t.Count && t[i + 2].IsSymbol(")"))
                {
                    // Both SCOPE_IDENTITY() and @@IDENTITY become a literal of the batch's last
                    // identity, fixed at rewrite time; in SQL Server @@IDENTITY also reports
                    // identities made by triggers in other scopes.
                    t.RemoveRange(i + 1, 2);
                    t[i] = new Token(TokenKind.Number, Literal(ctx.Identity), k.Leading);
                }
                else if (k.Is("@@IDENTITY"))
                    t[i] = new Token(TokenKind.Number, Literal(ctx.Identity), k.Leading);
            }
        }

        static bool IsDbo(Token k) => k.IsIdentifier && k.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase);

        static bool Next(List<Token> t, int i, string symbol) => i + 1 < t.Count && t[i + 1].IsSymbol(symbol);

        static string Literal(object v) => v == null ? "NULL" : Convert.ToString(v, CultureInfo.InvariantCulture);

        /// <summary>'yyyyMMdd' and 'yyyyMMdd HH:mm:ss' in the stored date form, else null.</summary>
        static string DateLiteral(string s)
        {
            string[] formats = { "yyyyMMdd", "yyyyMMdd HH:mm:ss" };
            if ((s.Length == 8 || s.Length == 17) && char.IsDigit(s[0])
                && DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d))
                return SqlValues.FormatDate(d);
            return null;
        }

        /// <summary>SELECT [DISTINCT] TOP n ... -> SELECT [DISTINCT] ... LIMIT n, at every level.</summary>
        static void TopToLimit(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && t[j].IsAny("DISTINCT", "ALL")) j++;
                if (j + 1 >= t.Count || !t[j].Is("TOP")) continue;
                // Only the row count moves into LIMIT; T-SQL's TOP ... PERCENT and WITH TIES get
                // no SQLite form here.
                int last = t[j + 1].IsSymbol("(") ? TSqlTokenizer.MatchParen(t, j + 1) : j + 1;
                var limit = t.GetRange(j + 1, last - j);
                t.RemoveRange(j, last - j + 1);
                // the SELECT ends where its enclosing parenthesis closes, or with the statement
                int end = t.Count, depth = 0;
                for (int m = i + 1; m < t.Count; m++)
                {
                    if (t[m].IsSymbol("(")) depth++;
                    else if (t[m].IsSymbol(")") && depth-- == 0) { end = m; break; }
                }
                limit.Insert(0, Token.Word("LIMIT"));
                limit[1].Leading = " ";
                t.InsertRange(end, limit);
            }
        }

        /// <summary>Index of the first word <paramref name="word"/> outside parentheses, from <paramref name="from"/>.</summary>
        public static int FindTopLevel(IList<Token> t, string word, int from = 0, int to = -1)
        {
            int depth = 0;
            for (int k = from; k < (to < 0 ? t.Count : to); k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")")) depth--;
                else if (depth == 0 && t[k].Is(word)) return k;
            }
            return -1;
        }

        /// <summary>UPDATE t SET .. FROM t JOIN u .. WHERE .. -> UPDATE t SET .. WHERE rowid IN (SELECT t.rowid FROM t JOIN u .. WHERE ..);
        /// also SET t.col = .. -> SET col = ..</summary>
        static void UpdateFrom(List<Token> t)
        {
            int set = FindTopLevel(t, "SET");
            if (set < 0) return;
            int from = FindTopLevel(t, "FROM", set);
            int setEnd = from >= 0 ? from : FindTopLevel(t, "WHERE", set) is int w && w >= 0 ? w : t.Count;
            for (int k = set + 1, depth = 0; k + 3 < setEnd; k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")")) depth--;
                else if (depth == 0 && (t[k - 1].Is("SET") || t[k - 1].IsSymbol(",")) && t[k].IsIdentifier
                         && t[k + 1].IsSymbol(".") && t[k + 2].IsIdentifier && t[k + 3].IsSymbol("="))
                {
                    t[k + 2].Leading = t[k].Leading;
                    t.RemoveRange(k, 2);
                    setEnd -= 2;
                    if (from >= 0) from -= 2;
                }
            }
            if (from < 0) return;

            // the target may be an alias of a table of the FROM clause
            Token target = t[set - 1];
            var table = new List<Token>(t.GetRange(1, set - 1));
            int where = FindTopLevel(t, "WHERE", from);
            int fromEnd = where >= 0 ? where : t.Count;
            for (int k = from + 2; k < fromEnd; k++)
            {
                int alias = t[k].Is("AS") ? k + 1 : k;
                if (alias < fromEnd && t[alias].IsIdentifier && t[alias].Name.Equals(target.Name, StringComparison.OrdinalIgnoreCase)
                    && t[k - 1].IsIdentifier && !t[k - 1].IsAny("JOIN", "FROM", "ON", "AND", "OR"))
                {
                    int first = k - 1;
                    while (first >= 2 && t[first - 1].IsSymbol(".")) first -= 2;
                    table = t.GetRange(first, k - first);
                    break;
                }
            }

            // The SET expressions stay in the outer UPDATE, which sees only the target table, so
            // unlike SQL Server they cannot read columns of the joined tables.
            var result = new List<Token> { t[0] };
            result.AddRange(table);
            result.AddRange(t.GetRange(set, from - set));
            result.Add(Token.Word("WHERE"));
            result.Add(Token.Word("rowid"));
            result.Add(Token.Word("IN"));
            result.Add(Token.Symbol("("));
            result.Add(Token.Word("SELECT"));
            result.Add(new Token(target.Kind, target.Text, " "));
            result.Add(new Token(TokenKind.Symbol, ".", ""));
            result.Add(new Token(TokenKind.Word, "rowid", ""));
            result.AddRange(t.GetRange(from, t.Count - from));
            result.Add(Token.Symbol(")"));
            t.Clear();
            t.AddRange(result);
        }

        /// <summary>CREATE TABLE in T-SQL -> CREATE TABLE for SQLite, plus the triggers of its rowversion columns.</summary>
        static List<string> CreateTable(List<Token> t)
        {
            int open = t.FindIndex(k => k.IsSymbol("("));
            int close = TSqlTokenizer.MatchParen(t, open);
            var head = t.GetRange(0, open);
            Token tableName = head[head.Count - 1];
            var defs = TSqlTokenizer.SplitCommas(t, open + 1, close);

            var columns = new List<string>();
            var rowversions = new List<Token>();
            foreach (var d in defs)
            {
                if (d.Count == 0) continue;
                if (IsTableConstraint(d))
                {
                    columns.Add(TSqlTokenizer.Join(d));
                    continue;
                }

                string name = d[0].Text;
                string type = d.Count > 1 && d[1].Kind == TokenKind.Word ? d[1].Text.ToLowerInvariant() : "";
                int rest = 2;
                if (rest < d.Count && d[rest].IsSymbol("("))
                {
                    int c = TSqlTokenizer.MatchParen(d, rest);
                    if (d[rest + 1].Is("MAX")) d.RemoveRange(rest, c - rest + 1);
                    else rest = c + 1;
                }

                int identity = d.FindIndex(k => k.Is("IDENTITY"));
                if (identity >= 0)
                {
                    // The seed and increment of IDENTITY(s, i) and the rest of the definition are
                    // dropped, and the column becomes the primary key, which SQL Server's IDENTITY
                    // alone does not make it.
                    columns.Add(name + " INTEGER PRIMARY KEY AUTOINCREMENT");
                    continue;
                }

                if (type == "rowversion")
                {
                    columns.Add(name + " " + type); // filled by the triggers, so never NOT NULL
                    rowversions.Add(d[0]);
                    continue;
                }

                var rest2 = d.GetRange(rest, d.Count - rest);
                bool isText = SqlValues.KindOf(type) == ColumnKind.String || type == "uniqueidentifier";
                var col = d.GetRange(0, rest);
                if (isText) { col.Add(Token.Word("COLLATE")); col.Add(Token.Word("NOCASE")); }
                col.AddRange(rest2);
                columns.Add(TSqlTokenizer.Join(col));
            }

            var result = new List<string>
            {
                TSqlTokenizer.Join(head) + " (\r\n  " + string.Join(",\r\n  ", columns) + "\r\n)",
            };
            if (rowversions.Count > 0)
            {
                // A rowversion here is an integer from the shared __dbts counter, set by triggers,
                // not SQL Server's 8-byte binary value.
                result.Add("CREATE TABLE IF NOT EXISTS __dbts (value INTEGER NOT NULL)");
                result.Add("INSERT INTO __dbts (value) SELECT 0 WHERE NOT EXISTS (SELECT 1 FROM __dbts)");
                string table = tableName.Text, bare = tableName.Name;
                foreach (Token rv in rowversions)
                {
                    string col = rv.Text, set = " BEGIN UPDATE __dbts SET value = value + 1; UPDATE " + table + " SET " + col
                                                + " = (SELECT value FROM __dbts) WHERE rowid = NEW.rowid; END";
                    result.Add("CREATE TRIGGER " + SqlConnection.Quote("__rv_ins_" + bare + "_" + rv.Name) + " AFTER INSERT ON " + table + set);
                    result.Add("CREATE TRIGGER " + SqlConnection.Quote("__rv_upd_" + bare + "_" + rv.Name) + " AFTER UPDATE ON " + table
                               + " WHEN NEW." + col + " IS OLD." + col + set);
                }
            }
            return result;
        }

        static bool IsTableConstraint(List<Token> d) =>
            d.Count > 0 && d[0].Is("PRIMARY");
    }
}
