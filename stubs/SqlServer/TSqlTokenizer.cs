// Stand-in for SQL Server (System.Data.SqlClient) over SQLite: cuts T-SQL text into tokens (words,
// strings, numbers, symbols), dropping -- comments, so that the batch interpreter and the rewriter
// never look inside strings or comments.
using System.Collections.Generic;
using System.Text;

namespace System.Data.SqlClient
{
    internal enum TokenKind { Word, Name, String, Number, Symbol }

    internal sealed class Token
    {
        public Token(TokenKind kind, string text, string leading = " ", int pos = -1)
        {
            Kind = kind; Text = text; Leading = leading; Pos = pos;
        }

        public readonly TokenKind Kind;
        /// <summary>The text handed to SQLite: strings without the N prefix, the names the stand-in makes in double quotes.</summary>
        public readonly string Text;
        /// <summary>The white space (comments become one space) before the token.</summary>
        public string Leading;
        /// <summary>Where the token starts in the source text (-1 for tokens made by the rewriter).</summary>
        public readonly int Pos;

        public bool Is(string word) => Kind == TokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsAny(params string[] words) { foreach (string w in words) if (Is(w)) return true; return false; }
        public bool IsSymbol(string s) => Kind == TokenKind.Symbol && Text == s;
        public bool IsIdentifier => Kind == TokenKind.Name || (Kind == TokenKind.Word && !Text.StartsWith("@"));
        public bool IsVariable => Kind == TokenKind.Word && Text.Length > 1 && Text[0] == '@' && Text[1] != '@';

        /// <summary>The identifier without quotes.</summary>
        public string Name => Kind == TokenKind.Name ? Text.Substring(1, Text.Length - 2).Replace("\"\"", "\"") : Text;
        /// <summary>The value of a string literal.</summary>
        public string StringValue => Text.Substring(1, Text.Length - 2).Replace("''", "'");

        public static Token Word(string text) => new Token(TokenKind.Word, text);
        public static Token Symbol(string text) => new Token(TokenKind.Symbol, text);
        public static Token QuotedName(string name) => new Token(TokenKind.Name, "\"" + name.Replace("\"", "\"\"") + "\"");

        public override string ToString() => Text;
    }

    internal static class TSqlTokenizer
    {
        public static List<Token> Tokenize(string sql)
        {
            var tokens = new List<Token>();
            var lead = new StringBuilder();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i], next = i + 1 < n ? sql[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { lead.Append(c); i++; continue; }
                if (c == '-' && next == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    lead.Append(' ');
                    continue;
                }

                int start = i;
                Token t;
                if (c == '\'' || ((c == 'N' || c == 'n') && next == '\''))
                {
                    if (c != '\'') i++;
                    int q = i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlException("Unclosed quotation mark after the character string '" + sql.Substring(q + 1) + "'.", 105);
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') i += 2; else { i++; break; } }
                        else i++;
                    }
                    t = new Token(TokenKind.String, sql.Substring(q, i - q), lead.ToString(), start);
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    t = new Token(TokenKind.Number, sql.Substring(start, i - start), lead.ToString(), start);
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    t = new Token(TokenKind.Word, sql.Substring(start, i - start), lead.ToString(), start);
                }
                else
                {
                    string two = sql.Substring(i, Math.Min(2, n - i));
                    int len = two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||" ? 2 : 1;
                    i += len;
                    t = new Token(TokenKind.Symbol, sql.Substring(start, len), lead.ToString(), start);
                }
                lead.Clear();
                tokens.Add(t);
            }
            return tokens;
        }

        /// <summary>The tokens back as text.</summary>
        public static string Join(IList<Token> tokens)
        {
            var sb = new StringBuilder();
            for (int k = 0; k < tokens.Count; k++)
                sb.Append(k == 0 ? "" : tokens[k].Leading.Length == 0 && NeedsSpace(tokens[k - 1], tokens[k]) ? " " : tokens[k].Leading).Append(tokens[k].Text);
            return sb.ToString();
        }

        // Two tokens that were glued in the source stay glued; tokens the rewriter made get a space.
        static bool NeedsSpace(Token a, Token b) => a.Kind != TokenKind.Symbol && b.Kind != TokenKind.Symbol;

        /// <summary>The index of the parenthesis that closes the one at <paramref name="open"/>.</summary>
        public static int MatchParen(IList<Token> t, int open)
        {
            int depth = 0;
            for (int k = open; k < t.Count; k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")") && --depth == 0) return k;
            }
            throw new SqlException("Incorrect syntax: missing ')'.", 102);
        }

        /// <summary>Splits tokens at the commas that are outside parentheses.</summary>
        public static List<List<Token>> SplitCommas(IList<Token> t, int from, int to)
        {
            var parts = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            for (int k = from; k < to; k++)
            {
                if (t[k].IsSymbol("(")) depth++;
                else if (t[k].IsSymbol(")")) depth--;
                if (depth == 0 && t[k].IsSymbol(",")) parts.Add(new List<Token>());
                else parts[parts.Count - 1].Add(t[k]);
            }
            return parts;
        }
    }
}
