// Stand-in for System.Data.OleDb (Microsoft Jet 4.0 and its dBase ISAM), which Mono does not
// implement. It hands on to SQLite through Mono.Data.Sqlite: a Jet connection string's
// Data Source=x.mdb names an SQLite file; one whose Extended Properties say dBASE names a folder
// of NAME.DBF files, and the tables a query names are read into an in-memory SQLite database
// before it runs (read-only). Jet SQL is translated: TOP n, #dates#, IIF, UCASE, MID, STR, INT,
// + between strings, ALTER TABLE ... ADD a, b. Only the members the program calls are here.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;
        internal string CarpetaDbf;                 // null: an SQLite file
        readonly HashSet<string> Cargadas = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static OleDbConnection()
        {
            foreach (var T in new[] { typeof(FnIif), typeof(FnUcase), typeof(FnMid), typeof(FnStr), typeof(FnInt) })
                SqliteFunction.RegisterFunction(T);
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
        }

        public void Open()
        {
            var Partes = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            object Valor;
            string Fuente = (Partes.TryGetValue("Data Source", out Valor) ? Valor.ToString() : "").Replace('\\', Path.DirectorySeparatorChar);
            if (!Path.IsPathRooted(Fuente)) Fuente = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Fuente);
            Cargadas.Clear();
            if (Partes.TryGetValue("Extended Properties", out Valor) && Valor.ToString().IndexOf("dBASE", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                CarpetaDbf = Fuente;
                Sqlite = new SqliteConnection("Data Source=:memory:");
            }
            else
            {
                CarpetaDbf = null;
                // A Data Source file that does not exist is created here as an empty SQLite
                // database, with its folder, whereas Jet fails to open a missing .mdb; a relative
                // path is taken from the application's base directory.
                string Dir = Path.GetDirectoryName(Fuente);
                if (Dir != "") Directory.CreateDirectory(Dir);
                Sqlite = new SqliteConnection("Data Source=" + Fuente + ";Version=3");
            }
            Sqlite.Open();
        }

        public void Close()
        {
            if (Sqlite != null) Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Sqlite.BeginTransaction());
        }

        /// <summary>Only OleDbSchemaGuid.Tables: TABLE_NAME and TABLE_TYPE of the user tables.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // The schema Guid and the restrictions are not read, so every call returns this table
            // list, whereas OleDb serves other schemas and filters the rows by the restrictions
            // (such as TABLE_TYPE).
            var Dt = new DataTable("Tables");
            Dt.Columns.Add("TABLE_CATALOG"); Dt.Columns.Add("TABLE_SCHEMA");
            Dt.Columns.Add("TABLE_NAME"); Dt.Columns.Add("TABLE_TYPE");
            if (CarpetaDbf != null)
            {
                if (Directory.Exists(CarpetaDbf))
                    foreach (var F in Directory.GetFiles(CarpetaDbf))
                        if (F.EndsWith(".dbf", StringComparison.OrdinalIgnoreCase))
                            Dt.Rows.Add(null, null, Path.GetFileNameWithoutExtension(F), "TABLE");
                return Dt;
            }
            using (var C = new SqliteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name", Sqlite))
            using (var R = C.ExecuteReader())
                while (R.Read()) Dt.Rows.Add(null, null, R.GetString(0), "TABLE");
            return Dt;
        }

        /// <summary>The SqliteCommand for a Jet statement: translated and, for dBase, its tables loaded.</summary>
        internal SqliteCommand Prepara(string Sql, OleDbTransaction Trans, List<SqliteParameter> Parametros)
        {
            Nombradas = Jet.TablasNombradas(Sql);
            if (CarpetaDbf != null)
                foreach (var T in Nombradas)
                    if (!Cargadas.Contains(T))
                    {
                        // A table is read from its file only the first time a statement names it
                        // after Open, so later changes to the file are not seen until the
                        // connection is opened again, whereas Jet reads the file itself.
                        Dbase.Carga(Sqlite, CarpetaDbf, T);
                        Cargadas.Add(T);
                    }
            ColumnasTexto = null;
            var C = new SqliteCommand(Jet.Traduce(Sql, this), Sqlite);
            // A command given no Transaction still runs inside its connection's open transaction
            // here, where OleDb throws InvalidOperationException.
            if (Trans != null) C.Transaction = Trans.Sqlite;
            foreach (var P in Parametros)
                C.Parameters.Add(new SqliteParameter { Value = Jet.Valor(P.Value) });
            return C;
        }

        HashSet<string> ColumnasTexto;
        List<string> Nombradas;

        /// <summary>Names of the text columns of the tables the statement names (to tell string + from numeric +).</summary>
        internal HashSet<string> Textos()
        {
            if (ColumnasTexto != null) return ColumnasTexto;
            var H = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var T in Nombradas)
                using (var C = new SqliteCommand("PRAGMA table_info([" + T + "])", Sqlite))
                using (var R = C.ExecuteReader())
                    while (R.Read())
                    {
                        string Tipo = R["type"].ToString().ToUpperInvariant();
                        if (Tipo.Contains("CHAR") || Tipo.Contains("TEXT") || Tipo.Contains("MEMO")) H.Add(R["name"].ToString());
                    }
            return ColumnasTexto = H;
        }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        internal SqliteTransaction Sqlite;

        internal OleDbTransaction(SqliteTransaction t)
        {
            Sqlite = t;
        }

        public void Commit() { Sqlite.Commit(); }
        public void Rollback() { Sqlite.Rollback(); }
        public void Dispose() { Sqlite.Dispose(); }
    }

    /// <summary>Values for the positional ? placeholders, in order.</summary>
    public sealed class OleDbParameterCollection
    {
        internal List<SqliteParameter> Lista = new List<SqliteParameter>();

        public DbParameter AddWithValue(string parameterName, object value)
        {
            var P = new SqliteParameter { Value = value };
            Lista.Add(P);
            return P;
        }

        public void Clear() { Lista.Clear(); }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        SqliteCommand Prepara()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery: Connection property has not been initialized or is not open.");
            return Connection.Prepara(CommandText, Transaction, Parameters.Lista);
        }

        public int ExecuteNonQuery()
        {
            using (var C = Prepara())
                return C.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (var C = Prepara())
                return C.ExecuteScalar();
        }

        /// <summary>
        /// Dispose does nothing in this stub.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new OleDbConnection(selectConnectionString)) { }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            var Cnn = SelectCommand.Connection;
            bool Abre = Cnn.State != ConnectionState.Open;
            if (Abre) Cnn.Open();
            try
            {
                using (var C = Cnn.Prepara(SelectCommand.CommandText, SelectCommand.Transaction, SelectCommand.Parameters.Lista))
                using (var Da = new SqliteDataAdapter(C))
                    return Da.Fill(dataTable);
            }
            finally
            {
                if (Abre) Cnn.Close();
            }
        }

        public void Dispose() { }
    }

    /// <summary>Jet SQL to SQLite.</summary>
    static class Jet
    {
        static readonly Regex Fichas = new Regex(
            @"'(?:[^']|'')*'|#[^#']*#|\[[^\]]*\]|[\p{L}_][\p{L}\p{N}_$]*|\d+(?:\.\d+)?|\s+|.", RegexOptions.Singleline);
        static readonly HashSet<string> FuncionesTexto = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "UCASE", "UPPER", "LOWER", "MID", "SUBSTR", "TRIM", "LTRIM", "RTRIM", "STR" };

        /// <summary>The tables a statement names after FROM and JOIN (and in FROM's comma list).</summary>
        public static List<string> TablasNombradas(string Sql)
        {
            var L = new List<string>();
            Sql = Regex.Replace(Sql, "'(?:[^']|'')*'", "''");
            foreach (Match M in Regex.Matches(Sql, @"\b(?:FROM|JOIN|INTO|UPDATE)\s+([\[\]\p{L}\p{N}_$]+(?:\s*,\s*[\[\]\p{L}\p{N}_$]+)*)", RegexOptions.IgnoreCase))
                foreach (var T in M.Groups[1].Value.Split(','))
                    L.Add(T.Trim().Trim('[', ']'));
            return L;
        }

        public static string Traduce(string Sql, OleDbConnection Cnn)
        {
            var F = new List<string>();
            foreach (Match M in Fichas.Matches(Sql)) F.Add(M.Value);
            string Limite = null;
            for (int i = 0; i < F.Count; i++)
            {
                string f = F[i];
                if (f.Length > 1 && f[0] == '#' && f[f.Length - 1] == '#')
                    F[i] = "'" + Fecha(f.Substring(1, f.Length - 2)) + "'";
                else if (f.Equals("TOP", StringComparison.OrdinalIgnoreCase) && Limite == null)
                {
                    int a = Previa(F, i);
                    if (a >= 0 && (F[a].Equals("SELECT", StringComparison.OrdinalIgnoreCase) || F[a].Equals("DISTINCT", StringComparison.OrdinalIgnoreCase)))
                    {
                        int n = Siguiente(F, i);
                        Limite = F[n];
                        F[i] = ""; F[n] = "";
                    }
                }
                else if (f == "+" && (EsTexto(F, Previa(F, i), Cnn, true) || EsTexto(F, Siguiente(F, i), Cnn, false)))
                    F[i] = "||";
            }
            string R = string.Concat(F);
            // Jet compares and sorts text without regard to case.
            if (Regex.IsMatch(R, @"^\s*(CREATE|ALTER)\s+TABLE\b", RegexOptions.IgnoreCase))
                R = Regex.Replace(R, @"\b(?:VARCHAR|CHAR)\s*\(\s*\d+\s*\)|\b(?:LONGCHAR|TEXT|MEMO)\b", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
            if (Limite != null) R = R.TrimEnd().TrimEnd(';') + " LIMIT " + Limite;
            var Alter = Regex.Match(R, @"^\s*ALTER\s+TABLE\s+(\S+)\s+ADD\s+(?:COLUMN\s+)?(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (Alter.Success)
            {
                var Sb = new StringBuilder();
                foreach (var Col in Divide(Alter.Groups[2].Value))
                    Sb.Append("ALTER TABLE " + Alter.Groups[1].Value + " ADD COLUMN " + Col + ";");
                R = Sb.ToString();
            }
            return R;
        }

        static int Previa(List<string> F, int i)
        {
            for (i--; i >= 0; i--) if (F[i].Trim().Length > 0) return i;
            return -1;
        }

        static int Siguiente(List<string> F, int i)
        {
            for (i++; i < F.Count; i++) if (F[i].Trim().Length > 0) return i;
            return -1;
        }

        /// <summary>Whether the operand token at i (before or after a +) is text.</summary>
        static bool EsTexto(List<string> F, int i, OleDbConnection Cnn, bool Antes)
        {
            if (i < 0) return false;
            string f = F[i];
            if (f.StartsWith("'")) return true;
            if (Antes && f == ")")
            {
                int Nivel = 0;
                for (int k = i; k >= 0; k--)
                {
                    if (F[k] == ")") Nivel++;
                    else if (F[k] == "(" && --Nivel == 0)
                    {
                        int w = Previa(F, k);
                        return w >= 0 && FuncionesTexto.Contains(F[w]);
                    }
                }
                return false;
            }
            if (f.Length == 0 || !(char.IsLetter(f[0]) || f[0] == '_' || f[0] == '[')) return false;
            if (!Antes && FuncionesTexto.Contains(f)) return true;
            return Cnn.Textos().Contains(f.Trim('[', ']'));
        }

        /// <summary>Splits at the commas outside parentheses.</summary>
        static List<string> Divide(string s)
        {
            var L = new List<string>();
            int Nivel = 0, Desde = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') Nivel++;
                else if (s[i] == ')') Nivel--;
                else if (s[i] == ',' && Nivel == 0) { L.Add(s.Substring(Desde, i - Desde)); Desde = i + 1; }
            }
            L.Add(s.Substring(Desde));
            return L;
        }

        /// <summary>A Jet date literal (yyyy-mm-dd or mm/dd/yyyy, optional time) as stored: yyyy-MM-dd[ HH:mm:ss].</summary>
        static string Fecha(string s)
        {
            return Texto(DateTime.Parse(s, CultureInfo.InvariantCulture));
        }

        static string Texto(DateTime D)
        {
            return D.TimeOfDay == TimeSpan.Zero ? D.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : D.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>A parameter value as stored (dates in the form the #date# literals take).</summary>
        public static object Valor(object v)
        {
            if (v is DateTime) return Texto((DateTime)v);
            return v ?? DBNull.Value;
        }
    }

    /// <summary>
    /// Reads NAME.DBF (dBase III/IV) into a table of the in-memory SQLite database. As Jet gives them:
    /// N and F as Double, C as text right-trimmed, D as DateTime, L as Boolean, blanks as null.
    /// </summary>
    static class Dbase
    {
        public static void Carga(SqliteConnection Cnn, string Carpeta, string Tabla)
        {
            string Archivo = null;
            if (Directory.Exists(Carpeta))
                Archivo = Directory.GetFiles(Carpeta).FirstOrDefault(a =>
                    string.Equals(Path.GetFileName(a), Tabla + ".dbf", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(Path.GetFileName(a), Tabla, StringComparison.OrdinalIgnoreCase));
            if (Archivo == null)
                throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + Tabla +
                    "'. Make sure the object exists and that you spell its name and the path name correctly.");
            byte[] B = File.ReadAllBytes(Archivo);
            int Registros = BitConverter.ToInt32(B, 4), Cabecera = BitConverter.ToInt16(B, 8), Largo = BitConverter.ToInt16(B, 10);
            Encoding Cp;
            try { Cp = Encoding.GetEncoding(B[29] == 0x01 ? 437 : B[29] == 0x02 ? 850 : 1252); }
            catch { Cp = Encoding.GetEncoding(1252); }
            var Nombres = new List<string>(); var Tipos = new List<char>(); var Pos = new List<int>(); var Lar = new List<int>();
            var Ddl = new StringBuilder("CREATE TABLE [" + Tabla + "](");
            int p = 1;
            for (int d = 32; d + 32 <= Cabecera && B[d] != 0x0D; d += 32)
            {
                string Nom = Encoding.ASCII.GetString(B, d, 11).Split('\0')[0].Trim();
                char Tipo = (char)B[d + 11];
                int L = B[d + 16], Dec = B[d + 17];
                if (Tipo == 'C') L += Dec * 256;
                // A field of any other type, memo included, is loaded as the text of its own bytes
                // in the record; the memo contents, which dBase keeps in a separate file, are not
                // read as Jet reads them.
                string Sq = Tipo == 'N' || Tipo == 'F' ? "DOUBLE" :
                            Tipo == 'D' ? "DATE" : Tipo == 'L' ? "BOOLEAN" : "TEXT COLLATE NOCASE";
                Ddl.Append((Nombres.Count > 0 ? "," : "") + "[" + Nom + "] " + Sq);
                Nombres.Add(Nom); Tipos.Add(Tipo); Pos.Add(p); Lar.Add(L);
                p += L;
            }
            Ddl.Append(")");
            using (var C = new SqliteCommand(Ddl.ToString(), Cnn)) C.ExecuteNonQuery();
            var Ins = "INSERT INTO [" + Tabla + "] VALUES(" + string.Join(",", Nombres.Select(n => "?")) + ")";
            using (var T = Cnn.BeginTransaction())
            using (var C = new SqliteCommand(Ins, Cnn, T))
            {
                var Ps = Nombres.Select(n => new SqliteParameter()).ToArray();
                C.Parameters.AddRange(Ps);
                for (int r = 0; r < Registros; r++)
                {
                    int o = Cabecera + r * Largo;
                    if (o + Largo > B.Length) break;
                    if (B[o] == '*') continue;
                    for (int k = 0; k < Nombres.Count; k++)
                        Ps[k].Value = Campo(Cp.GetString(B, o + Pos[k], Lar[k]), Tipos[k]);
                    C.ExecuteNonQuery();
                }
                T.Commit();
            }
        }

        static object Campo(string s, char Tipo)
        {
            string t = s.Trim();
            switch (Tipo)
            {
                case 'N':
                case 'F':
                    double n;
                    if (!double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out n)) return DBNull.Value;
                    return n;
                case 'D':
                    DateTime D;
                    if (!DateTime.TryParseExact(t, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out D)) return DBNull.Value;
                    return D.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case 'L':
                    if (t.Length == 0 || t == "?") return DBNull.Value;
                    return "TtYy".IndexOf(t[0]) >= 0;
                default:
                    return s.TrimEnd(' ', '\0');
            }
        }
    }

    [SqliteFunction(Name = "IIF", Arguments = 3, FuncType = FunctionType.Scalar)]
    sealed class FnIif : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            bool c = a[0] != null && a[0] != DBNull.Value && Convert.ToDouble(a[0], CultureInfo.InvariantCulture) != 0;
            return c ? a[1] : a[2];
        }
    }

    [SqliteFunction(Name = "UCASE", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FnUcase : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            return a[0] is DBNull || a[0] == null ? a[0] : Convert.ToString(a[0], CultureInfo.InvariantCulture).ToUpperInvariant();
        }
    }

    /// <summary>MID(text, start[, length]), start from 1.</summary>
    [SqliteFunction(Name = "MID", Arguments = -1, FuncType = FunctionType.Scalar)]
    sealed class FnMid : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[0] == null) return DBNull.Value;
            string s = Convert.ToString(a[0], CultureInfo.InvariantCulture);
            int i = Convert.ToInt32(a[1]) - 1;
            if (i >= s.Length) return "";
            int n = a.Length > 2 ? Math.Min(Convert.ToInt32(a[2]), s.Length - i) : s.Length - i;
            return s.Substring(i, n);
        }
    }

    /// <summary>STR(number): as VB's Str, a leading space for a number not negative.</summary>
    [SqliteFunction(Name = "STR", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FnStr : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[0] == null) return DBNull.Value;
            double d = Convert.ToDouble(a[0], CultureInfo.InvariantCulture);
            return (d >= 0 ? " " : "") + d.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>INT(number): the largest whole number not greater.</summary>
    [SqliteFunction(Name = "INT", Arguments = 1, FuncType = FunctionType.Scalar)]
    sealed class FnInt : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] is DBNull || a[0] == null) return DBNull.Value;
            return (long)Math.Floor(Convert.ToDouble(a[0], CultureInfo.InvariantCulture));
        }
    }
}
