/*
 * Tests ClassBaseDatos, its helpers and the main window against a database prepared by Entorno.
 * Each test begins with Entorno.Nuevo, seeds rows through Entorno.Sql (Datos adds the shared
 * clients, company, accounts and cost centres) and reads results back through Lee, which runs a
 * whole statement through TablaConFiltro. The tests cover schema upkeep with ValidaBd, combo data,
 * LIKE searches built by DevSqlLike, text import with Leertxt, name lookups from the database and
 * from dBase files written by Dbf.Escribe, totals and counters, and finally the menu commands of
 * FormPrincipal. The static ClassBaseDatos.CamposTablas is shared by all tests, so the schema test
 * removes its entry in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class BaseDatosTests
    {
        /// <summary>
        /// Each call uses a new ClassBaseDatos and passes an empty first argument, with the
        /// statement as the second.
        /// </summary>
        static DataTable Lee(string Orden) => new ClassBaseDatos().TablaConFiltro("", Orden);

        /// <summary>
        /// Later assertions rely on these rows: Ana has no CApPaterno, 1010000 ends in 000, 1010002
        /// has only code and name, and cost centre 1 is stored with trailing spaces.
        /// </summary>
        static void Datos()
        {
            Entorno.Sql("INSERT INTO Clientes (CRut,CDv,CNombreRs,CApPaterno,CApMaterno) VALUES (12345678,'5','Juan','Perez','Soto')",
                "INSERT INTO Clientes (CRut,CDv,CNombreRs,CApMaterno) VALUES (7654321,'6','Ana','Rojas')",
                "INSERT INTO Empresas (EmRut,EmDv,EmNombreRs,EmApPaterno,EmpMaterno) VALUES (76543210,'3','Comercial Sur','','')",
                "INSERT INTO PLCUENT (PCTCODI,PCTNOMB,PCTDE01,PCTHA01,PCTDE02,PCTHA02,PCTDE03,PCTHA03) VALUES (1010000,'ACTIVO CIRCULANTE',0,0,0,0,0,0)",
                "INSERT INTO PLCUENT (PCTCODI,PCTNOMB,PCTDE01,PCTHA01,PCTDE02,PCTHA02,PCTDE03,PCTHA03) VALUES (1010001,'CAJA',100,30,50,0,0,20)",
                "INSERT INTO PLCUENT (PCTCODI,PCTNOMB) VALUES (1010002,'BANCO')",
                "INSERT INTO CentroCosto (CcCodigo,CcNombre) VALUES (1,'Ventas   ')",
                "INSERT INTO CentroCosto (CcCodigo,CcNombre) VALUES (2,'Administracion')");
        }

        [Fact]
        public void ValidaBdCreaLaTablaYDespuesAgregaLosCamposQueFaltan()
        {
            Entorno.Nuevo();
            var Ba = new ClassBaseDatos();
            try
            {
                // Each definition row gives a field name, a type word such as ENTERO or CARACTER,
                // a length and two further settings; ValidaBd then has to create PruebaBd from it.
                ClassBaseDatos.CamposTablas["PruebaBd"] = new string[,] { { "PbCodigo", "ENTERO", "", "NO", "" }, { "PbNombre", "CARACTER", "20", "", "" } };
                Ba.ValidaBd("PruebaBd");
                Entorno.Sql("INSERT INTO PruebaBd (PbCodigo,PbNombre) VALUES (1,'Uno')");
                // Two fields are added to the definition after a row exists, so SiFaltanCampos
                // must report them and ValidaBd must add them to the table without losing that
                // row.
                ClassBaseDatos.CamposTablas["PruebaBd"] = new string[,] { { "PbCodigo", "ENTERO", "", "NO", "" }, { "PbNombre", "CARACTER", "20", "", "" },
                    { "PbFecha", "FECHA", "", "", "" }, { "PbMonto", "DECIMAL", "", "", "" } };
                Assert.True(Ba.SiFaltanCampos("PruebaBd"));
                Ba.ValidaBd("PruebaBd");
                Assert.False(Ba.SiFaltanCampos("PruebaBd"));
                DataTable Dt = Lee("SELECT * FROM PruebaBd");
                Assert.Equal(4, Dt.Columns.Count);
                Assert.Equal(0.0, Convert.ToDouble(Dt.Rows[0]["PbMonto"]));
            }
            finally
            {
                // CamposTablas is static, so the entry is removed even when an assertion fails.
                ClassBaseDatos.CamposTablas.Remove("PruebaBd");
            }
        }

        [Fact]
        public void LosCombosTraenCodigosYNombres()
        {
            Entorno.Nuevo();
            Datos();
            Entorno.Sql("INSERT INTO Afp (AfMes,AfAño,AfCodigo,AfNombre) VALUES (3,2024,5,'Modelo')",
                "INSERT INTO Afp (AfMes,AfAño,AfCodigo,AfNombre) VALUES (4,2024,6,'Otra')");
            var Ba = new ClassBaseDatos();
            // No EstCivil rows are seeded: RegCombo gives its fixed list, and TablaCombo numbers
            // the entries from 1 as strings, so the second row is "2", "Casado".
            Assert.Equal(new[] { "Soltero", "Casado" }, Ba.RegCombo("EstCivil"));
            DataTable Virtual = Ba.TablaCombo("EstCivil", "");
            Assert.Equal("2", Virtual.Rows[1]["COD"]);
            Assert.Equal("Casado", Virtual.Rows[1]["DES"]);
            DataTable Cc = Ba.TablaCombo("CentroCosto", "");
            // The expected order follows the names, Administracion before Ventas, not the codes,
            // and the stored 'Ventas   ' comes back without its trailing spaces.
            Assert.Equal(new[] { "2|Administracion", "1|Ventas" }, Cc.Rows.Cast<DataRow>().Select(r => r["COD"] + "|" + r["DES"]).ToArray());
            Assert.Equal("Ventas", Ba.NombresCbo("CentroCosto", "1"));
            var Cbo = new ComboBox();
            // Month 3 and year 2024 select only the 'Modelo' row of the two Afp rows; a month that
            // is not a number throws FormatException.
            Ba.LlenaCombo(ref Cbo, "Afp", "3", "2024");
            DataTable Afp = (DataTable)Cbo.DataSource;
            Assert.Single(Afp.Rows);
            Assert.Equal("Modelo", Afp.Rows[0]["DES"]);
            Assert.Throws<FormatException>(() => Ba.LlenaCombo(ref Cbo, "Afp", "x", "2024"));
            // a code column of a decimal type
            Entorno.Sql("DROP TABLE CentroCosto", "CREATE TABLE CentroCosto (CcCodigo DECIMAL(5,0), CcNombre CHAR(40))", "INSERT INTO CentroCosto VALUES (1,'Ventas')");
            Assert.Equal("Ventas", Ba.NombresCbo("CentroCosto", "1"));
        }

        [Fact]
        public void DevSqlLikeBuscaPorCodigoYPorNombre()
        {
            Entorno.Nuevo();
            Datos();
            var Ba = new ClassBaseDatos();
            // Busca runs the statement DevSqlLike builds and returns the first column of each row
            // as text; the bool switches between a search on the code and one on the name.
            Func<string, bool, string, string[]> Busca = (Tabla, Codigo, Filtro) =>
                Lee(Ba.DevSqlLike(Tabla, Codigo, Filtro)).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            // "JUAN PEREZ" in capitals has to match the stored 'Juan' and 'Perez', so the search
            // spans name and paternal surname together, regardless of case.
            Assert.Equal(new[] { "12345678" }, Busca("Clientes", false, "JUAN PEREZ"));
            Assert.Equal(new[] { "7654321" }, Busca("Clientes", false, "ROJAS")); // no paternal surname: IIF keeps the row
            // Among the clients only 7654321 contains 7654.
            Assert.Equal(new[] { "7654321" }, Busca("Clientes", true, "7654"));
            Assert.Equal(new[] { "76543210" }, Busca("Empresas", false, "SUR"));
            // Account code search: group accounts (xxxx000) are left out.
            Assert.Equal(new[] { "1010001", "1010002" }, Busca("PLCUENT", true, "101"));
            Assert.Equal(new[] { "1010001" }, Busca("PLCUENT", false, "CAJA"));
            // ADMIN matches Administracion, whose code 2 is the first column.
            Assert.Equal(new[] { "2" }, Busca("CentroCosto", false, "ADMIN"));
        }

        [Fact]
        public void LeertxtConYSinEncabezadoYPaperless()
        {
            Entorno.Nuevo();
            var Ba = new ClassBaseDatos();
            string Archivo = Path.Combine(Entorno.Carpeta, "datos.txt");
            File.WriteAllText(Archivo, "Rut;Folio;Monto\n111;22;1000\n333;44;2000\n");
            // With the header flag the first line names the columns, and values stay strings:
            // "2000", not a number.
            DataTable Con = Ba.Leertxt(Archivo, ';', true, "");
            Assert.Equal(new[] { "Rut", "Folio", "Monto" }, Con.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Equal(2, Con.Rows.Count);
            Assert.Equal("2000", Con.Rows[1]["Monto"]);
            File.WriteAllText(Archivo, File.ReadAllText(Archivo)); // the file is not left open
            // Without a header every line is data (three rows), and columns are named by position
            // with C and an index, so Folio, the second field of the first line, lands in C1.
            DataTable Sin = Ba.Leertxt(Archivo, ';', false, "");
            Assert.Equal(3, Sin.Rows.Count);
            Assert.Equal("Folio", Sin.Rows[0]["C1"]);
            // Paperless: a title line first, the names on line 2.
            Archivo = Path.Combine(Entorno.Carpeta, "paperless.txt");
            File.WriteAllText(Archivo, "Informe Paperless\nRut;Folio\n111;22\n333;44\n");
            DataTable Pap = Ba.Leertxt(Archivo, ';', true, OrigXml.Paperless.ToString());
            Assert.Equal(new[] { "Rut", "Folio" }, Pap.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Equal(new[] { "111", "333" }, Pap.Rows.Cast<DataRow>().Select(r => r["Rut"].ToString()).ToArray());
        }

        [Fact]
        public void LlenaRsYLlenaCtaCcDeLaBaseYDeLosArchivosAntiguos()
        {
            Entorno.Nuevo();
            Datos();
            // Each call writes one record whose field specs give name, type and length (N numeric,
            // C text); the names differ from the database ones so the results show which source
            // was read.
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "PROVEED.DBF"), new[] { "MAEPRUT,N,9", "MAEPRAS,C,30", "MAEPAPE,C,20", "MAEPAPM,C,20" },
                new object[] { 12345678, "Juan Antiguo", "", "Soto" });
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "PLCUENT.DBF"), new[] { "PCTCODI,N,9", "PCTNOMB,C,30" }, new object[] { 1010001, "CAJA ANTIGUA" });
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "CECOSTO.DBF"), new[] { "COSCODI,N,4", "COSNOMB,C,30" }, new object[] { 2, "Adm. antigua" });
            var Ba = new ClassBaseDatos();
            var Dt = new DataTable();
            Dt.Columns.Add("COD", typeof(int));
            Dt.Columns.Add("NOMBRE", typeof(string));
            Dt.Rows.Add(12345678, null);
            Dt.Rows.Add(7654321, null);
            Func<object[]> Nombres = () => Dt.Rows.Cast<DataRow>().Select(r => r["NOMBRE"]).ToArray();
            Ba.LlenaRs(ref Dt, "COD", "NOMBRE");
            // The database lookup joins name and both surnames with single spaces; Ana, who has no
            // paternal surname, gets no double space.
            Assert.Equal(new object[] { "Juan Perez Soto", "Ana Rojas" }, Nombres());
            Ba.LlenaRs(ref Dt, "COD", "NOMBRE", true);
            // With true the names come from PROVEED.DBF: the blank MAEPAPE leaves no gap, and
            // 7654321, absent from that file, still reads Ana Rojas.
            Assert.Equal(new object[] { "Juan Antiguo Soto", "Ana Rojas" }, Nombres());
            Ba.LlenaRs(ref Dt, "COD", "NOMBRE", false);
            Assert.Equal(new object[] { "Juan Perez Soto", "Ana Rojas" }, Nombres());
            DataTable Cli = new ClassClientes().RecuperaDatos(false, "");
            // This overload returns "No existe" for code 1, which no client has.
            Assert.Equal("No existe", Ba.LlenaRs(ref Cli, "1"));
            Assert.Equal("Juan Perez Soto", Ba.Nombres("Clientes", "12345678"));

            // Row 0 now holds an account code and row 1 a cost-centre code; by the results, the
            // true call fills CAJA and the false call fills Administracion, and the second call
            // leaves row 0 as the first one set it.
            Dt.Rows[0]["COD"] = 1010001;
            Dt.Rows[1]["COD"] = 2;
            Ba.LlenaCtaCc(ref Dt, "COD", "NOMBRE", true);
            Ba.LlenaCtaCc(ref Dt, "COD", "NOMBRE", false, false);
            Assert.Equal(new object[] { "CAJA", "Administracion" }, Nombres());
            // With the last argument true both lookups read PLCUENT.DBF and CECOSTO.DBF, giving
            // the old names.
            Ba.LlenaCtaCc(ref Dt, "COD", "NOMBRE", true, true);
            Ba.LlenaCtaCc(ref Dt, "COD", "NOMBRE", false, true);
            Assert.Equal(new object[] { "CAJA ANTIGUA", "Adm. antigua" }, Nombres());
        }

        [Fact]
        public void TotCuentaDevMaxFolioYRutCondig()
        {
            Entorno.Nuevo();
            Datos();
            var Ba = new ClassBaseDatos();
            DataTable Plan = Lee("SELECT * FROM PLCUENT");
            Assert.Equal(100, Ba.TotCuenta(ref Plan, 1010001, 1, 3));          // 100-30 + 50 + -20
            // A code missing from the plan totals 0 rather than throwing.
            Assert.Equal(0, Ba.TotCuenta(ref Plan, 9999999, 1, 12));

            // DevMax is one more than the highest code: 3 after codes 1 and 2, and 1 for Cargos,
            // where no rows were added.
            Assert.Equal(3, Ba.DevMax("CentroCosto", "CcCodigo"));
            Assert.Equal(1, Ba.DevMax("Cargos", "CarCodigo"));
            Entorno.Sql("INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio) VALUES (2024,1,12345678,15)",
                "INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio) VALUES (2023,1,12345678,40)");
            // The WHERE clause passed in leaves out the 2023 row, whose folio 40 is higher, so
            // only 15 counts.
            Assert.Equal(15, Ba.Folio("LibroHonorarios", " WHERE REANO=2024"));

            // The dots and the check digit after the dash are dropped: 12.345.678-5 gives
            // 12345678.
            Assert.Equal("12345678", Ba.RutCondig("12.345.678-5"));
        }

        [Fact]
        public void ImportarTextoYBuscarDesdeLaVentana()
        {
            Entorno.Nuevo();
            Datos();
            string Archivo = Path.Combine(Entorno.Carpeta, "datos.txt");
            File.WriteAllText(Archivo, "Rut;Folio\n111;22\n");
            using (var Ventana = new FormPrincipal())
            {
                // Clic clicks the drop-down item with the given text under the top menu item
                // &Herramientas, as a user would; & marks the access key in Windows Forms menu
                // text.
                Action<string> Clic = Texto => Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Herramientas")
                    .DropDownItems.OfType<ToolStripItem>().First(i => i.Text == Texto).PerformClick();
                // Pregunta answers the prompt titled Archivo de texto with the file path and
                // returns the offered value for any other prompt.
                Ventana.Pregunta = (Titulo, Valor) => Titulo == "Archivo de texto" ? Archivo : Valor;
                Clic("&Importar texto");
                Assert.Equal("", Ventana.Estado.Text);
                // The imported file is shown in the grid with its values as strings, so Folio
                // reads "22".
                Assert.Equal("22", ((DataTable)Ventana.Grilla.DataSource).Rows[0]["Folio"]);
                Ventana.Pregunta = (Titulo, Valor) => Titulo == "Texto a buscar" ? "perez" : Valor;
                // "perez" in lower case must find only Juan Perez among the seeded clients, and
                // the grid then shows that single row.
                Clic("&Buscar");
                Assert.Equal("", Ventana.Estado.Text);
                DataTable Dt = (DataTable)Ventana.Grilla.DataSource;
                Assert.Single(Dt.Rows);
                Assert.Equal("Juan", Dt.Rows[0]["CNombreRs"]);
            }
        }
    }
}
