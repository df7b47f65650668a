/*
 * Data-access and grid-formatting helpers for the engine named in
 * ClassParametros.BaseDatosDefecto. Each method here that runs SQL itself picks SqlConnection with
 * ConexionSqlServer or OleDbConnection with ConexionDefecto, opens a new connection per call, and
 * records execution errors in ClassParametros.Mensaje instead of throwing them. SQL text is built
 * by concatenation: SqlGraba and NombresCbo turn typed values into literals, ConvfechaAno formats
 * dates for the engine, and TablaCombo and DevSqlLike add filters and ordering. A second group
 * (DevFormatoDatag, both TipoCampo overloads) reduces field definitions and .NET column types to
 * short format codes. FormateaColumDatagrid then turns those codes into header text, alignment and
 * number formats on a DataGridView.
 */
namespace SistemaHonorarios
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

        public partial class ClassBaseDatos
    {
        /// <summary>
        /// Returns a two-column table, COD and DES, for a combo box. Names listed in the TbVir enum
        /// come from the in-memory list RegCombo returns. Any other name is read from the database
        /// through TablaConFiltro. Filtro is pasted straight after the table name, so it must be
        /// empty or start with a space and its own WHERE keyword.
        /// </summary>
        public DataTable TablaCombo(string Tabla, string Filtro)
        {
            DataTable                     TC = new DataTable();
            TC.Columns.Add("COD", typeof(string));
            TC.Columns.Add("DES", typeof(string));
            var Campos = new string[] { };
            // The TbVir names need no database access, so Filtro is ignored for them.
            if (Enum.GetNames(typeof(TbVir)).Contains(Tabla))
            {
                Campos = RegCombo(Tabla);
                for (int i = 0; i < Campos.Length; i++)
                {
                    // Codes are 1-based positions in the RegCombo array, so a list of three
                    // descriptions gets the codes "1", "2" and "3".
                    TC.Rows.Add((i + 1).ToString(), Campos[i]);
                }
            }
            else
            {
                var Sql = new StringBuilder("SELECT ");
                Campos = DatosCbo(Tabla);
                // The alias repeats the description column's name so Tm can be read by Campos[1]
                // after trimming. For example, Campos {"Cod","Des"} on a non-SqlServer engine
                // gives "SELECT Cod,TRIM(Des) AS Des FROM T ORDER BY Des".
                Sql.Append(Campos[0] + "," + Trimc() + "(" + Campos[1] + ") AS " + Campos[1]);
                Sql.Append(" FROM " + Tabla + Filtro +" ORDER BY "+Campos[1]);
                DataTable Tm = TablaConFiltro(Tabla, Sql.ToString());
                for (int i = 0; i < Tm.Rows.Count; i++)
                {
                    // Both values are stored as strings whatever their database type, which is why
                    // NombresCbo can match COD with a string comparison.
                    TC.Rows.Add(Tm.Rows[i][Campos[0]].ToString(), Tm.Rows[i][Campos[1]].ToString());
                }
            }

            return TC;
        }

        /// <summary>
        /// Chooses the trim function named in the SQL text: RTRIM when the engine is SqlServer,
        /// TRIM for any other engine value. With SqlServer, only trailing blanks are removed.
        /// </summary>
        private string Trimc()
        {
            string Trimm = "TRIM";
            switch (ClassParametros.BaseDatosDefecto)
            {
                case "SqlServer":
                    Trimm = "RTRIM";
                    break;
            }

            return Trimm;
        }

        /// <summary>
        /// Looks up the description for one code. It finds the code column's .NET type, writes
        /// Busca as a literal of that type into a WHERE clause, loads the matching rows through
        /// TablaCombo, and reads DES from the row whose COD equals Busca. It returns an empty
        /// string when no row matches.
        /// </summary>
        public string NombresCbo(string Tbl, string Busca)
        {
            var      Nom = "";
            var      Campos=DatosCbo(Tbl);
            var      Mb =new ClassBaseDatos();
            Type     Tp = typeof (Int32);
            // The type comes from a one-row sample of the real table. If the table is missing, or
            // the sample lacks the code column, Tp stays Int32 and Busca is treated as an integer.
            if (Mb.SiExisteTabla(Tbl,Mb.TablasBaseDatos(true)))
            {
                DataTable S = Mb.TablaConFiltro(Tbl, "Select top 1 * from " + Tbl);
                DataColumnCollection Co = S.Columns;
                if (Co.Contains(Campos[0]))
                {
                    Tp = Co[Co.IndexOf(Campos[0])].DataType;
                }
            }

            var Filtro =new StringBuilder(" WHERE "+Campos[0] + "=");
            switch (Tp.ToString())
            {
                // Single quotes are doubled, so the input O'Neil becomes the literal 'O''Neil'.
                case "System.String":
                    Filtro.Append("'" + Busca.Replace("'", "''") + "'");
                    break;
                // Access dates are wrapped in # and other engines in quotes. ConvfechaAno supplies
                // the engine's digit layout. A Busca that Convert.ToDateTime cannot parse throws
                // here.
                case "System.DateTime":
                    if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
                    {
                        Filtro.Append("#" + ConvfechaAno(Convert.ToDateTime(Busca)) + "#");
                    }
                    else
                    {
                        Filtro.Append("'" + ConvfechaAno(Convert.ToDateTime(Busca)) + "'");
                    }
                    break;
                case "System.Byte":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                    // The input is parsed with the invariant culture, so " 42 " becomes 42. Text
                    // that is not an integer, or is out of long range, becomes NULL. An equality
                    // test against NULL matches no row, so the method returns "".
                    long Entero;
                    if (long.TryParse(Busca.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out Entero))
                    {
                        Filtro.Append(Entero.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        Filtro.Append("NULL");
                    }
                    break;
                case "System.Single":
                case "System.Double":
                case "System.Decimal":
                    double Real;
                    // NaN and infinity are rejected because they have no SQL literal. The "R"
                    // format writes back a value that parses to the same double, for example 12.5
                    // stays "12.5".
                    if (double.TryParse(Busca.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out Real)
                        && !double.IsNaN(Real) && !double.IsInfinity(Real))
                    {
                        Filtro.Append(Real.ToString("R", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        Filtro.Append("NULL");
                    }
                    break;
            }
            // The filter goes through TablaCombo, so the result is already trimmed and reshaped
            // into COD/DES.
            DataTable Tm = TablaCombo(Tbl,Filtro.ToString());

            // COD is compared as text, so a numeric code must be passed in the same form that
            // ToString produces (e.g. "7", not "007").
            DataRow[] Sr = Tm.Select("COD='"+Busca.Replace("'", "''")+"'");
            if (Sr.Length > 0)
            {
                Nom = Sr[0]["DES"].ToString().Trim();
            }

            return Nom;

        }      

        /// <summary>
        /// Returns a display name only for "Clientes"; any other table name returns "".
        /// </summary>
        public string Nombres(string Tabla, string Busqueda)
        {
            var Nom = "";
            switch (Tabla)
            {
                case "Clientes":
                    // Busqueda must be an integer; Convert.ToInt32 throws on other text. The name
                    // is read from Rs_ after RecuperaDatos has filled the ClassClientes object.
                    var Cli = new ClassClientes {C_CRut = Convert.ToInt32(Busqueda)};
                    Cli.RecuperaDatos();
                    Nom=Cli.Rs_;
                    break;
            }

            return Nom;
        }

        /// <summary>
        /// Runs Sql as a scalar query and treats a nonzero first value as "exists". Sql should
        /// therefore return a number in its first column, such as a COUNT.
        /// </summary>
        public bool ExisteRegistro(string Sql)
        {
            bool Existe = true;
            var  Num = 0;
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                var Sqlcn = new SqlConnection(ClassParametros.ConexionSqlServer);
                var miSqlCommand = new SqlCommand(Sql, Sqlcn);
                Sqlcn.Open();
                try
                {
                    // An empty result gives null, which Convert.ToInt32 turns into 0. A DBNull or
                    // non-numeric value throws, is caught here, and leaves Num at 0.
                    Num=Convert.ToInt32(miSqlCommand.ExecuteScalar());
                }
                catch (Exception Err)
                {
                    ClassParametros.Mensaje= Err.Message;
                }
                Sqlcn.Close();
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                var Sqlcn = new OleDbConnection(ClassParametros.ConexionDefecto);
                var miSqlCommand = new OleDbCommand(Sql, Sqlcn);
                Sqlcn.Open();
                try
                {
                    Num = Convert.ToInt32(miSqlCommand.ExecuteScalar());
                }
                catch (Exception Err)
                {
                    ClassParametros.Mensaje = Err.Message;
                }
                Sqlcn.Close();
            }

            // Any failure, and any engine value other than SqlServer or Access, leaves Num at 0
            // and so returns false.
            if (Num == 0)
            {
                Existe = false;
            }
            // As a side effect the raw count is published in ClassParametros.InformeFinanzas[0],
            // with an empty second element; this overwrites the previous array on every call.
            ClassParametros.InformeFinanzas = new string[] {Num.ToString(), ""};

            return Existe;
        }

        /// <summary>
        /// Replaces DBNull with 0 in the named columns, changing the table in place. Each name in
        /// Campos must be a column of Tabla.
        /// </summary>
        public void LlenaCeroNulo(string[] Campos, int Fila, ref DataTable Tabla, bool Todos)
        {

            if (Todos == true)
            {
                Fila = 0;
                for (int j = 0; j < Tabla.Rows.Count; j++)
                {
                    for (int i = 0; i < Campos.Length; i++)
                    {
                        if (Tabla.Rows[j][Campos[i]] == DBNull.Value)
                        {
                            Tabla.Rows[j][Campos[i]] = 0;
                        }
                    } 
                }

            }
            else
            {
                for (int i = 0; i < Campos.Length; i++)
                {
                    if (Tabla.Rows[Fila][Campos[i]] == DBNull.Value)
                    {
                        Tabla.Rows[Fila][Campos[i]] = 0;
                    }
                } 

            }
        }

        /// <summary>
        /// Deletes rows by running the statement that Subruti.SqlGraba builds with an empty data
        /// array and Were as the condition. It returns false when execution fails and leaves the
        /// message in ClassParametros.Mensaje; any engine value other than SqlServer or Access runs
        /// nothing and returns true.
        /// </summary>
        public bool EliminaRegistro(string Tabla, string Were)
        {
            bool    viene = true;
            var libreria= new Subruti();
            var Sql = new StringBuilder(libreria.SqlGraba(Tabla, new string[1, 0], TipoGrabacion.DELETE.ToString(), Were,false));

            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                var Sqlcn = new SqlConnection(ClassParametros.ConexionSqlServer);
                var miSqlCommand = new SqlCommand("", Sqlcn);
                Sqlcn.Open();
                try
                {
                    miSqlCommand.CommandText = Sql.ToString();
                    miSqlCommand.ExecuteNonQuery();
                }
                catch (Exception Err)
                {
                    viene = false;
                    ClassParametros.Mensaje = Err.Message;
                }
                Sqlcn.Close();
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                var Sqlcn = new OleDbConnection(ClassParametros.ConexionDefecto);
                var miSqlCommand = new OleDbCommand("", Sqlcn);
                Sqlcn.Open();
                try
                {
                    miSqlCommand.CommandText = Sql.ToString();
                    miSqlCommand.ExecuteNonQuery();
                }
                catch (Exception Err)
                {
                    viene = false;
                    ClassParametros.Mensaje = Err.Message;
                }
                Sqlcn.Close();

            }

            return viene;
        }

        /// <summary>
        /// Runs one statement inside its own transaction and returns whether it committed. On
        /// failure it returns false with the error text in ClassParametros.Mensaje.
        /// </summary>
        public bool Graba(string Sql)
        {
            bool viene = true;
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                var Sqlcn = new SqlConnection(ClassParametros.ConexionSqlServer);
                var miSqlCommand = new SqlCommand("", Sqlcn);
                Sqlcn.Open();
                // The command must be enlisted in the transaction before it runs, because ADO.NET
                // rejects commands on a connection that has a pending local transaction unless
                // they join it.
                var myTrans= Sqlcn.BeginTransaction();
                miSqlCommand.Transaction = myTrans;
                try
                {
                    miSqlCommand.CommandText = Sql;
                    miSqlCommand.ExecuteNonQuery();
                    myTrans.Commit();

                }
                catch(Exception Err)
                {
                    viene = false;
                    ClassParametros.Mensaje = Err.Message;
                    // Rollback errors are swallowed so that Mensaje keeps the original execution
                    // error.
                    try
                    {
                        myTrans.Rollback();
                    }
                    catch
                    {
                    }

                }
                Sqlcn.Close();
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                var Sqlcn = new OleDbConnection(ClassParametros.ConexionDefecto);
                var miSqlCommand = new OleDbCommand("", Sqlcn);
                Sqlcn.Open();
                var myTrans = Sqlcn.BeginTransaction();
                miSqlCommand.Transaction = myTrans;
                try
                {
                    miSqlCommand.CommandText = Sql;
                    miSqlCommand.ExecuteNonQuery();
                    myTrans.Commit();

                }
                catch (Exception Err)
                {
                    viene = false;
                    ClassParametros.Mensaje = Err.Message;
                    try
                    {
                        myTrans.Rollback();
                    }
                    catch
                    {
                    }

                }
                Sqlcn.Close();
            }

            return viene;
        }

        /// <summary>
        /// Builds INSERT, UPDATE or DELETE text. Each row of Datos is {column name, value as text,
        /// kind}, where kind is "Numero", "Caracter", "Boleano" or "Fecha". A value whose kind is
        /// unlisted adds nothing. An unknown Tipo returns "". For example,
        /// {{"Rut","5","Numero"},{"Nom","O'Neil","Caracter"}} with INSERT into T gives "INSERT INTO
        /// T( Rut,Nom) VALUES(5,'O''Neil')".
        /// </summary>
        public string SqlGraba(string Tabla, string[,] Datos, string Tipo, string Were, bool SqlServer)
        {
            var           Fin = new StringBuilder();
            var           Tex = new StringBuilder();
            // Datos: 0.Fieldname, 1.Value,2.Tipo
            var          Fecha = new DateTime();
            int i = 0;
            switch (Tipo)
            {
                #region INSERT
                case "INSERT":
                    Fin.Append("INSERT INTO " + Tabla + "( ");
                    Tex.Append(" VALUES(");
                    // Column names go into Fin and values into Tex in the same pass, so names and
                    // values stay paired by position; the two parts are joined at the end.
                    for (i = 0; i < Datos.GetLength(0); i++)
                    {
                        Fin.Append(Datos[i, 0]);
                        switch (Datos[i, 2])
                        {
                            case "Numero":
                                // Decimal commas become points, so "1234,5" is written as 1234.5.
                                Tex.Append(Datos[i, 1].Replace(",", "."));
                                break;
                            case "Caracter":
                                Tex.Append("'" + Datos[i, 1].Replace("'", "''") + "'");
                                break;
                            case "Boleano":
                                // The text is parsed as a boolean and written as 1 or 0; anything
                                // other than "True" or "False" (any case) throws.
                                Tex.Append(Convert.ToInt32(Convert.ToBoolean(Datos[i, 1])).ToString());
                                break;
                            case "Fecha":
                                // Unparseable dates fall back to a fixed literal rather than NULL.
                                // Parsing uses the current culture.
                                if (DateTime.TryParse(Datos[i, 1], out Fecha))
                                {
                                    if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
                                    {
                                        Tex.Append("#" + ConvfechaAno(Convert.ToDateTime(Datos[i, 1])) + "#");
                                    }
                                    else Tex.Append("'" + ConvfechaAno(Convert.ToDateTime(Datos[i, 1])) + "'");
                                }
                                else
                                {
                                    if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
                                    {
                                        Tex.Append("#1900-01-01#");
                                    }
                                    else Tex.Append("'1900-01-01'");
                                    
                                }

                                break;
                        }

                        // The last column closes both lists with ")"; earlier columns are followed
                        // by commas.
                        if (i + 1 == Datos.GetLength(0))
                        {
                            Fin.Append(")");
                            Tex.Append(")");
                        }
                        else
                        {
                            Fin.Append(",");
                            Tex.Append(",");
                        }
                    }
                    break;
                #endregion
                #region UPDATE
                case "UPDATE":

                    Fin.Append("UPDATE " + Tabla + " SET ");
                    for (i = 0; i < Datos.GetLength(0); i++)
                    {
                        Fin.Append(Datos[i, 0] + "=");

                        switch (Datos[i, 2])
                        {
                            case "Numero":
                                Fin.Append(Datos[i, 1].Replace(",", "."));
                                break;
                            case "Caracter":
                                Fin.Append("'" + Datos[i, 1].Replace("'", "''") + "'");
                                break;
                            case "Boleano":
                                Fin.Append(Convert.ToInt32(Convert.ToBoolean(Datos[i, 1])).ToString());
                                break;
                            case "Fecha":
                                // Unlike INSERT, UPDATE wraps dates in single quotes for every
                                // engine, Access included.
                                if (DateTime.TryParse(Datos[i, 1], out Fecha))
                                {
                                    Fin.Append("'" + ConvfechaAno(Convert.ToDateTime(Datos[i, 1])) + "'");
                                }
                                else
                                {
                                    Fin.Append("'1900-01-01'");
                                }

                                break;
                        }

                        if (i + 1 != Datos.GetLength(0))
                        {
                            Fin.Append(",");
                        }
                    }
                    // Were is appended only when longer than two characters. It must contain its
                    // own keyword, e.g. "WHERE Rut=5"; an empty Were updates every row.
                    if (Were.Length > 2)
                    {
                        Fin.Append(" " + Were);
                    }
                    break;
                #endregion
                #region Delete
                // The same Were rule applies here, so an empty Were produces a DELETE with no
                // condition. For both UPDATE and DELETE, Tex stays empty and the result is just
                // Fin.
                case "DELETE":
                    Fin.Append("DELETE FROM  " + Tabla);
                    if (Were.Length > 2)
                    {
                        Fin.Append(" " + Were);
                    }
                    break;
                #endregion
            }
            return Fin.ToString() + Tex.ToString();
        }

        /// <summary>
        /// Replaces DBNull in every row: Decimal, Int32, Int64 and Double columns get 0, and String
        /// columns get "". Columns of other types, such as dates or Int16, keep their nulls.
        /// </summary>
        public void LlenaCeroNuloTodo(ref DataTable Dt)
        {
            DataColumnCollection Colu = Dt.Columns;
            for (int j = 0; j < Dt.Rows.Count; j++)
            {
                for (int i = 0; i < Colu.Count; i++)
                {
                    switch (Colu[i].DataType.ToString())
                    {
                        case "System.Decimal":
                        case "System.Int32" :
                        case "System.Int64":
                        case "System.Double":
                            if (Dt.Rows[j][Colu[i].ColumnName] == DBNull.Value)
                            {
                                Dt.Rows[j][Colu[i].ColumnName] = 0;
                            }
                            break;
                        case "System.String":
                            if (Dt.Rows[j][Colu[i].ColumnName] == DBNull.Value)
                            {
                                Dt.Rows[j][Colu[i].ColumnName] = "";
                            }
                            break;

                    }

                }
            }

        }
        #region Formato sql fecha Año/Mes/dia

        /// <summary>
        /// Formats a date as the engine expects in SQL literals. Month and day are padded to two
        /// digits, so month 3 and day 5 give year+"0305" for SqlServer and year+"-03-05" otherwise.
        /// Callers add the quotes or # delimiters.
        /// </summary>
        public string   ConvfechaAno(DateTime Fecha)
        {
            string    Dias = "";
            string                Meses;
            string                Ano;

            string Mv = "";
            Dias = Fecha.Day.ToString().PadLeft(2, '0');
            Meses = Fecha.Month.ToString().PadLeft(2, '0');
            Ano = Fecha.Year.ToString();

            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                Mv = Ano + Meses + Dias;
            }
            else
            {
                Mv = Ano + "-" + Meses + "-" + Dias;
            }

            return Mv;
        }
        #endregion

        /// <summary>
        /// Returns the highest folio stored in Tabla. WereF is appended after the table name and
        /// must be empty or include its WHERE keyword.
        /// </summary>
        public int Folio(string Tabla, string WereF)
        {
            int retorna = 0;
            var Sql=new StringBuilder("SELECT MAX(");
            // The three ledger tables keep their number in FacFolio and OC keeps it in FacNumero.
            // Only these four table names complete the MAX( expression.
            if (Tabla == Tablas.LIBROCOMPRAS.ToString() || Tabla == Tablas.LibroHonorarios.ToString() || Tabla == Tablas.LIBROVENTAS.ToString())
            {
                Sql.Append("FacFolio)");                
            }
            else if(Tabla==Tablas.OC.ToString())
            {
                Sql.Append("FacNumero)"); 
            }
            Sql.Append(" FROM " + Tabla + " " + WereF);
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                var Sqlcn = new SqlConnection(ClassParametros.ConexionSqlServer);
                var miSqlCommand = new SqlCommand(Sql.ToString(), Sqlcn);
                Sqlcn.Open();
                try
                {
                    // On an empty table or filter MAX yields DBNull, which Convert.ToInt32
                    // rejects. The exception is caught, so the result is 0 and Mensaje holds the
                    // error text.
                    retorna = Convert.ToInt32(miSqlCommand.ExecuteScalar());
                }
                catch (Exception Err)
                {
                    ClassParametros.Mensaje = Err.Message;
                }
                Sqlcn.Close();
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                var Sqlcn = new OleDbConnection(ClassParametros.ConexionDefecto);
                var miSqlCommand = new OleDbCommand(Sql.ToString(), Sqlcn);
                Sqlcn.Open();
                try
                {
                    retorna = Convert.ToInt32(miSqlCommand.ExecuteScalar());
                }
                catch (Exception Err)
                {
                    ClassParametros.Mensaje = Err.Message;
                }
                Sqlcn.Close();
            }
            return retorna;
        }
        #region Formatea Datagrid

        /// <summary>
        /// Builds a fixed two-row format array for a code/description grid: the first DatosCbo
        /// field is numeric ("n") and the rest are text ("c"). Both header texts are "Código".
        /// </summary>
        public string[,] DevFormatoDg(string Tabla)
        {
            string[,] Formato = new string[2,3];
            string[] Ds = DatosCbo(Tabla);
            for (int i = 0; i < Ds.Length; i++)
            {
                Formato[i, 0] = Ds[i];
                Formato[i, 1] = "Código";
                if (i == 0)
                {
                    Formato[i, 2] = "n";
                }
                else Formato[i, 2] = "c";
            }
            return Formato;
        }

        /// <summary>
        /// Same layout as the one-argument overload, but sized to Dt's column count. Rows beyond
        /// the DatosCbo fields stay null.
        /// </summary>
        public string[,] DevFormatoDg(string Tabla, DataTable Dt)
        {
            string[,] Formato = new string[Dt.Columns.Count,3];
            string[] Ds = DatosCbo(Tabla);
            for (int i = 0; i < Ds.Length; i++)
            {
                Formato[i, 0] = Ds[i];
                Formato[i, 1] = "Código";
                if (i == 0)
                {
                    Formato[i, 2] = "n";
                }
                else Formato[i, 2] = "c";
            }
            return Formato;
        }

        /// <summary>
        /// Produces one {name, header, format code} row per column of Dt, in column order. Headers
        /// and codes are looked up in the field definitions from Campos(Tabla).
        /// </summary>
        public string[,] DevFormatoDatag(string Tabla, DataTable Dt)
        {
            var Cmp = Campos(Tabla);
            DataColumnCollection Clmm = Dt.Columns;
            var Formato = new string[Clmm.Count, 3];

            for (int i = 0; i<Clmm.Count; i++)
            {
                Formato[i, 0] = Clmm[i].ColumnName;
                Formato[i, 1] = TitCampo(Clmm[i].ColumnName, Cmp);
                Formato[i, 2] = TipoCampo(Clmm[i].ColumnName, Cmp);
                
            }
         
            return Formato;
        }

        /// <summary>
        /// Returns the caption stored in column 4 of the first definition row whose name matches,
        /// or NombreCampo itself when the caption is empty or the field is not found.
        /// </summary>
        private string TitCampo(string NombreCampo, string[,] Cmp)
        {
            string retorna = NombreCampo;
            // Only arrays with more than three columns are searched, because the caption is read
            // from index 4.
            if (Cmp.GetLength(1) > 3)
            {
                for (int i =0; i < Cmp.GetLength(0); i++)
                {
                    if (Cmp[i, 0] == NombreCampo)
                    {
                        if (Cmp[i, 4] != "")
                        {
                            retorna = Cmp[i, 4];
                        }
                        break;
                    }
                }
            }

            return retorna;

        }

        /// <summary>
        /// Maps the declared type in column 1 of the first matching definition to a format code.
        /// Unknown types, and names not found in Cmp, give "c".
        /// </summary>
        public string TipoCampo(string Nombre, string[,] Cmp)
        {
            string Tipo = "c";
            for (int i = 0; i < Cmp.GetLength(0); i++)
            {
                if (Cmp[i, 0] == Nombre)
                {
                    switch (Cmp[i, 1])
                    {
                        case "CARACTER":
                            Tipo = "c";
                            break;
                        case "ENTEROLARGO":
                        case "NUMEROLARGO":
                        case "ENTERO":
                            Tipo = "n";
                            break;
                        case "DECIMAL":
                            // DECIMAL maps to "3", which FormateaColumDatagrid shows with three
                            // decimals. The "bool" code has no case there, so such columns keep
                            // the grid's default style.
                            Tipo = "3";
                            break;
                        case "FECHA":
                            Tipo = "f";
                            break;
                            case "BOOL":
                            Tipo = "bool";
                            break;

                    }
                    break;
                }
            }
            return Tipo;
        }

        /// <summary>
        /// Maps a .NET type name, matched without regard to case, to a format code. Unlisted types
        /// give "t", which also has no case in FormateaColumDatagrid.
        /// </summary>
        public string TipoCampo(string DtType)
        {
            string Tipo = "t";
            string Tip = DtType.ToUpper();
            // Double maps to "3" (three decimals) while Single maps to "n" (no decimals).
            string[,] Tipos = {{"SYSTEM.INT32", "n"}, {"SYSTEM.INT64", "n"}, {"SYSTEM.STRING", "t"}, {"SYSTEM.DATETIME", "f"}, {"SYSTEM.DOUBLE", "3"},{"SYSTEM.SINGLE", "n"} };

            for (int i = 0; i < Tipos.GetLength(0); i++)
            {
                if (Tipos[i, 0] == Tip)
                {
                    Tipo = Tipos[i, 1];
                    break;
                }
            }
            return Tipo;
        }

        /// <summary>
        /// Applies header texts and format codes to an existing grid. Every name in Datos[i, 0]
        /// must already be a grid column.
        /// </summary>
        public void FormateaColumDatagrid(string[,] Datos, ref DataGridView Datag)
        {
            var Centrac = new DataGridViewCellStyle();
            Centrac.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Datag.ColumnHeadersDefaultCellStyle = Centrac;

            // Header centering is applied in all cases, but column formats are set only when the
            // grid has at least one row.
            if (Datag.Rows.Count > 0)
            {
                for (int i = 0; i < Datos.GetLength(0); i++)
                {
                    Datag.Columns[Datos[i, 0]].HeaderText = Datos[i, 1];
                    switch (Datos[i, 2])
                    {
                        case "c":

                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            break;
                        case "n":
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Format = "n0";
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "cta":
                            // The "cta" code applies the custom pattern "##-##-###" to numeric
                            // values, so 1234567 is shown as 12-34-567.
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Format = "##-##-###";
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "f":
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "1":
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Format = "0,0.0";
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;

                        case "2":
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Format = "n2";
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "3":
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Format = "n3";
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "4":
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Format = "0,0.0000";
                            Datag.Columns[Datos[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Derives formats from Tabla's field definitions and Dt's columns through DevFormatoDatag,
        /// then applies them with wrapped, centered headers. Unlike the other overload, it runs
        /// even when the grid is empty. Every column of Dt must exist in the grid under the same
        /// name.
        /// </summary>
        public void FormateaColumDatagrid(string Tabla,ref DataGridView Datag, DataTable Dt)
        {
            string[,] Formato = DevFormatoDatag(Tabla,Dt);
            var Centrac = new DataGridViewCellStyle();
            Centrac.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Centrac.WrapMode = DataGridViewTriState.True;
            Datag.ColumnHeadersDefaultCellStyle = Centrac;
            // Each header cell gets the shared Centrac style, and then WrapMode is set again on
            // the header cell's own style.
            for (int i = 0; i < Formato.GetLength(0); i++)
            {
                    {
                        Datag.Columns[Formato[i, 0]].HeaderCell.Style = Centrac;
                        Datag.Columns[Formato[i, 0]].HeaderCell.Style.WrapMode = DataGridViewTriState.True;
                        Datag.Columns[Formato[i, 0]].HeaderText = Formato[i, 1];
                       
                        switch (Formato[i, 2])
                        {
                            case "c":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                break;
                            case "n":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Format = "n0";
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                            case "cta":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Format = "##-##-###";
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                            case "f":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                            case "1":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Format = "0,0.0";
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;

                            case "2":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Format = "n2";
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                            case "3":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Format = "n3";
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                            case "4":
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Format = "0,0.0000";
                                Datag.Columns[Formato[i, 0]].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                break;
                        }

                    }
            }
        }

        /// <summary>
        /// Hides the named columns; each name must exist in the grid.
        /// </summary>
        public void NoMostrarColumna(string[] Campos, ref DataGridView Datag)
        {
            for (int i = 0; i < Campos.Length; i++)
            {
                Datag.Columns[Campos[i]].Visible = false;
            }
        }

        #endregion

        /// <summary>
        /// Builds a lookup query for a help search on TablaL. The column list comes from
        /// CamposAyuda(TablaL,false). Codigo chooses between searching by code (first column) and
        /// by name. A blank Filtro adds no WHERE but keeps any ORDER BY.
        /// </summary>
        public string DevSqlLike(string TablaL, bool Codigo,string Filtro)
        {
            var Campos = CamposAyuda(TablaL,false).Split(',');
            var MiSqlCom =new StringBuilder("SELECT "+CamposAyuda(TablaL,false)+ " FROM " + TablaL);
            var Wer = new StringBuilder();
            string Motor = ClassParametros.BaseDatosDefecto;
            // Quotes in the search text are doubled before it is placed inside the LIKE '%...%'
            // literal.
            Filtro = Filtro.Replace("'", "''");
            if (Filtro.Trim().Length > 0)
            {
                Wer.Append(" WHERE ");
            }

            if (Codigo)
            {
                switch (TablaL)
                {
                    case "PLCUENT":
                        if (Filtro.Trim().Length > 0)
                        {
                            Wer.Append("PCTCODI>0 AND ");
                            // For PLCUENT, code searches keep codes above zero whose characters 5
                            // to 7 are not "000". DevStr supplies the opening part of that
                            // expression and the text appended here closes it, so both must change
                            // together.
                            Wer.Append(DevStr("Subst", Motor, "PCTCODI") + ")),5,3)<>'000' AND ");

                            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
                            {
                                // On SqlServer the code column is cast to NVARCHAR so that a
                                // numeric code can be compared with LIKE.
                                Wer.Append(" CAST("+Campos[0] + " AS NVARCHAR) LIKE '%"+Filtro+"%'");
                            }
                            else Wer.Append(Campos[0] + " LIKE '%" + Filtro + "%'");
                            
                            
                        }
                        Wer.Append(" ORDER BY PCTCODI");
                        break;
                    default:
                        if (Filtro.Trim().Length > 0)
                        {
                            Wer.Append(Campos[0] + " LIKE '%" + Filtro + "%'");
                        }
                        break;
                }
            }
            else
            {
                // Name searches use per-table columns. Clientes and Empresas combine the name
                // column with both surnames, and the other tables use the second column.
                switch (TablaL)
                {
                    case "Clientes":
                        if (Filtro.Trim().Length > 0)
                        {
                            Wer.Append(DevStr("Uper", Motor, Campos[2]));
                            Wer.Append("+' '+ " + DevStr("Case", Motor, "CApPaterno"));
                            Wer.Append("+' '+" + DevStr("Case", Motor, "CApMaterno"));
                            // The ")" before LIKE completes the expression begun by the DevStr
                            // "Uper" fragment. Filtro is compared as given, without changing its
                            // case here.
                            Wer.Append(") LIKE '%" + Filtro + "%'");
                        }
                        // Ordering is added even when there is no filter, so an empty search lists
                        // the whole table sorted by name.
                        Wer.Append(" ORDER BY CNombreRs,CApPaterno,CApMaterno");
                        break;
                    case "Empresas":
                        if (Filtro.Trim().Length > 0)
                        {
                            Wer.Append(DevStr("Uper", Motor, Campos[2]));
                            Wer.Append("+' '+ " + DevStr("Case", Motor, "EmApPaterno"));
                            Wer.Append("+' '+" + DevStr("Case", Motor, "EmpMaterno"));
                            Wer.Append(") LIKE '%" + Filtro + "%'");
                        }
                        Wer.Append(" ORDER BY EmNombreRs,EmApPaterno,EmpMaterno");
                        break;
                    case "PLCUENT":
                        if (Filtro.Trim().Length > 0)
                        {
                            Wer.Append("PCTCODI>0 AND ");
                            Wer.Append(DevStr("Subst", Motor, "PCTCODI") + ")),5,3)<>'000' AND ");
                            Wer.Append(DevStr("Uper", Motor, Campos[1]));
                            Wer.Append(") LIKE '%" + Filtro + "%'");
                        }
                        Wer.Append(" ORDER BY PCTNOMB");
                        break;
                    default:
                        if (Filtro.Trim().Length > 0)
                        {
                            Wer.Append(DevStr("Uper", Motor, Campos[1]));
                            Wer.Append(") LIKE '%" + Filtro + "%'");
                        }
                        // The default name search orders by the first column, the code.
                        Wer.Append(" ORDER BY " + Campos[0]);
                        break;
                }
            }
                                     
            // The builder and the clause are joined as strings. For a default code search with no
            // filter, the result is just "SELECT fields FROM table".
            return MiSqlCom+ Wer.ToString();
        }
    }
}
