// Stand-in for SQL Server: turns the T-SQL that the agent and EF6's SQL Server provider send into
// SQLite. It returns null for a statement that SQLite needs no equivalent of (schema creation,
// foreign keys, indexes, SET options).
using System.Text;
using System.Text.RegularExpressions;

namespace StubServers;

public static class SqlTranslator
{
    private static readonly Regex TokenRegex = new(
        @"\s+|--[^\n]*|/\*.*?\*/|N?'(?:[^']|'')*'|\[[^\]]*\]|""[^""]*""|0x[0-9A-Fa-f]*|@@?\w+|\w+|.",
        RegexOptions.Singleline | RegexOptions.Compiled);

    private static readonly HashSet<string> StatementStarts = new(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "DECLARE", "IF" };

    private static readonly HashSet<string> JoinsSelect = new(StringComparer.OrdinalIgnoreCase)
        { "UNION", "ALL", "EXCEPT", "INTERSECT", "(", "ON", "EXISTS", "AS" };

    private static List<string> Tokens(string sql) => TokenRegex.Matches(sql).Select(m => m.Value).ToList();

    private static bool Blank(string t) => char.IsWhiteSpace(t[0]) || t.StartsWith("--") || t.StartsWith("/*");

    /// <summary>Splits a batch into its statements (at ';' and where a new statement starts at the top level).</summary>
    public static List<string> Split(string sql)
    {
        var statements = new List<string>();
        var current = new StringBuilder();
        string first = null, previous = null;
        var depth = 0;
        var sawValues = false;
        var ifBody = false;

        void Flush()
        {
            if (current.ToString().Trim().Length > 0)
                statements.Add(current.ToString().Trim());
            current.Clear();
            first = previous = null;
            sawValues = ifBody = false;
        }

        foreach (var t in Tokens(sql))
        {
            if (Blank(t))
            {
                current.Append(t);
                continue;
            }
            if (t == ";" && depth == 0)
            {
                Flush();
                continue;
            }
            if (depth == 0 && first != null && StatementStarts.Contains(t) && !JoinsSelect.Contains(previous))
            {
                var insertSelect = first.Equals("INSERT", StringComparison.OrdinalIgnoreCase) && !sawValues && t.Equals("SELECT", StringComparison.OrdinalIgnoreCase);
                var ifPart = first.Equals("IF", StringComparison.OrdinalIgnoreCase) && !ifBody;
                if (ifPart)
                    ifBody = true;
                else if (!insertSelect)
                    Flush();
            }
            if (t == "(") depth++;
            if (t == ")") depth--;
            if (t.Equals("VALUES", StringComparison.OrdinalIgnoreCase)) sawValues = true;
            first ??= t;
            previous = t;
            current.Append(t);
        }
        Flush();
        return statements;
    }

    /// <summary>The top-level select list's items of a statement, as written.</summary>
    public static List<string> SelectItems(string statement)
    {
        var items = new List<string>();
        var item = new StringBuilder();
        var depth = 0;
        var inList = false;
        foreach (var t in Tokens(statement))
        {
            if (t == "(") depth++;
            if (t == ")") depth--;
            if (!inList)
            {
                inList = depth == 0 && t.Equals("SELECT", StringComparison.OrdinalIgnoreCase);
                continue;
            }
            if (depth == 0 && (t.Equals("FROM", StringComparison.OrdinalIgnoreCase) || t == ","))
            {
                items.Add(item.ToString());
                item.Clear();
                if (t != ",")
                    break;
                continue;
            }
            item.Append(t);
        }
        if (item.Length > 0)
            items.Add(item.ToString());
        return items;
    }

