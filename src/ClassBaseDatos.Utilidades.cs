/*
 * Helpers for ClassBaseDatos that translate between legacy dBase table and column names and the
 * current schema, run single-value queries against SQL Server or Access, and fill name columns of
 * caller tables from account, cost center and client lookups. Each engine-dependent method
 * compares ClassParametros.BaseDatosDefecto with the TipoBd strings and opens its own connection
 * for that call. When the setting names neither engine, these methods keep their starting values.
 * The lookup fillers mostly load a whole source table once, then run DataTable.Select for each
 * caller row and write the composed name only where a match exists. The class also reads delimited
 * text files into string-typed DataTables and converts row cells into booleans and numbers.
 * ValidaBd passes text from DevuelveStringTabla to Graba when a table is absent or SiFaltanCampos
 * reports true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Sql;
namespace SistemaHonorarios
{
    public partial class ClassBaseDatos
    {

        /// <summary>
        /// Returns the comma-separated column list for TablaC, matched against the strings of the
        /// Tablas members. Six tables have fixed lists, and any other name takes the first two
        /// entries of DatosCbo(TablaC).
        /// </summary>
        private string CamposAyuda(string TablaC, bool WereBusca)
        {
            string RetAyuda = "";
            if (TablaC == Tablas.CentroCosto.ToString())
            {
                RetAyuda = "CcCodigo,CcNombre ";
            }
            else if (TablaC == Tablas.CentroFamilia.ToString())
            {
                RetAyuda = "CcFamCodigo,CcFamNombre ";
            }
            else if (TablaC == Tablas.CentroGranFam.ToString())
            {
                RetAyuda = "CcGranFamCodigo,CcGranFamNombre ";
            }
            else if (TablaC == Tablas.Clientes.ToString())
            {
                RetAyuda = "CRut,CDv,CNombreRs,CApPaterno,CApMaterno";
            }
            else if (TablaC == Tablas.Empresas.ToString())
            {
                RetAyuda = "EmRut,EmDv,EmNombreRs,EmApPaterno,EmpMaterno";
            }
            else if (TablaC == Tablas.PLCUENT.ToString())
            {
                RetAyuda = "PCTCODI,PCTNOMB";
            }
            else
            {
                // For a table without a fixed list, DatosCbo must return at least two entries, or
                // indexing [1] throws. The result is "first,second" with no trailing space, unlike
                // some of the fixed lists.
                string[] DatCampo = DatosCbo(TablaC);
                RetAyuda = DatCampo[0] + "," + DatCampo[1];
            }
            return RetAyuda;

        }
        /// <summary>
        /// Builds an SQL fragment for Campo in the dialect named by Lenguaje ("Access" or
        /// "SqlServer"), with Cual choosing the kind of fragment. Any other Cual or Lenguaje leaves
        /// field empty, so the caller gets "" and no error.
        /// </summary>
        private string DevStr(string Cual, string Lenguaje, string Campo)
        {
            string field = "";
            switch (Cual)
            {
                // "Case" makes a NULL column read as a single space. For example, Campo
                // "CNombreRs" on SqlServer gives " CASE WHEN CNombreRs IS NULL THEN ' ' ELSE
                // CNombreRs END ", and on Access gives "IIF(CNombreRs IS NULL,' ',CNombreRs)".
                case "Case":
                    switch (Lenguaje)
                    {
                        case "Access":
                            field = "IIF(" + Campo + " IS NULL,' ',"+ Campo+")";
                            break;
                        case "SqlServer":
                            field = " CASE WHEN " + Campo + " IS NULL THEN ' ' ELSE "+Campo +" END ";
                             break;
                    }
                    break;
                // The "Uper" result is left open: Access gives "UCASE(CNombreRs" and SqlServer
                // "UPPER(CNombreRs", with no closing parenthesis. The caller must append ")" after
                // anything it adds inside.
                case "Uper":
                    switch (Lenguaje)
                    {
                        case "Access":
                            field = "UCASE(" + Campo;
                            break;
                        case "SqlServer":
                             field = "UPPER(" + Campo;
                           break;
                    }
                    break;
                // Also left open: both forms leave two parentheses for the caller to close, then
                // the substring's arguments and its own closing parenthesis.
                case "Subst":
                    switch (Lenguaje)
                    {
                        case "Access":
                            field = "MID(TRIM(STR(INT(" + Campo + ")";
                            break;
                        case "SqlServer":
                            field = "SUBSTRING(STR((" + Campo;
                            break;
                    }
                    break;
            }
            return field;
        }
        /// <summary>
        /// Maps each dBase column name (key) of one legacy table to the column name used in the
        /// current tables (value). An unrecognised Tabla gives an empty dictionary. Keys within one
        /// case must stay distinct, because Dictionary.Add throws ArgumentException on a repeated
        /// key. DevDic with BuscaKey false reads the same map in the other direction.
        /// </summary>
        public Dictionary<string, string> CamposEquiv(bool Dbf, string Tabla)
        {
            Dictionary<string, string> TablaInstit = new Dictionary<string, string>();
            switch (Tabla)
            {
                case "HaberesyDesc":
                    TablaInstit.Add("HDCODIG", "HdCodigo");
                    TablaInstit.Add("HDDESCRI", "HdDescripcion");
                    TablaInstit.Add("HDTIPO", "HdTipo");
                    TablaInstit.Add("HDVALOR", "HdCtaContable");
                    TablaInstit.Add("HDCCAF", "HdCcaf");
                    TablaInstit.Add("HDTRIBU", "HdTributable");
                    TablaInstit.Add("HDSEMCOR", "HdSemCorr");
                    TablaInstit.Add("HDTIEMPO", "HdPropDs");
                    break;
                case "MovPersonal":
                    TablaInstit.Add("MOVRUT", "Rut");
                    TablaInstit.Add("MOVTIP", "Movtipo");
                    TablaInstit.Add("MOVDES", "Movdesde");
                    TablaInstit.Add("MOVHAS", "Movhasta");
                    TablaInstit.Add("MOVSUB", "MovSubsi");
                    break;
                case "Afp":
                    TablaInstit.Add("AFCODIGO", "AfCodigo");
                    TablaInstit.Add("AFNOMBRE", "AfNombre");
                    TablaInstit.Add("AFPENSIO", "AfFondoPension");
                    TablaInstit.Add("AFINVALI", "AfSeguroInvalidez");
                    TablaInstit.Add("AFCOMISI", "AfComision");
                    TablaInstit.Add("AFRUT", "AfPrevired");
                    TablaInstit.Add("AFTIPO", "AfRecauda");
                    break;
                case "Isapre":
                    TablaInstit.Add("ISCODIGO", "IsCodigo");
                    TablaInstit.Add("ISNOMBRE", "IsNombre");
                    TablaInstit.Add("ISRUT", "IsPrevired");
                    break;
                case "HaberesyDescVar":
                    TablaInstit.Add("HARUT", "Rut");
                    TablaInstit.Add("HDCODIGO", "HdCodigo");
                    TablaInstit.Add("HDTIEMPO", "HdTipo");
                    TablaInstit.Add("HDTIPO", "HdTiempo");
                    TablaInstit.Add("HDMONEDA", "HdMoneda");
                    TablaInstit.Add("HDMONTO1", "HdMonto1");
                    TablaInstit.Add("HDMONTO", "HdMonto");
                    TablaInstit.Add("HDDESDE", "HdDesde");
                    TablaInstit.Add("HDHASTA", "HdHasta");
                    TablaInstit.Add("HDBASE", "HdBase");
                    break;
                case "Comprobantes":
                    TablaInstit.Add("CODETIP", "cbtTipo");
                    TablaInstit.Add("CODENUM", "cbtNumero");
                    TablaInstit.Add("CODEFEC", "cbtFechaEmi");
                    TablaInstit.Add("CODECUE", "cbtCuenta");
                    TablaInstit.Add("CODECEN", "cbtCcosto");
                    TablaInstit.Add("CODENOM", "cbtNombre");
                    TablaInstit.Add("CODEGLO", "cbtGlosa");
                    TablaInstit.Add("CODEANA", "cbtRut");
                    TablaInstit.Add("CODENUE", "cbtDocum");
                    TablaInstit.Add("CODEFVE", "cbtFechaVen");
                    TablaInstit.Add("CODEDEB", "cbtDebe");
                    TablaInstit.Add("CODEHAB", "cbtHaber");
                    TablaInstit.Add("CODEDUF", "cbtDebeUf");
                    TablaInstit.Add("CODEHUF", "cbtHaberUf");
                    TablaInstit.Add("CODEGLGR", "cbtGlosaGral");
                    TablaInstit.Add("CODELIN", "cbtLinea");
                    break;
                case "Personal":
                    TablaInstit.Add("MRUT", "Rut");
                    TablaInstit.Add("MDIG", "Dv");
                    TablaInstit.Add("MAPPAT", "ApPat");
                    TablaInstit.Add("MAPMAT", "ApMat");
                    TablaInstit.Add("MNOMBR", "Nombres");
                    TablaInstit.Add("MESCIV", "EstadoCivilCodigo");
                    TablaInstit.Add("MDIREC", "Direcion");
                    TablaInstit.Add("MCARGO", "CargoCodigo");
                    TablaInstit.Add("MCENCO", "CcCodigo");
                    TablaInstit.Add("MTICON", "ContratoCodigo");
                    TablaInstit.Add("MTIPSU", "TipoSueldo");
                    TablaInstit.Add("MVALSU", "Sueldo");
                    TablaInstit.Add("MGRATI", "GratiTipo");
                    TablaInstit.Add("MCARGA", "CfNormal");
                    TablaInstit.Add("MCARGA1", "CfInvalida");
                    TablaInstit.Add("MCARGA2", "CfMaternal");
                    TablaInstit.Add("MBONO", "GratiValor");
                    TablaInstit.Add("MFINIC", "FInicio");
                    TablaInstit.Add("MFTERM", "FTermino");
                    TablaInstit.Add("MFNACI", "FNacim");
                    TablaInstit.Add("MCODAF", "AfpCod");
                    TablaInstit.Add("MAHORR", "AfpAhorro");
                    TablaInstit.Add("MCODIS", "IsaCodigo");
                    TablaInstit.Add("MTICOT", "PactadoCodigo");
                    TablaInstit.Add("MPACTA", "PactadoVAlor");
                    TablaInstit.Add("MSEXO", "Sexo");
                    TablaInstit.Add("MMOVIL", "Movilizacion");
                    TablaInstit.Add("MCOLAC", "Colacion");
                    TablaInstit.Add("MSUFAM", "CfSueldo");
                    TablaInstit.Add("MFPAGO", "FomaPago");
                    TablaInstit.Add("MNUMCT", "CtaBancaria");
                    TablaInstit.Add("MBANCO", "Banco");
                    TablaInstit.Add("MFONO", "Fono");
                    TablaInstit.Add("MGRZON", "GratZona");
                    TablaInstit.Add("MAHOTIP", "ApvTipo");
                    TablaInstit.Add("MAHOINS", "ApvInstituc");
                    TablaInstit.Add("MAHOMON", "ApvValor");
                    TablaInstit.Add("MSEGCES", "SegCesantia");
                    TablaInstit.Add("MSEGINS", "SegCesantiaCod");
                    TablaInstit.Add("MNACION", "Nacionalidad");
                    TablaInstit.Add("MJUBILA", "Jubilado");
                    TablaInstit.Add("MSUEEMP", "SueEmpre");
                    TablaInstit.Add("MSC11", "SegCes11Años");
                    TablaInstit.Add("MDEPCOM", "DepConvenido");
                    break;
                case "PerVariable":
                    TablaInstit.Add("DARUT", "Rut");
                    TablaInstit.Add("DADSTRAT", "DiasTrab");
                    TablaInstit.Add("DAHRSEXT", "Horasextra");
                    TablaInstit.Add("DAHRSEX1", "hora100");
                    TablaInstit.Add("DAHRSEX2", "HorasAtr");
                    TablaInstit.Add("DAHRSEX3", "HorasDgo");
                    TablaInstit.Add("DAHRSEX4", "HorasExDgo");
                    TablaInstit.Add("DSUELDO", "Sueldo");
                    TablaInstit.Add("DHORASE", "HEnormal");
                    TablaInstit.Add("DABONO1", "HE100");
                    TablaInstit.Add("DAOTRO2", "HrsDgo");
                    TablaInstit.Add("DAOTRO3", "HrsExDgo");
                    TablaInstit.Add("DGRATIF", "Gratif");
                    TablaInstit.Add("DABONOT", "Bonos");
                    TablaInstit.Add("DAOTROT", "OtrosI");
                    TablaInstit.Add("DAOTRO5", "OtrosImp");
                    TablaInstit.Add("DTOTBAS", "TotImpon");
                    TablaInstit.Add("DCOLACI", "Colacion");
                    TablaInstit.Add("DFAMILI", "AsigFam");
                    TablaInstit.Add("DMOVILI", "Movilizacion");
                    TablaInstit.Add("DAVACAC", "Vacaciones");
                    TablaInstit.Add("DAINDEM", "Indemn");
                    TablaInstit.Add("DAOTRO4", "OtrosNoImp");
                    TablaInstit.Add("DTOTGAN", "TotalGan");
                    TablaInstit.Add("DAFP", "Afp");
                    TablaInstit.Add("DBONOS", "AfpAhorro");
                    TablaInstit.Add("DAANTI5", "Apv");
                    TablaInstit.Add("DAOTROD2", "ScApTrab");
                    TablaInstit.Add("DISAPRE", "Isapre");
                    TablaInstit.Add("DIMPTO", "ImptoUnico");
                    TablaInstit.Add("DAPREST", "Prestamos");
                    TablaInstit.Add("DAMERCT", "Mercaderia");
                    TablaInstit.Add("DAOTROD4", "Hatraso");
                    TablaInstit.Add("DAANTIT", "Anticipos");
                    TablaInstit.Add("DAPRES2", "TotDesc");
                    TablaInstit.Add("DOTNOIM", "Apago");
                    TablaInstit.Add("DAMERC3", "ScApEmpl");
                    TablaInstit.Add("DAPRES1", "DepConv");
                    TablaInstit.Add("DINVALI", "Sinvalidez");
                    TablaInstit.Add("DAMERC2", "Pactado");
                    TablaInstit.Add("DAOTROD3", "ImponSc");
                    TablaInstit.Add("DTOTIMP", "TotTribu");
                    TablaInstit.Add("DIMPINI", "ImponAfp");
                    TablaInstit.Add("DFAMRET", "FamRet");
                    TablaInstit.Add("DADSTRA4", "DiasScHab");
                    TablaInstit.Add("DADSTRA5", "DiasScDgo");
                    TablaInstit.Add("DAOTRO1", "Desahucio");
                    break;
                case "DETALLECOMPRAS":
                    TablaInstit.Add("DCOTIP", "DetTipoSii");
                    TablaInstit.Add("DCORUT", "DetRutPro");
                    TablaInstit.Add("DCONUM", "DetNumero");
                    TablaInstit.Add("DCOCTA", "DetCuenta");
                    TablaInstit.Add("DCOCCO", "DetCc");
                    TablaInstit.Add("DCONET", "DetNet");
                    TablaInstit.Add("DCOEXE", "DetExe");
                    TablaInstit.Add("DCOTOT", "DetTot");
                    TablaInstit.Add("DCORUA", "DetRutRef");
                    TablaInstit.Add("DCODOA", "DetDocRef");
                    TablaInstit.Add("DCOFEC", "DetFechaEm");
                    break;
                case "CentroCosto":
                    TablaInstit.Add("COSNOMB", "CcNombre");
                    TablaInstit.Add("COSENCA", "CcEncargado");
                    TablaInstit.Add("COSMAIL", "CcCorreo");
                    TablaInstit.Add("COSCODI", "CcCodigo");
                    TablaInstit.Add("COSDEBE", "CcFamCodigo");
                    break;
            }


            return TablaInstit;
        }
        /// <summary>
        /// Translates table names between legacy dBase file names and Tablas member strings. With
        /// Dbf true, Tabla is looked up as a legacy name and the Tablas string is returned; with
        /// Dbf false the direction is reversed. A name outside the eight pairs gives "". For
        /// example, ("PROVEED", true) returns the string of Tablas.Clientes, and passing that
        /// string with false returns "PROVEED".
        /// </summary>
        public string TablasEquivalentes(string Tabla, bool Dbf)
        {
            string TablaMat = "";
            Dictionary<string, string> TablaInstit = new Dictionary<string, string>();
            TablaInstit.Add("CARGOS", Tablas.Cargos.ToString());
            TablaInstit.Add("PROVEED", Tablas.Clientes.ToString());
            TablaInstit.Add("PLCUENT", Tablas.PLCUENT.ToString());
            TablaInstit.Add("CECOSTO", Tablas.CentroCosto.ToString());
            TablaInstit.Add("MAEP_10", Tablas.Empresas.ToString());
            TablaInstit.Add("BANCOS", Tablas.Bancos.ToString());
            TablaInstit.Add("ISAPRE", Tablas.Isapre.ToString());
            TablaInstit.Add("CORMONET", Tablas.Cm.ToString());
            // The comparison is ordinal and case-sensitive, so "proveed" finds nothing. The first
            // pair that matches ends the scan.
            foreach (KeyValuePair<string, string> Par in TablaInstit)
            {
                if (Dbf)
                {
                    if (Par.Key == Tabla)
                    {
                        TablaMat = Par.Value;
                        break;
                    }
                }
                else
                {
                    if (Par.Value == Tabla)
                    {
                        TablaMat = Par.Key;
                        break;
                    }
                }
            }
            return TablaMat;

        }
        /// <summary>
        /// Linear search of Dic. With BuscaKey true it matches keys and returns the value;
        /// otherwise it matches values and returns the key of the first pair met. No match returns
        /// "". Searching by value is what lets one CamposEquiv map translate in both directions.
        /// </summary>
        public string DevDic(Dictionary<string, string> Dic, string Busca, bool BuscaKey)
        {
            string Valor = "";
            foreach (KeyValuePair<string, string> Par in Dic)
            {
                if (BuscaKey)
                {
                    if (Par.Key == Busca)
                    {
                        Valor = Par.Value;
                        break;

                    }
                }
                else
                {
                    if (Par.Value == Busca)
                    {
                        Valor = Par.Key;
                        break;
                    }
                }
            }

            return Valor;
        }
        /// <summary>
        /// Searches by value, so it returns the legacy key for a current column name. For example,
        /// "HdCodigo" in the HaberesyDesc map gives "HDCODIG".
        /// </summary>
        public string DevDic(Dictionary<string, string> Dic, string Busca)
        {
            return DevDic(Dic, Busca, false);
        }
        /// <summary>
        /// Returns the EmClogo bytes of the Empresas row whose EmRut equals Rut. Only the number
        /// parsed from Rut is placed in the query text. Any miss returns a one-byte array holding
        /// 0, not null, so callers must recognise that marker rather than test for null. For
        /// example, "12.345.678" fails TryParse because the default integer style allows no group
        /// separators, so that array comes back without a query.
        /// </summary>
        public byte[] RecuperaLogo(string Rut)
        {
            byte[] Logo = new byte[1];
            long RutNum;
            if (!long.TryParse(Rut, out RutNum))
            {
                return Logo;
            }
            DataTable DtEmpre = TablaConFiltro(Tablas.Empresas.ToString(), "SELECT  EmClogo FROM Empresas WHERE EmRut=" + RutNum.ToString());
            if (DtEmpre.Rows.Count > 0)
            {
                // A DBNull logo, like a missing row, leaves the one-byte array in place.
                if (DtEmpre.Rows[0]["EmClogo"] != System.DBNull.Value)
                {
                    Logo = (byte[])DtEmpre.Rows[0]["EmClogo"];
                }
            }
            return Logo;
        }
        /// <summary>
        /// Executes the SQL in Sb as a scalar query on the engine named by BaseDatosDefecto, using
        /// ConexionSqlServer or ConexionDefecto, and returns the value as a double. The connection
        /// is closed in finally even when the command throws. Both the ToString of the scalar and
        /// double.TryParse use the current culture, so decimal separators round-trip.
        /// </summary>
        public double DevTotDouble(StringBuilder Sb)
        {
            double Valor = 0;
            string Retorno = "";
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                SqlConnection Conexion = new SqlConnection(ClassParametros.ConexionSqlServer);
                SqlCommand TempCMD = new SqlCommand(Sb.ToString(), Conexion);
                Conexion.Open();
                try
                {
                    Retorno = TempCMD.ExecuteScalar().ToString();
                }
                finally
                {
                    Conexion.Close();
                }
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                OleDbConnection Conexion = new OleDbConnection(ClassParametros.ConexionDefecto);
                OleDbCommand TempCMD1 = new OleDbCommand(Sb.ToString(), Conexion);
                Conexion.Open();
                try
                {
                    Retorno = TempCMD1.ExecuteScalar().ToString();
                }
                finally
                {
                    Conexion.Close();
                }
            }
            // When parsing fails, Valor stays 0. For example, SUM over no rows returns DBNull,
            // whose text "" does not parse, so the result is 0. An engine name matching neither
            // branch also leaves "" and gives 0.
            double.TryParse(Retorno, out Valor);
            return Valor;
        }
        /// <summary>
        /// Same flow as DevTotDouble, but the scalar is parsed as a long. A fractional result such
        /// as "12.5" fails parsing and comes back as 0 rather than rounded. A value beyond Int64
        /// range also gives 0.
        /// </summary>
        public long DevTotInt64(StringBuilder Sb)
        {
            long Valor = 0;
            string Retorno = "";
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                SqlConnection Conexion = new SqlConnection(ClassParametros.ConexionSqlServer);
                SqlCommand TempCMD = new SqlCommand(Sb.ToString(), Conexion);
                Conexion.Open();
                try
                {
                    Retorno = TempCMD.ExecuteScalar().ToString();
                }
                finally
                {
                    Conexion.Close();
                }
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                OleDbConnection Conexion = new OleDbConnection(ClassParametros.ConexionDefecto);
                OleDbCommand TempCMD1 = new OleDbCommand(Sb.ToString(), Conexion);
                Conexion.Open();
                try
                {
                    Retorno = TempCMD1.ExecuteScalar().ToString();
                }
                finally
                {
                    Conexion.Close();
                }
            }
            long.TryParse(Retorno, out Valor);
            return Valor;
        }
        /// <summary>
        /// Returns one more than the largest Campo value in Tabla. Tabla and Campo go straight into
        /// the SQL text, so they must be plain identifiers. Example: MAX 41 gives 42. On an empty
        /// table MAX returns NULL, whose text "" does not parse, so the result is 1. A maximum that
        /// is fractional or outside Int32 range also fails int.TryParse and gives 1, as does a
        /// BaseDatosDefecto naming neither engine.
        /// </summary>
        public int DevMax(string Tabla, string Campo)
        {
            int Valor = 0;
            string Retorno = "";
            StringBuilder Sb = new StringBuilder("Select MAX(" + Campo + ")");
            Sb.Append(" from " + Tabla);
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                SqlConnection Conexion = new SqlConnection(ClassParametros.ConexionSqlServer);
                SqlCommand TempCMD = new SqlCommand(Sb.ToString(), Conexion);
                Conexion.Open();
                Retorno = TempCMD.ExecuteScalar().ToString();
                int.TryParse(Retorno, out Valor);
                Conexion.Close();
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                OleDbConnection Conexion = new OleDbConnection(ClassParametros.ConexionDefecto);
                OleDbCommand TempCMD1 = new OleDbCommand(Sb.ToString(), Conexion);
                Conexion.Open();
                Retorno = TempCMD1.ExecuteScalar().ToString();
                int.TryParse(Retorno, out Valor);
                Conexion.Close();
            }
            return Valor + 1;
        }
        /// <summary>
        /// Loads a delimited text file into a DataTable whose columns are all strings. The first
        /// line fixes the column count; when Emp equals the OrigXml.Paperless string, the first
        /// line is skipped and the second is used. With ConEncab, the trimmed fields of that line
        /// become column names; otherwise the columns are named C0, C1 and so on. Example:
        /// "Rut;Nombre" then "7;Uno", split on ';' with ConEncab, gives columns Rut and Nombre and
        /// one row.
        /// </summary>
        public DataTable Leertxt(string archivo, char Separador, bool ConEncab, string Emp)
        {

            var dt = new DataTable();
            StreamReader Lector =new StreamReader(archivo);
            // The file must contain this line. At end of file ReadLine returns null and the Split
            // below throws. Duplicate header names make Columns.Add throw DuplicateNameException.
            string cad = Lector.ReadLine();
            if(Emp ==OrigXml.Paperless.ToString())
            {
                cad = Lector.ReadLine();
            }
          
            int spliter = cad.Split(Separador).Length;           
            string[] Word = new string[] { "" };
            for (int i = 0; i < spliter; i++)
            {
                // Word is split again on each pass but always holds the same fields of cad; only
                // the index i changes.
                Word = cad.Split(Separador);
                if (ConEncab)
                {
                    dt.Columns.Add(Word[i].Trim(), typeof(string));
                }
                else
                {
                    dt.Columns.Add("C" + i.ToString(), typeof(string));
                }

            }
             // The file is reopened so the data pass starts again at the line the names came from
             // (the second for Paperless). In header mode that line is consumed as the column names
             // (NombCol) and is not added as a row.
             Lector.Close();
             Lector = new StreamReader(archivo);
            if (Emp == OrigXml.Paperless.ToString())
            {
                Lector.ReadLine();
            }
            int dtr=0;
            string[] NombCol = new string[] { };

            while (!Lector.EndOfStream)
            {
                cad = Lector.ReadLine();
                if (dtr > 0 || !ConEncab)
                {
                    Word = cad.Split(Separador);
                       var dr = dt.NewRow();
                       
                        for (int i = 0; i < Word.Length; i++)
                        {
                            if(ConEncab)
                            {
                                // In header mode, fields beyond the header count are dropped. A
                                // line with fewer fields leaves the remaining columns DBNull.
                                if(i<NombCol.Length)
                                {
                                    // NombCol comes from the same line and the same split as the
                                    // column names made in the first pass, so the trimmed names
                                    // always match.
                                    dr[NombCol[i].Trim()] = Word[i];
                                }
                            }
                            else
                            {
                                // Without headers there is no count check. Every line must have no
                                // more fields than the first line, or the indexer is given a C
                                // column that does not exist and throws ArgumentException.
                                dr["C" + i.ToString()] = Word[i];
                            }
                        }

                        dt.Rows.Add(dr);
                }
                else
                {
                    NombCol = cad.Split(Separador);
                }
                dtr++;
            }
          
            Lector.Close();
            return dt;
        }
        /// <summary>
        /// Removes dots, dashes, spaces and commas from RutC, then drops its final character.
        /// Example: "12.345.678-5" becomes "123456785" and then "12345678". The cleaned text must
        /// keep at least one character, because an empty result makes Substring(0, -1) throw
        /// ArgumentOutOfRangeException. A null RutC throws at the first Replace.
        /// </summary>
        public string RutCondig(string RutC)
        {
            RutC = RutC.Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "");
            return RutC.Substring(0, RutC.Length - 1);
        }
        /// <summary>
        /// Appends Nvo to a running list, adding ", " only when Txt holds something other than
        /// whitespace. Examples: ("", "A") gives "A" and ("A", "B") gives "A, B". ("  ", "B") gives
        /// "  B", because the blank text is kept but gets no separator.
        /// </summary>
        public string Msj(string Txt, string Nvo)
        {
            StringBuilder Sb = new StringBuilder(Txt);
            if (Sb.ToString().Trim().Length > 0)
            {
                Sb.Append(", ");
            }
            Sb.Append(Nvo);
            return Sb.ToString();
        }
        /// <summary>
        /// For each row of Dt, writes into CampoNombre the name of the matching account or cost
        /// center. Accounts come from PLCUENT (PCTCODI to PCTNOMB), and cost centers from
        /// CentroCosto (CcCodigo to CcNombre). The whole source table is read once and searched in
        /// memory per row. Rows with no match keep their current name, and the first match wins if
        /// codes repeat.
        /// </summary>
        public void LlenaCtaCc(ref DataTable Dt, string CampoCtaCc, string CampoNombre, bool Cta)
        {
            string Tabla = "";
            if (Cta)
            {
                Tabla = Tablas.PLCUENT.ToString();
            }
            else
            {
                Tabla = Tablas.CentroCosto.ToString();
            }
            DataTable DtR = TablaConFiltro(new StringBuilder("Select * from " + Tabla), "");
            DataRow[] Result;
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                if (Cta)
                {
                    // The code is placed unquoted in the filter, so it is compared as a number
                    // literal: "PCTCODI=1101" works. An empty cell leaves the incomplete
                    // expression "PCTCODI=", and Select throws.
                    Result = DtR.Select("PCTCODI=" + Dt.Rows[i][CampoCtaCc].ToString());
                }
                else
                {
                    Result = DtR.Select("CcCodigo=" + Dt.Rows[i][CampoCtaCc].ToString());
                }
                if (Result.Length > 0)
                {
                    if (Cta)
                    {
                        // Names are trimmed before being written.
                        Dt.Rows[i][CampoNombre] = Result[0]["PCTNOMB"].ToString().Trim();
                    }
                    else
                    {
                        Dt.Rows[i][CampoNombre] = Result[0]["CcNombre"].ToString().Trim();
                    }

                }
            }
        }
        /// <summary>
        /// With Dbf the names come from the legacy files of the dBase folder (PLCUENT, or CECOSTO
        /// with COSCODI and COSNOMB); otherwise as the four-argument form.
        /// </summary>
        public void LlenaCtaCc(ref DataTable Dt, string CampoCtaCc, string CampoNombre, bool Cta, bool Dbf)
        {
            DataTable DtR = new DataTable();
            if (!Dbf)
            {
                LlenaCtaCc(ref Dt, CampoCtaCc, CampoNombre, Cta);
                return;
            }
            Subruti Sub = new Subruti();
            // Codigo and Nombre name the legacy columns to match and copy. The same unquoted-code
            // rule as in the four-argument form applies to the Select filter below.
            DtR = Sub.Tabla(Cta ? "PLCUENT" : "CECOSTO", "");
            string Codigo = Cta ? "PCTCODI" : "COSCODI";
            string Nombre = Cta ? "PCTNOMB" : "COSNOMB";
            DataRow[] Result;
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                Result = DtR.Select(Codigo + "=" + Dt.Rows[i][CampoCtaCc].ToString());
                if (Result.Length > 0)
                {
                    Dt.Rows[i][CampoNombre] = Result[0][Nombre].ToString().Trim();
                }
            }
        }
        /// <summary>
        /// Fills CampoRs in each Dt row with the composed name of the client whose RUT equals the
        /// row's CampoRut value. With Dbf, clients come from TempClie.DtDbf_ after RecuperaDbf("")
        /// and use the MAEPRUT, MAEPRAS, MAEPAPE and MAEPAPM columns. Otherwise they come from
        /// RecuperaDatos(false, "") and use CRut, CNombreRs, CApPaterno and CApMaterno. Rows
        /// without a match are left unchanged.
        /// </summary>
        public void LlenaRs(ref DataTable Dt, string CampoRut, string CampoRs, bool Dbf)
        {
            ClassClientes TempClie = new ClassClientes();
            DataTable DtR = new DataTable();
            DataRow[] Result;
            StringBuilder Sb = new StringBuilder();
            if (Dbf)
            {
                TempClie.RecuperaDbf("");
                DtR = TempClie.DtDbf_;
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    Result = DtR.Select("MAEPRUT=" + Dt.Rows[i][CampoRut].ToString());
                    if (Result.Length > 0)
                    {
                        // The name is the first field followed by the two other fields, each
                        // trimmed and added with one space only when not blank. So "A", "", "C"
                        // becomes "A C", with no double or trailing spaces.
                        Sb = new StringBuilder(Result[0]["MAEPRAS"].ToString().Trim());
                        if (Result[0]["MAEPAPE"].ToString().Trim().Length > 0)
                        {
                            Sb.Append(" " + Result[0]["MAEPAPE"].ToString().Trim());
                        }
                        if (Result[0]["MAEPAPM"].ToString().Trim().Length > 0)
                        {
                            Sb.Append(" " + Result[0]["MAEPAPM"].ToString().Trim());
                        }
                        Dt.Rows[i][CampoRs] = Sb.ToString();
                    }
                }
            }
            else
            {
                DtR = TempClie.RecuperaDatos(false, "");
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    // As in the Dbf branch, the RUT is placed unquoted in the filter, so it must
                    // be numeric text; an empty cell makes Select throw.
                    Result = DtR.Select("CRut=" + Dt.Rows[i][CampoRut].ToString());
                    if (Result.Length > 0)
                    {
                        Sb = new StringBuilder(Result[0]["CNombreRs"].ToString().Trim());
                        if (Result[0]["CApPaterno"].ToString().Trim().Length > 0)
                        {
                            Sb.Append(" " + Result[0]["CApPaterno"].ToString().Trim());
                        }
                        if (Result[0]["CApMaterno"].ToString().Trim().Length > 0)
                        {
                            Sb.Append(" " + Result[0]["CApMaterno"].ToString().Trim());
                        }
                        Dt.Rows[i][CampoRs] = Sb.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same matching and name composition as the non-Dbf branch of the four-argument
        /// form. Here the clients are read with a fixed five-column query on Clientes through
        /// TablaConFiltro.
        /// </summary>
        public void LlenaRs(ref DataTable Dt, string CampoRut, string CampoRs)
        {
            DataTable DtR = TablaConFiltro(new StringBuilder("Select CRut,CDv,CNombreRs,CApMaterno,CApPaterno from Clientes"), "");
            DataRow[] Result;
            StringBuilder Sb = new StringBuilder();
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                Result = DtR.Select("CRut=" + Dt.Rows[i][CampoRut].ToString());
                if (Result.Length > 0)
                {
                    Sb = new StringBuilder(Result[0]["CNombreRs"].ToString().Trim());
                    if (Result[0]["CApPaterno"].ToString().Trim().Length > 0)
                    {
                        Sb.Append(" " + Result[0]["CApPaterno"].ToString().Trim());
                    }
                    if (Result[0]["CApMaterno"].ToString().Trim().Length > 0)
                    {
                        Sb.Append(" " + Result[0]["CApMaterno"].ToString().Trim());
                    }
                    Dt.Rows[i][CampoRs] = Sb.ToString();

                }

            }
        }
        /// <summary>
        /// Looks Rut up in Dt itself and returns the composed name without changing Dt. Dt must
        /// already hold CRut, CNombreRs, CApPaterno and CApMaterno. When no row matches, the text
        /// "No existe" is returned. Rut is placed unquoted in the filter, so it must be numeric
        /// text.
        /// </summary>
        public string LlenaRs(ref DataTable Dt, string Rut)
        {
            StringBuilder Sb = new StringBuilder();

            {
                DataRow[] Result = Dt.Select("CRut=" + Rut);
                if (Result.Length > 0)
                {
                    Sb.Append(Result[0]["CNombreRs"].ToString().Trim());
                    if (Result[0]["CApPaterno"].ToString().Trim().Length > 0)
                    {
                        Sb.Append(" " + Result[0]["CApPaterno"].ToString().Trim());
                    }
                    if (Result[0]["CApMaterno"].ToString().Trim().Length > 0)
                    {
                        Sb.Append(" " + Result[0]["CApMaterno"].ToString().Trim());
                    }
                }
                else
                {
                    Sb.Append("No existe");
                }
            }
            return Sb.ToString();
        }
        /// <summary>
        /// Returns the balance of account Cuenta over months Desde to Hasta inclusive. For each
        /// month it adds the PCTDE column and subtracts the PCTHA column, whose suffix comes from
        /// Subru.mesp(i). Example: debits 100 and 50 with credits 30 and 0 over two months give
        /// 120. A missing account, or Desde greater than Hasta, returns 0.
        /// </summary>
        public long TotCuenta(ref DataTable Dt, int Cuenta, int Desde, int Hasta)
        {
            Subruti Subru = new Subruti();
            long Valor = 0;
            DataRow[] ResFilCc = Dt.Select("PCTCODI=" + Cuenta);
            if (ResFilCc.Length > 0)
            {
                for (int i = Desde; i <= Hasta; i++)
                {
                    string NMes = Subru.mesp(i);

                    // DBNull cells are overwritten with 0 in the caller's row, so Dt changes as a
                    // side effect: an Unchanged row becomes Modified. Convert.ToInt64 on the cell
                    // text then needs whole-number text, or it throws FormatException.
                    if (ResFilCc[0]["PCTDE" + NMes] == System.DBNull.Value)
                    {
                        ResFilCc[0]["PCTDE" + NMes] = 0;
                    }
                    if (ResFilCc[0]["PCTHA" + NMes] == System.DBNull.Value)
                    {
                        ResFilCc[0]["PCTHA" + NMes] = 0;
                    }
                    Valor = Valor + Convert.ToInt64(ResFilCc[0]["PCTDE" + NMes].ToString()) - Convert.ToInt64(ResFilCc[0]["PCTHA" + NMes].ToString());
                }
            }
            return Valor;

        }
        public string DevRandom()
        {
            Random random = new Random();
            // Random.Next excludes its upper bound, so the text holds a value from 0 to 999999998.
            // A new Random is created on each call.
            return random.Next(0, 999999999).ToString();
        }
        /// <summary>
        /// Ano is taken from Fecha, so the loop covers Fecha's year alone. Capital is multiplied by
        /// the COMES column for Fecha's month (COMES1 to COMES12) of the CORMONET row with that
        /// CORANO and CORMES 12, read through ConexionDbf. Example: Capital 1000 with factor 1.025
        /// gives 1025. If that row is missing, Capital comes back unchanged.
        /// </summary>
        public long Reajuste(long Capital, DateTime Fecha)
        {
            Subruti Subru = new Subruti();
            int Ano = Fecha.Year;
            DataTable DtIndex = Subru.Tabla("CORMONET", " WHERE CORANO<=" + Ano.ToString(), ClassParametros.ConexionDbf);
            double[] Temp = { 0, 0, 0 };
            DataRow[] ResIndex;
            for (int i = Fecha.Year; i <= Ano; i++)
            {
                ResIndex = DtIndex.Select("CORANO=" + i.ToString() + " AND CORMES=12");

                if (ResIndex.Length > 0)
                {
                    if (Fecha.Year == i)
                    {
                        Temp[0] = Convert.ToDouble(Capital);
                        Temp[1] = Convert.ToDouble(ResIndex[0]["COMES" + Fecha.Month.ToString()].ToString());
                        Temp[2] = Temp[0] * Temp[1];
                        // Convert.ToInt64 rounds the product to the nearest integer, with halves
                        // going to the even neighbour: 1002.5 becomes 1002 and 1003.5 becomes
                        // 1004.
                        Capital = Convert.ToInt64(Temp[2]);

                    }
                    else
                    {
                        Temp[0] = Convert.ToDouble(Capital);
                        Temp[1] = Convert.ToDouble(ResIndex[0]["COMES13"].ToString());
                        Temp[2] = Temp[0] * Temp[1];
                        Capital = Convert.ToInt64(Temp[2]);
                    }
                }
            }
            return Capital;
        }
        /// <summary>
        /// Reads Campo as text and returns true only for "True" or text that parses as exactly 1.
        /// "False", "0", "2", "-1", unparsable text and "" (which includes DBNull) give false. This
        /// lets boolean columns and numeric flag columns be read the same way.
        /// </summary>
        public bool DevBooleano(DataRow Dr, string Campo)
        {
            int Bol = 0;
            string CargaTemp = Dr[Campo].ToString();
            if (CargaTemp == "True" || CargaTemp == "False")
            {
                if (CargaTemp == "True")
                {
                    Bol = 1;
                }
            }
            else
            {
                int.TryParse(Dr[Campo].ToString(), out Bol);
            }
            bool Retorno = false;
            if (Bol == 1)
            {
                Retorno = true;
            }

            return Retorno;
        }
        /// <summary>
        /// Uses the same reading as DevBooleano and returns 1 or 0 where an int is wanted.
        /// </summary>
        public int DevBoolToint(DataRow Dr, string Campo)
        {
            int Bol = 0;
            if (DevBooleano(Dr, Campo))
            {
                Bol = 1;
            }
            return Bol;
        }
        /// <summary>
        /// Reads row regis of Dr the same way, but Convert.ToBoolean(int) treats any nonzero value
        /// as true. So "2" or "-1" give true here, while the single-row form gives false. When
        /// BaseDatosDefecto names neither engine, the result stays false. regis must be a valid
        /// index into Dr.
        /// </summary>
        public bool DevBooleano(DataRow[] Dr, int regis, string Campo)
        {
            int Bol = 0;
            string CargaTemp = Dr[regis][Campo].ToString();
            if (CargaTemp == "True" || CargaTemp == "False")
            {
                if (CargaTemp == "True")
                {
                    Bol = 1;
                }
            }
            else
            {
                int.TryParse(Dr[regis][Campo].ToString(), out Bol);
            }
            bool Retorno = false;
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                Retorno = Convert.ToBoolean(Bol);
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                Retorno = Convert.ToBoolean(Bol);
            }

            return Retorno;
        }
        /// <summary>
        /// Returns 0 when the cell is DBNull, blank, fractional or outside Int64 range, because
        /// TryParse then fails.
        /// </summary>
        public Int64 DevInt64(DataRow Dr, string Campo)
        {
            Int64 Retorno = 0;
            Int64.TryParse(Dr[Campo].ToString(), out Retorno);
            return Retorno;
        }
        /// <summary>
        /// Reads the table list from the current engine. When Tabla is absent, the text from
        /// DevuelveStringTabla(Tabla, false, false) is passed to Graba. When Tabla exists and
        /// SiFaltanCampos(Tabla) reports true, DevuelveStringTabla(Tabla, false, true) is passed
        /// instead. Otherwise nothing is run.
        /// </summary>
        public void ValidaBd(string Tabla)
        {
            DataTable schema = new DataTable();

            bool SiBd = false;
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
            {
                SqlConnection Conexion = new SqlConnection(ClassParametros.ConexionSqlServer);
                // On SQL Server, any failure to connect or read the schema is swallowed and SiBd
                // stays false, so the method returns without running anything.
                try
                {
                    Conexion.Open();
                    schema = Conexion.GetSchema("TABLES");
                    Conexion.Close();
                    SiBd = true;
                }
                catch
                {
                }
            }
            else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
            {
                // This branch opens ConexionSisconta, not the ConexionDefecto used by the other
                // Access paths in this class, and has no catch, so its exceptions reach the
                // caller. The "TABLE" restriction leaves views and system tables out of the list.
                OleDbConnection Conexion = new OleDbConnection(ClassParametros.ConexionSisconta);
                Conexion.Open();

                schema = Conexion.GetOleDbSchemaTable(
                OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                Conexion.Close();
                SiBd = true;
            }
            bool habcamp = true;
            StringBuilder SqlNuevos = new StringBuilder();
            if (SiBd)
            {

                // The name is matched inside quotes in a DataTable filter, which compares without
                // regard to case by default, so "clientes" finds "Clientes".
                DataRow[] results = schema.Select("TABLE_NAME='" + Tabla + "'");

                SqlNuevos = new StringBuilder();
                if (results.Length == 0)
                {

                    SqlNuevos.Append(DevuelveStringTabla(Tabla, false, false));

                }
                else
                {
                    if (SiFaltanCampos(Tabla))
                    {
                        SqlNuevos.Append(DevuelveStringTabla(Tabla, false, true));
                    }
                    else
                    {
                        habcamp = false;
                    }
                }

                // habcamp stays true on both paths that fill SqlNuevos, so Graba runs only for an
                // absent table or one that SiFaltanCampos flags.
                if (habcamp)
                {
                    Graba(SqlNuevos.ToString());
                }
            }
        }
    }
}
