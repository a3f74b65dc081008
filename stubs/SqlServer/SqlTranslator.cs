// Part of the SQL Server stand-in (see TdsServer.cs): turns the T-SQL that the project sends into
// SQLite's dialect, one statement at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    public static class SqlTranslator
    {
        /// <summary>Splits a batch at the semicolons that stand outside strings, names and comments.</summary>
        public static List<string> Split(string batch)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            for (int i = 0; i < batch.Length; i++)
            {
                int end = SkipQuoted(batch, i);
                if (end > i)
                {
                    current.Append(batch, i, end - i);
                    i = end - 1;
                }
                else if (batch[i] == ';')
                {
                    statements.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(batch[i]);
                }
            }
            statements.Add(current.ToString());
            return statements.Where(s => s.Trim().Length > 0).ToList();
        }

        /// <summary>The end of a string, [name] or comment that starts at i; i when none starts there.</summary>
        private static int SkipQuoted(string text, int i)
        {
            char c = text[i];
            if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
            {
                int eol = text.IndexOf('\n', i);
                return eol < 0 ? text.Length : eol;
            }
            if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
            {
                int close = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                return close < 0 ? text.Length : close + 2;
            }
            if (c != '\'' && c != '"' && c != '[') return i;
            char closing = c == '[' ? ']' : c;
            int j = i + 1;
            while (j < text.Length)
            {
                if (text[j] == closing)
                {
                    if (j + 1 < text.Length && text[j + 1] == closing) { j += 2; continue; }
                    return j + 1;
                }
                j++;
            }
            return text.Length;
        }

        /// <summary>True for the SET statements (SET DATEFORMAT, SET NOCOUNT, ...) that SQLite has no use for.</summary>
        public static bool IsIgnored(string statement)
        {
            return Regex.IsMatch(statement, @"^\s*SET\s", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Rewrites one statement: DB..TABLE and DB.dbo.TABLE to SQLite's schema.TABLE (the login's
        /// own database is main), N'..' to '..', TOP n to LIMIT n, INT IDENTITY(1,1) PRIMARY KEY,
        /// GETDATE(), ISNULL and sys.databases.
        /// </summary>
        public static string Translate(string statement, string loginDatabase)
        {
            StringBuilder code = new StringBuilder();
            List<string> literals = new List<string>();
            for (int i = 0; i < statement.Length; i++)
            {
                int end = SkipQuoted(statement, i);
                if (end > i && statement[i] != '[')
                {
                    if (statement[i] == '\'' && code.Length > 0 && (code[code.Length - 1] == 'N' || code[code.Length - 1] == 'n')
                        && (code.Length == 1 || !char.IsLetterOrDigit(code[code.Length - 2]) && code[code.Length - 2] != '_'))
                        code.Length--;
                    literals.Add(statement.Substring(i, end - i));
                    code.Append("\u0001" + (literals.Count - 1) + "\u0002");
                    i = end - 1;
                }
                else
                {
                    code.Append(statement[i]);
                }
            }

            string sql = code.ToString();
            sql = Regex.Replace(sql, @"(\[?\w+\]?)\.(?:dbo)?\.", m =>
            {
                string name = m.Groups[1].Value.Trim('[', ']');
                return (name.Equals(loginDatabase, StringComparison.OrdinalIgnoreCase) ? "main" : "[" + name + "]") + ".";
            }, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+(NOT\s+NULL\s+)?PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bsys\.databases\b", "temp.sysdatabases", RegexOptions.IgnoreCase);
            sql = TopToLimit(sql);
            return Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>SELECT TOP n ... becomes SELECT ... LIMIT n, closed where its parenthesis closes.</summary>
        private static string TopToLimit(string sql)
        {
            Regex top = new Regex(@"\bSELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            Match m;
            while ((m = top.Match(sql)).Success)
            {
                int depth = 0, end = m.Index + m.Length;
                while (end < sql.Length && !(sql[end] == ')' && depth == 0))
                {
                    if (sql[end] == '(') depth++;
                    if (sql[end] == ')') depth--;
                    end++;
                }
                sql = sql.Substring(0, m.Index) + "SELECT " + sql.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd()
                    + " LIMIT " + m.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }
    }
}
