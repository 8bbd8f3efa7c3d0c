// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: a small T-SQL batch interpreter. It
// splits a batch into statements, runs the control flow itself (IF/ELSE, BEGIN..END, TRY/CATCH,
// RAISERROR, THROW, variables, cursors, stored procedures) and hands every other statement, rewritten, to SQLite.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>A cursor declared on a connection. FETCH locks the fetched row of the first table of its query.</summary>
    internal sealed class SqlCursor
    {
        public List<Token> Query;
        public bool IsOpen;
        public ResultSet Rows;             // the rowid of the locked table is column 0 when LockTable is set
        public string LockFile, LockTable;
        public int Position = -1;
        public readonly List<string> Held = new List<string>();

        public void ReleaseLocks(SqlConnection owner)
        {
            foreach (string key in Held) RowLockRegistry.Release(key, owner);
            Held.Clear();
        }
    }

    internal sealed class TSqlBatch : IRewriteContext
    {
        readonly SqlConnection conn;
        readonly int timeout;
        readonly Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        bool noCount;

        public TSqlBatch(SqlConnection conn, int timeout)
        {
            this.conn = conn;
            this.timeout = timeout;
        }

        /// <summary>The result sets, one for each statement that returns rows.</summary>
        public readonly List<ResultSet> Results = new List<ResultSet>();
        /// <summary>Rows changed by INSERT, UPDATE and DELETE; -1 when none of them ran.</summary>
        public int RowsAffected = -1;
        public object Identity { get; private set; }
        public string SchemaOf(string db) => conn.SchemaOf(db);

        // ---------------------------------------------------------------- entry points

        public void RunText(string text, SqlParameterCollection parameters)
        {
            foreach (SqlParameter p in parameters) vars[VarName(p.ParameterName)] = p.SqliteValue;
            conn.RefreshSysDatabases();
            List<Token> tokens = TSqlTokenizer.Tokenize(text);
            if (IsCreateProcedure(tokens)) CreateProcedure(text, tokens);
            else Execute(new Parser(tokens).ParseBatch());
            CopyOutputs(parameters);
        }

        public void RunProcedure(string commandText, SqlParameterCollection parameters)
        {
            conn.RefreshSysDatabases();
            string name = TSqlTokenizer.Tokenize(commandText).Last(k => k.IsIdentifier).Name;
            string paramText, body;
            using (var c = conn.NewCommand("SELECT params, body FROM __procedures WHERE name = @n"))
            {
                c.Parameters.AddWithValue("@n", name);
                try
                {
                    using (var r = c.ExecuteReader())
                    {
                        if (!r.Read()) throw new SqlException("Could not find stored procedure '" + name + "'.", 2812);
                        paramText = r.GetString(0);
                        body = r.GetString(1);
                    }
                }
                catch (SqliteException) { throw new SqlException("Could not find stored procedure '" + name + "'.", 2812); }
            }

            var declared = ProcedureParameters(paramText);
            foreach (SqlParameter p in parameters)
                if (!declared.Any(d => d.Name.Equals(VarName(p.ParameterName), StringComparison.OrdinalIgnoreCase)))
                    throw new SqlException(p.ParameterName + " is not a parameter for procedure " + name + ".", 8145);
            // Each declared parameter must be supplied. Defaults written in the declaration are
            // not read, whereas T-SQL lets a parameter with a default be left out.
            foreach (var d in declared)
            {
                SqlParameter p = parameters.Cast<SqlParameter>().FirstOrDefault(x => VarName(x.ParameterName).Equals(d.Name, StringComparison.OrdinalIgnoreCase));
                if (p != null) vars[d.Name] = p.SqliteValue;
                else throw new SqlException("Procedure or function '" + name + "' expects parameter '" + d.Name + "', which was not supplied.", 201);
            }
            Execute(new Parser(TSqlTokenizer.Tokenize(body)).ParseBatch());
            foreach (var d in declared)
                if (!d.IsOutput) vars.Remove(d.Name); // only OUTPUT parameters hand a value back
            CopyOutputs(parameters);
        }

        static string VarName(string name) => name.StartsWith("@") ? name : "@" + name;

        void CopyOutputs(SqlParameterCollection parameters)
        {
            foreach (SqlParameter p in parameters)
            {
                if (p.Direction != ParameterDirection.Input && vars.TryGetValue(VarName(p.ParameterName), out object v))
                    p.Value = p.HasType ? SqlValues.ToParameterType(v, p.SqlDbType) : v;
            }
        }

        // ---------------------------------------------------------------- stored procedures

        sealed class ProcParam { public string Name; public bool IsOutput; }

        static bool IsCreateProcedure(List<Token> t) => t.Count > 3 && t[0].Is("CREATE") && t[1].Is("PROCEDURE");

        /// <summary>CREATE PROCEDURE name params AS body: stores the text of the parameters and of the body.</summary>
        void CreateProcedure(string text, List<Token> t)
        {
            string name = t[2].Name;
            int p = 3;
            int asAt = TSqlRewriter.FindTopLevel(t, "AS", p);
            if (asAt < 0) throw new SqlException("Incorrect syntax: CREATE PROCEDURE needs AS.", 102);
            string parameters = p < asAt ? text.Substring(t[p].Pos, t[asAt].Pos - t[p].Pos) : "";
            string body = text.Substring(t[asAt].Pos + 2);

            conn.Exec("CREATE TABLE IF NOT EXISTS __procedures (name nvarchar PRIMARY KEY COLLATE NOCASE, params nvarchar, body nvarchar)");
            using (var c = conn.NewCommand("SELECT COUNT(*) FROM __procedures WHERE name = @n"))
            {
                c.Parameters.AddWithValue("@n", name);
                if (Convert.ToInt64(c.ExecuteScalar()) > 0)
                    throw new SqlException("There is already an object named '" + name + "' in the database.", 2714);
            }
            conn.Exec("INSERT INTO __procedures (name, params, body) VALUES (@n, @p, @b)", ("@n", name), ("@p", parameters), ("@b", body));
        }

        static List<ProcParam> ProcedureParameters(string text)
        {
            List<Token> t = TSqlTokenizer.Tokenize(text);
            var list = new List<ProcParam>();
            foreach (List<Token> part in TSqlTokenizer.SplitCommas(t, 0, t.Count))
            {
                if (part.Count == 0) continue;
                // Only OUTPUT marks an output parameter. T-SQL also accepts OUT, which this list
                // reads as input, so that value is removed after the body runs and is never copied
                // back.
                list.Add(new ProcParam { Name = part[0].Text, IsOutput = part.Any(k => k.Is("OUTPUT")) });
            }
            return list;
        }

        // ---------------------------------------------------------------- parsing

        abstract class Node { }
        sealed class Stmt : Node { public List<Token> Tokens; }
        sealed class Block : Node { public readonly List<Node> Items = new List<Node>(); }
        sealed class IfNode : Node { public List<Token> Condition; public Node Then, Else; }
        sealed class TryNode : Node { public Block Try, Catch; }

        /// <summary>Splits the tokens into statements and groups them into blocks. A statement ends at ';' or,
        /// outside parentheses and CASE..END, where the next one begins: IF, ELSE, BEGIN, END, RAISERROR,
        /// OPEN, FETCH, CLOSE, DEALLOCATE, DECLARE, SET @var, SET option, and the statement words
        /// CREATE, INSERT, UPDATE, DELETE, DROP, ALTER, SELECT where they cannot continue the statement
        /// before.</summary>
        sealed class Parser
        {
            readonly List<Token> t;
            int p;

            public Parser(List<Token> tokens) { t = tokens; }

            public Block ParseBatch()
            {
                var b = new Block();
                while (SkipSemicolons()) b.Items.Add(ParseStatement());
                return b;
            }

            bool SkipSemicolons()
            {
                while (p < t.Count && t[p].IsSymbol(";")) p++;
                return p < t.Count;
            }

            bool PeekIs(int k, string word) => p + k < t.Count && t[p + k].Is(word);

            static SqlException Syntax(string near) => new SqlException("Incorrect syntax near '" + near + "'.", 102);

            Node ParseStatement()
            {
                Token k = t[p];
                if (k.Is("IF"))
                {
                    p++;
                    var node = new IfNode { Condition = ReadCondition() };
                    if (node.Condition.Count == 0 || !SkipSemicolons()) throw Syntax("IF");
                    node.Then = ParseStatement();
                    if (SkipSemicolons() && t[p].Is("ELSE"))
                    {
                        p++;
                        if (!SkipSemicolons()) throw Syntax("ELSE");
                        node.Else = ParseStatement();
                    }
                    return node;
                }
                if (k.Is("BEGIN"))
                {
                    if (PeekIs(1, "TRY"))
                    {
                        p += 2;
                        var node = new TryNode { Try = ParseBlock("TRY") };
                        if (!(SkipSemicolons() && PeekIs(0, "BEGIN") && PeekIs(1, "CATCH"))) throw Syntax("END TRY");
                        p += 2;
                        node.Catch = ParseBlock("CATCH");
                        return node;
                    }
                    p++;
                    return ParseBlock(null);
                }
                if (k.IsAny("END", "ELSE")) throw Syntax(k.Text);
                return new Stmt { Tokens = ReadSimple() };
            }

            Block ParseBlock(string closer)
            {
                var b = new Block();
                while (true)
                {
                    if (!SkipSemicolons()) throw new SqlException("Incorrect syntax: END " + closer + " expected.", 102);
                    if (t[p].Is("END") && (closer == null || PeekIs(1, closer)))
                    {
                        p += closer == null ? 1 : 2;
                        return b;
                    }
                    b.Items.Add(ParseStatement());
                }
            }

            static readonly string[] ConditionEnd =
            {
                "BEGIN", "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "IF", "RAISERROR", "DECLARE", "OPEN", "CLOSE",
                "FETCH", "DEALLOCATE", "EXEC", "EXECUTE", "CREATE", "DROP", "ALTER",
            };

            /// <summary>The condition of IF: up to the first statement keyword outside parentheses.</summary>
            List<Token> ReadCondition()
            {
                var list = new List<Token>();
                int depth = 0, cases = 0;
                for (; p < t.Count; p++)
                {
                    Token k = t[p];
                    if (depth == 0 && cases == 0 && list.Count > 0 && (k.IsSymbol(";") || k.IsAny(ConditionEnd))) break;
                    Track(k, ref depth, ref cases);
                    list.Add(k);
                }
                return list;
            }

            List<Token> ReadSimple()
            {
                var list = new List<Token>();
                int depth = 0, cases = 0;
                for (; p < t.Count; p++)
                {
                    Token k = t[p];
                    if (list.Count > 0 && depth == 0 && cases == 0)
                    {
                        if (k.IsSymbol(";")) { p++; break; }
                        if (StartsStatement(list, k)) break;
                    }
                    Track(k, ref depth, ref cases);
                    list.Add(k);
                }
                return list;
            }

            static void Track(Token k, ref int depth, ref int cases)
            {
                if (k.IsSymbol("(")) depth++;
                else if (k.IsSymbol(")")) depth--;
                else if (k.Is("CASE")) cases++;
                else if (k.Is("END") && cases > 0) cases--;
            }

            /// <summary>Whether <paramref name="k"/>, outside parentheses, begins a new statement after those in <paramref name="list"/>.</summary>
            bool StartsStatement(List<Token> list, Token k)
            {
                Token first = list[0], prev = list[list.Count - 1];
                if (k.Is("IF")) return !prev.IsAny("TABLE", "VIEW", "INDEX", "TRIGGER", "PROCEDURE", "PROC", "DATABASE", "FUNCTION");
                if (k.Is("SET"))
                    return (p + 1 < t.Count && t[p + 1].IsVariable) || (!first.Is("UPDATE") && !prev.IsAny("DELETE", "UPDATE"));
                if (k.Is("FETCH")) return !prev.IsAny("ROWS", "ROW");
                if (k.IsAny("ELSE", "END", "BEGIN", "RAISERROR", "OPEN", "CLOSE", "DEALLOCATE", "DECLARE", "CREATE"))
                    return true;
                // T-SQL needs no separator between statements either: INSERT ... VALUES (..) SELECT SCOPE_IDENTITY()
                if (first.Is("WITH")) return false;
                if (k.IsAny("INSERT", "UPDATE", "DELETE")) return !prev.IsAny("ON", "FOR", "AFTER", "BEFORE", "OF", "INSTEAD", ",");
                if (k.Is("DROP")) return !first.Is("ALTER");
                if (k.Is("ALTER")) return !prev.Is("OR") && !first.Is("ALTER");
                if (k.Is("SELECT"))
                    return !prev.IsAny("UNION", "ALL", "EXCEPT", "INTERSECT", "AS", "FOR")
                           && (!first.Is("INSERT") || list.Any(x => x.Is("VALUES")));
                return false;
            }
        }

        // ---------------------------------------------------------------- execution

        void Execute(Node node)
        {
            switch (node)
            {
                case Block b:
                    foreach (Node n in b.Items)
                        Execute(n);
                    break;
                case IfNode f:
                    if (Condition(f.Condition)) Execute(f.Then);
                    else if (f.Else != null) Execute(f.Else);
                    break;
                case TryNode tc:
                    try { Execute(tc.Try); }
                    catch (SqlException e)
                    {
                        SqlException outer = conn.CurrentError;
                        conn.CurrentError = e;
                        try { Execute(tc.Catch); }
                        finally { conn.CurrentError = outer; }
                    }
                    break;
                case Stmt s:
                    Statement(s.Tokens);
                    break;
            }
        }

        /// <summary>
        /// THROW with arguments (number, message, state) raises no new error here. Like a bare
        /// THROW, it rethrows the error of the enclosing CATCH, or fails with 10704 outside one.
        /// </summary>
        void Statement(List<Token> t)
        {
            Token w = t[0], w1 = t.Count > 1 ? t[1] : null;
            // Every DECLARE is taken as a cursor declaration. A T-SQL variable declaration such as
            // DECLARE @name type finds no FOR and fails with 102, so variables exist only through
            // parameters and SET.
            if (w.Is("DECLARE")) DeclareCursor(t);
            else if (w.Is("SET"))
            {
                if (w1 != null && w1.IsVariable) SetVariable(t);
                else if (w1 != null && w1.Is("NOCOUNT")) noCount = t.Count > 2 && t[2].Is("ON");
                // SET LOCK_TIMEOUT and the other options are accepted and ignored
            }
            else if (w.Is("OPEN")) OpenCursor(CursorName(t, 1));
            else if (w.Is("FETCH")) Fetch(t);
            else if (w.Is("CLOSE")) CloseCursor(CursorName(t, 1));
            else if (w.Is("DEALLOCATE")) Deallocate(CursorName(t, 1));
            else if (w.Is("RAISERROR")) RaiseError(t);
            else if (w.Is("THROW")) throw conn.CurrentError ?? new SqlException("THROW without parameters must be inside a CATCH block.", 10704);
            else if (w.Is("CREATE") && w1 != null && w1.Is("DATABASE")) conn.CreateDatabase(t[2].Name);
            else Run(t, true);
        }

        /// <summary>Runs one plain statement on SQLite; keeps its rows as a result set when asked.</summary>
        ResultSet Run(List<Token> statement, bool keep)
        {
            ResultSet last = null;
            bool dml = statement[0].IsAny("INSERT", "UPDATE", "DELETE");
            foreach (string sql in TSqlRewriter.Rewrite(statement, this))
            {
                using (SqliteCommand c = conn.NewCommand(sql, timeout))
                {
                    foreach (Token k in statement)
                        if (k.IsVariable && !c.Parameters.Contains(k.Text))
                        {
                            if (!vars.TryGetValue(k.Text, out object v))
                                throw new SqlException("Must declare the scalar variable \"" + k.Text + "\".", 137);
                            c.Parameters.AddWithValue(k.Text, SqlValues.ToSqlite(v));
                        }
                    try
                    {
                        int changes;
                        using (SqliteDataReader r = c.ExecuteReader())
                        {
                            if (r.FieldCount > 0)
                            {
                                last = ResultSet.Load(r);
                                if (keep) Results.Add(last);
                            }
                            changes = r.RecordsAffected;
                        }
                        if (dml && !noCount) RowsAffected = Math.Max(RowsAffected, 0) + Math.Max(changes, 0);
                        // Any INSERT that changes rows sets Identity from SQLite's
                        // last_insert_rowid. This happens even for a table with no IDENTITY
                        // column, where SQL Server's SCOPE_IDENTITY would not change.
                        if (statement[0].Is("INSERT") && changes > 0)
                            using (SqliteCommand id = conn.NewCommand("SELECT last_insert_rowid()"))
                                Identity = id.ExecuteScalar();
                    }
                    catch (SqliteException e) { throw SqlException.From(e); }
                }
            }
            return last;
        }

        /// <summary>The value of SELECT expression (DBNull when there is no row).</summary>
        object Scalar(List<Token> expression)
        {
            var q = new List<Token> { Token.Word("SELECT") };
            q.AddRange(expression);
            ResultSet rs = Run(q, false);
            return rs != null && rs.Rows.Count > 0 ? rs.Rows[0][0] : DBNull.Value;
        }

        bool Condition(List<Token> condition)
        {
            var q = new List<Token> { Token.Word("CASE"), Token.Word("WHEN") };
            q.AddRange(condition);
            q.AddRange(new[] { Token.Word("THEN"), new Token(TokenKind.Number, "1"), Token.Word("ELSE"), new Token(TokenKind.Number, "0"), Token.Word("END") });
            return Convert.ToInt64(Scalar(q)) == 1;
        }

        // ---------------------------------------------------------------- variables

        void SetVariable(List<Token> t)
        {
            if (t.Count < 4 || !t[2].IsSymbol("=")) throw new SqlException("Incorrect syntax near '" + t[1].Text + "'.", 102);
            // The variable takes whatever value and type the SELECT gives. T-SQL would convert it
            // to the variable's declared type.
            vars[t[1].Text] = Scalar(t.GetRange(3, t.Count - 3));
        }

        // ---------------------------------------------------------------- errors

        void RaiseError(List<Token> t)
        {
            if (t.Count < 2 || !t[1].IsSymbol("(")) throw new SqlException("Incorrect syntax near 'RAISERROR'.", 102);
            object[] args = Values(t, 2, TSqlTokenizer.MatchParen(t, 1));
            if (args.Length < 3) throw new SqlException("Incorrect syntax near 'RAISERROR'.", 102);
            // The message is args[0] as it stands: %s or %d placeholders are not filled, and a
            // numeric first argument is not looked up as a message number. Any severity, even 10
            // or below, raises an error that ends the batch or enters CATCH; T-SQL only prints
            // informational messages at those severities.
            throw new SqlException(Convert.ToString(args[0]), 50000);
        }

        /// <summary>The values of the comma-separated expressions in t[from..to).</summary>
        object[] Values(List<Token> t, int from, int to)
        {
            var q = new List<Token>();
            foreach (List<Token> part in TSqlTokenizer.SplitCommas(t, from, to))
            {
                if (q.Count > 0) q.Add(Token.Symbol(","));
                q.AddRange(part);
            }
            q.Insert(0, Token.Word("SELECT"));
            return Run(q, false).Rows[0];
        }

        // ---------------------------------------------------------------- cursors

        static string CursorName(List<Token> t, int i)
        {
            if (i >= t.Count) throw new SqlException("Incorrect syntax: a cursor name is expected.", 102);
            return t[i].Name;
        }

        SqlCursor GetCursor(string name) =>
            conn.Cursors.TryGetValue(name, out SqlCursor c) ? c : throw new SqlException("A cursor with the name '" + name + "' does not exist.", 16916);

        /// <summary>DECLARE name CURSOR [options] FOR query.</summary>
        void DeclareCursor(List<Token> t)
        {
            string name = t[1].Name;
            int forAt = TSqlRewriter.FindTopLevel(t, "FOR", 2);
            if (forAt < 0) throw new SqlException("Incorrect syntax: DECLARE CURSOR needs FOR.", 102);
            List<Token> query = t.GetRange(forAt + 1, t.Count - forAt - 1);
            if (conn.Cursors.ContainsKey(name)) throw new SqlException("A cursor with the name '" + name + "' already exists.", 16915);
            conn.Cursors[name] = new SqlCursor { Query = query };
        }

        /// <summary>OPEN runs the query, with the rowid of the first table of FROM added as column 0 to key the row locks.</summary>
        void OpenCursor(string name)
        {
            SqlCursor c = GetCursor(name);
            if (c.IsOpen) throw new SqlException("The cursor is already open.", 16905);
            var q = new List<Token>(c.Query);
            c.LockTable = null;
            int from = TSqlRewriter.FindTopLevel(q, "FROM");
            if (q.Count > 1 && q[0].Is("SELECT") && from > 0 && from + 1 < q.Count && q[from + 1].IsIdentifier)
            {
                string table = q[from + 1].Name;
                q.InsertRange(1, new[] { Token.QuotedName(table), new Token(TokenKind.Symbol, ".", ""), new Token(TokenKind.Word, "rowid", ""), Token.Symbol(",") });
                c.LockTable = table;
                c.LockFile = conn.DatabaseFile(conn.Database);
            }
            // Every cursor acts as static, whatever options it was declared with. OPEN runs the
            // query once and keeps all its rows, so changes made after OPEN never show in FETCH,
            // whereas a T-SQL cursor declared without options is dynamic.
            c.Rows = Run(q, false);
            c.IsOpen = true;
            c.Position = -1;
        }

        /// <summary>FETCH [NEXT] [FROM] name: locks the row, or fails with 1222
        /// when another connection holds it.</summary>
        void Fetch(List<Token> t)
        {
            int i = 1;
            // Only NEXT is read as a fetch direction. PRIOR, FIRST, LAST, ABSOLUTE or RELATIVE are
            // taken as the cursor name and fail with 16916.
            if (i < t.Count && t[i].Is("NEXT")) i++;
            if (i < t.Count && t[i].Is("FROM")) i++;
            SqlCursor c = GetCursor(CursorName(t, i));
            if (!c.IsOpen) throw new SqlException("The cursor is not open.", 16917);
            int count = c.Rows?.Rows.Count ?? 0;
            c.Position = Math.Min(count, c.Position + 1);
            bool found = c.Position < count;
            int skip = c.LockTable != null ? 1 : 0;
            object[] row = found ? c.Rows.Rows[c.Position] : null;

            if (found && c.LockTable != null)
            {
                string key = RowLockRegistry.Key(c.LockFile, c.LockTable, Convert.ToInt64(row[0]));
                if (!c.Held.Contains(key))
                {
                    if (!RowLockRegistry.TryAcquire(key, conn)) throw new SqlException("Lock request time out period exceeded.", 1222);
                    c.Held.Add(key);
                }
            }

            // The row is always returned as a result set, and an INTO list after the name assigns
            // no variables. T-SQL's FETCH with INTO returns no rows and fills the variables
            // instead.
            if (c.Rows != null)
            {
                ResultSet rs = c.Rows;
                Results.Add(new ResultSet
                {
                    Names = rs.Names.Skip(skip).ToArray(),
                    Types = rs.Types.Skip(skip).ToArray(),
                    TypeNames = rs.TypeNames.Skip(skip).ToArray(),
                    Rows = found ? new List<object[]> { row.Skip(skip).ToArray() } : new List<object[]>(),
                });
            }
        }

        void CloseCursor(string name)
        {
            SqlCursor c = GetCursor(name);
            if (!c.IsOpen) throw new SqlException("The cursor is not open.", 16917);
            c.ReleaseLocks(conn);
            c.IsOpen = false;
            c.Rows = null;
        }

        void Deallocate(string name)
        {
            SqlCursor c = GetCursor(name);
            c.ReleaseLocks(conn);
            conn.Cursors.Remove(name);
        }
    }
}