    public static string Translate(string statement)
    {
        var words = Tokens(statement).Where(t => !Blank(t)).ToList();
        var head = string.Join(" ", words.Take(2)).ToUpperInvariant();
        // SQL Server would run these statements, but here they are dropped, so IF conditions, SET
        // options, variables, schemas, indexes and foreign keys have no effect.
        if (head.StartsWith("IF ") || head.StartsWith("SET ") || head.StartsWith("DECLARE ") || head == "CREATE SCHEMA" || head == "CREATE INDEX"
            || head == "ALTER TABLE" && words.Any(w => w.Equals("FOREIGN", StringComparison.OrdinalIgnoreCase)))
            return null;
        if (Regex.IsMatch(statement, @"\bFROM\s+sys\.databases\b", RegexOptions.IgnoreCase))
            return "SELECT 1"; // one SQLite file serves every database name

        var tokens = Tokens(statement);
        var sb = new StringBuilder();
        var limits = new Dictionary<int, string>();
        var depth = 0;
        string previous = "";
        for (int i = 0; i < tokens.Count; i++)
        {
            var t = tokens[i];
            var upper = t.ToUpperInvariant();
            string Next(int from)
            {
                for (int j = from; j < tokens.Count; j++)
                    if (!Blank(tokens[j]))
                        return tokens[j];
                return "";
            }
            if (Blank(t))
            {
                sb.Append(t);
                continue;
            }
            if (t == "(")
                depth++;
            if (t == ")")
            {
                if (limits.Remove(depth, out var inner))
                    sb.Append(" LIMIT " + inner + " ");
                depth--;
            }
            if ((upper == "DBO" || upper == "[DBO]") && Next(i + 1) == ".")
            {
                i = tokens.IndexOf(".", i);
                continue;
            }
            // Any view named after INFORMATION_SCHEMA becomes this list of SQLite tables with a
            // fixed catalog and schema, whereas SQL Server's views each have their own columns and
            // report the actual database name.
            if (upper == "INFORMATION_SCHEMA" && Next(i + 1) == ".")
            {
                i = tokens.IndexOf(".", i) + 1;
                sb.Append("(SELECT 'master' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table')");
                previous = ")";
                continue;
            }
            if (upper == "TOP" && previous.Equals("SELECT", StringComparison.OrdinalIgnoreCase))
            {
                var j = i + 1;
                while (Blank(tokens[j])) j++;
                string count;
                if (tokens[j] == "(")
                {
                    var close = tokens.IndexOf(")", j);
                    count = string.Concat(tokens.Skip(j + 1).Take(close - j - 1));
                    j = close;
                }
                else
                    count = tokens[j];
                limits[depth] = count;
                i = j;
                continue;
            }
            string output = t;
            // @@ROWCOUNT becomes changes() below, which in SQLite counts only rows changed by the
            // last INSERT, UPDATE or DELETE, unlike SQL Server, where a SELECT also sets it.
            if (t.StartsWith("["))
                output = "\"" + t.Substring(1, t.Length - 2) + "\"";
            else if (t.StartsWith("N'"))
                output = t.Substring(1);
            else if (t.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && t.Length > 1)
                output = "X'" + t.Substring(2) + "'";
            else if (upper == "SCOPE_IDENTITY")
                output = "last_insert_rowid";
            else if (upper == "@@ROWCOUNT")
                output = "changes()";
            else if (upper == "SERVERPROPERTY")
            {
                // Every property other than EngineEdition gets the same version string here,
                // whereas SQL Server answers each property with its own value.
                var close = tokens.IndexOf(")", i);
                output = string.Concat(tokens.Skip(i).Take(close - i + 1)).Contains("EngineEdition", StringComparison.OrdinalIgnoreCase) ? "3" : "'11.0.3128.0'";
                i = close;
            }
            sb.Append(output);
            if ((upper == "INSERT" && !Next(i + 1).Equals("INTO", StringComparison.OrdinalIgnoreCase))
                || (upper == "DELETE" && !Next(i + 1).Equals("FROM", StringComparison.OrdinalIgnoreCase)))
                sb.Append(upper == "INSERT" ? " INTO" : " FROM");
            previous = t;
        }
        if (limits.Remove(0, out var outer))
            sb.Append(" LIMIT " + outer);
        var sql = sb.ToString();

        sql = Regex.Replace(sql, @"\bOFFSET\s+(.+?)\s+ROWS\s+FETCH\s+(?:NEXT|FIRST)\s+(.+?)\s+ROWS\s+ONLY", "LIMIT $2 OFFSET $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (head == "CREATE TABLE" || head == "ALTER TABLE")
        {
            sql = Regex.Replace(sql, @"\(max\)", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(""[^""]+""\s+)""(\w+)""", "$1$2");
            // datetime starts at 1753-01-01: like SQL Server, an earlier date is refused
            sql = Regex.Replace(sql, @"(""(\w+)""\s+datetime)\b", "$1 CHECK (\"$2\" >= '1753-01-01')", RegexOptions.IgnoreCase);
            var identity = Regex.Match(sql, @"""(\w+)""\s+\w+\s+NOT NULL\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?", RegexOptions.IgnoreCase);
            if (identity.Success)
            {
                sql = sql.Replace(identity.Value, $"\"{identity.Groups[1].Value}\" integer PRIMARY KEY AUTOINCREMENT");
                sql = Regex.Replace(sql, $@",\s*CONSTRAINT\s+""[^""]+""\s+PRIMARY KEY\s*\(\s*""{identity.Groups[1].Value}""\s*\)", "", RegexOptions.IgnoreCase);
            }
        }
        return sql;
    }
}
