/*
 * Tests for the monthly variable payroll data kept by ClassPersDatosVariables. Each test starts
 * with Marzo, which sets up the dBase templates, two cost centres and three workers for March
 * 2024. Tests then add PerVariable rows through Liquido, or the client's legacy DBF files through
 * Antiguos. They check saving, reading and deleting; the payroll book and its cost-centre filter;
 * the payment summary and bank file; three-month totals; and reading, converting, comparing and
 * transferring the legacy files.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class RemuneracionesTests
    {
        /// <summary>
        /// Ruts of the three workers, shared by the Personal rows, the legacy files and the
        /// PerVariable rows.
        /// </summary>
        const int A = 11111111, B = 22222222, C = 33333333;

        /// <summary>
        /// A legacy field list from CamposEquiv's keys: names and accounts as text, dates as dates,
        /// days and hours with decimals, the rest whole numbers; plus the extra fields given.
        /// </summary>
        static string[] Campos(string Tabla, params string[] Mas)
        {
            // Because && binds tighter than ||, the MFPAGO exception applies only to the MF
            // prefix. For example, MNOMBR gives "MNOMBR,C,30", an MF date gives "name,D", MFPAGO
            // falls through to "MFPAGO,N,12,0", and DADSTRAT gives "DADSTRAT,N,6,2". The extra
            // fields are appended last, so Fila can find them too.
            return new ClassBaseDatos().CamposEquiv(false, Tabla).Keys.Select(k =>
                new[] { "MDIG", "MAPPAT", "MAPMAT", "MNOMBR", "MDIREC", "MFONO", "MNUMCT" }.Contains(k) ? k + ",C,30"
                : k.StartsWith("MF") && k != "MFPAGO" || k.StartsWith("MOVDES") || k.StartsWith("MOVHAS") ? k + ",D"
                : k.StartsWith("DADSTRA") || k.StartsWith("DAHRSEX") ? k + ",N,6,2" : k + ",N,12,0").Concat(Mas).ToArray();
        }

        /// <summary>A DBF row: the named values, the other fields blank.</summary>
        static object[] Fila(string[] Cmp, params object[] NombreValor)
        {
            // Fields not named stay null, which gives the blank values.
            var F = new object[Cmp.Length];
            // Arguments come as name and value pairs. The name is matched with its comma, so DARUT
            // cannot match a longer name that starts the same way. An unknown name gives index -1
            // and the assignment throws.
            for (int i = 0; i < NombreValor.Length; i += 2)
                F[Array.FindIndex(Cmp, c => c.StartsWith(NombreValor[i] + ","))] = NombreValor[i + 1];
            return F;
        }

        /// <summary>
        /// March 2024: cost centres 1 Ventas and 2 Bodega; Alvarez (cc 2, deposit in bank 16),
        /// Bravo (cc 2, deposit in another bank), Castro (cc 1, cash, no bank); the dBase folder's
        /// empty templates. Returns the object as the main window makes it.
        /// </summary>
        static ClassPersDatosVariables Marzo()
        {
            // Runs before any template or row is written.
            Entorno.Nuevo();
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "DCODMMAA.DBF"), Campos("PerVariable"));
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "PCODMMAA.DBF"), Campos("Personal"));
            // HD.DBF carries an extra HDCODIG field beyond the HaberesyDescVar keys.
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "HD.DBF"), Campos("HaberesyDescVar", "HDCODIG,N,6"));
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "HDCODAA.DBF"), Campos("HaberesyDesc"));
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "MOVPERS.DBF"), Campos("MovPersonal"));
            Entorno.Inserta("CentroCosto", "CcCodigo,CcNombre", 1, "Ventas");
            Entorno.Inserta("CentroCosto", "CcCodigo,CcNombre", 2, "Bodega");
            // Column order matches the values below: FomaPago 3 with banks 16 and 1 for Alvarez
            // and Bravo, and FomaPago 1 with a NULL bank for Castro.
            string Col = "PerEmpresa,PerMes,PerAño,Rut,ApPat,ApMat,Nombres,CcCodigo,FomaPago,Banco,CtaBancaria,TipoCtaBancaria,FInicio,FNacim,FTermino";
            var F = new DateTime(2020, 1, 1);
            Entorno.Inserta("Personal", Col, 76543210, 3, 2024, A, "Alvarez", "Ñuñez", "Ana", 2, 3, 16, 123456, 1, F, F, F);
            Entorno.Inserta("Personal", Col, 76543210, 3, 2024, B, "Bravo", "Soto", "Beto", 2, 3, 1, 777, 2, F, F, F);
            Entorno.Inserta("Personal", Col, 76543210, 3, 2024, C, "Castro", "Rojas", "Carla", 1, 1, null, 0, 0, F, F, F);
            return new ClassPersDatosVariables { PerMes_ = 3, PerAño_ = 2024 };
        }

        /// <summary>
        /// The client's March 2024 legacy files: D (Alvarez 30 days, Bravo, Castro 20.5 days), P
        /// (cost centres 2, 2, 1), H (a bonus of Alvarez), M (empty), and the catalogue HABDESC.
        /// </summary>
        static void Antiguos()
        {
            // D and P get the name fields DANOMB and COSNOMB. The filtered payroll book later
            // reads names from these fields in upper case.
            string[] Cd = Campos("PerVariable", "DANOMB,C,40"), Cp = Campos("Personal", "COSNOMB,C,30"), Ch = Campos("HaberesyDescVar"), Cc = Campos("HaberesyDesc");
            Func<string, string> Cli = n => Path.Combine(Entorno.CarpetaCliente, n + ".DBF");
            // Alvarez's DOTNOIM of 480000 against an SQL liquid of 500000 later gives a Dif of
            // 20000. Castro's 300000 with no SQL liquid gives -300000.
            Dbf.Escribe(Cli("D1010324"), Cd, Fila(Cd, "DARUT", A, "DANOMB", "ALVAREZ ANA", "DADSTRAT", 30, "DABONOT", 1000, "DAOTROT", 10000, "DAPREST", 15000, "DOTNOIM", 480000),
                Fila(Cd, "DARUT", B, "DANOMB", "BRAVO BETO", "DOTNOIM", 1), Fila(Cd, "DARUT", C, "DANOMB", "CASTRO CARLA", "DADSTRAT", 20.5, "DOTNOIM", 300000));
            Dbf.Escribe(Cli("P1010324"), Cp, Fila(Cp, "MRUT", A, "MAPPAT", "ALVAREZ", "MCENCO", 2, "COSNOMB", "BODEGA"),
                Fila(Cp, "MRUT", B, "MAPPAT", "BRAVO", "MCENCO", 2, "COSNOMB", "BODEGA"), Fila(Cp, "MRUT", C, "MAPPAT", "CASTRO", "MCENCO", 1, "COSNOMB", "VENTAS"));
            // Bonus code 7 of 5000 for Alvarez, backed by catalogue code 7 in HABDESC. The
            // conversion test expects this 5000 as HdMonto.
            Dbf.Escribe(Cli("H1010324"), Ch, Fila(Ch, "HARUT", A, "HDCODIGO", 7, "HDMONTO", 5000));
            Dbf.Escribe(Cli("M1010324"), Campos("MovPersonal"));
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "HABDESC.DBF"), Cc, Fila(Cc, "HDCODIG", 7));
        }

        /// <summary>
        /// Inserts one PerVariable row for company 76543210 with Apago as the liquid. The even
        /// positions of Otros extend the column list and the odd positions supply the values. For
        /// example, "TotImpon", 400000 gives columns "...,Apago,TotImpon" and values
        /// "...,0,400000".
        /// </summary>
        static void Liquido(int Rut, int Mes, int Año, int Apago, params object[] Otros)
        {
            Entorno.Inserta("PerVariable", "PerEmpresa,PerMes,PerAño,Rut,Apago" + string.Concat(Otros.Where((o, i) => i % 2 == 0).Select(o => "," + o)),
                new object[] { 76543210, Mes, Año, Rut, Apago }.Concat(Otros.Where((o, i) => i % 2 == 1)).ToArray());
        }

        [Fact]
        public void LosDatosVariablesDelMesSeGrabanLeenYEliminan()
        {
            var D = Marzo();
            // Vacio is true while the month has no rows.
            Assert.True(D.Vacio());
            D.Rut_ = A; D.DiasTrab_ = 20.5; D.Bonos_ = 1000; D.OtrosI_ = 10000; D.Prestamos_ = 15000; D.Mercaderia_ = 5000; D.DiasScHab_ = 2;
            Assert.True(D.GrabaParam());
            // A separate object reads the saved row back by month, year and Rut.
            var L = new ClassPersDatosVariables { PerMes_ = 3, PerAño_ = 2024, Rut_ = A };
            L.RecuperaDatosVar();
            Assert.Equal(20.5, L.DiasTrab_);
            Assert.Equal(new[] { 1000, 10000, 15000, 5000 }, new[] { L.Bonos_, L.OtrosI_, L.Prestamos_, L.Mercaderia_ });
            // Nombre_ reads Nombres ApPat ApMat, while RecuperaParaDvar below gives ApPat ApMat
            // Nombres.
            Assert.Equal("Ana Alvarez Ñuñez", L.Nombre_);
            L.DiasTrab_ = 15; L.Bonos_ = 0;
            // Only the named column is written: DiasTrab becomes 15, but Bonos stays 1000 in
            // RecuperaRut even though it was set to 0.
            Assert.True(L.GrabaMasivo("DiasTrab"));
            DataTable Dv = D.RecuperaParaDvar();
            Assert.Equal("Alvarez Ñuñez Ana", Dv.Rows[0]["Nombre"]);
            Assert.Equal(15d, Convert.ToDouble(Dv.Rows[0]["DiasTrab"]));
            Assert.Equal(1000d, Convert.ToDouble(D.RecuperaRut().Rows[0]["Bonos"]));
            Assert.False(D.Vacio());
            // a worker with no row of the month keeps nothing of the one loaded before
            L.Rut_ = B;
            L.RecuperaDatosVar();
            // All four amounts come back as zero.
            Assert.Equal(new double[4], new double[] { L.DiasScHab_, L.OtrosI_, L.Prestamos_, L.Mercaderia_ });
            // Deleting leaves the month empty again.
            Assert.True(D.Elimina());
            Assert.True(D.Vacio());
        }

        [Fact]
        public void ElLibroDeRemuneracionesTraeNombreCentroDeCostoYLiquido()
        {
            var D = Marzo();
            Liquido(A, 3, 2024, 500000);
            // A negative liquid, which the payment tests treat as owed.
            Liquido(B, 3, 2024, -20000);
            Liquido(C, 3, 2024, 300000);
            // Castro has no bank (NULL): a number column of the legacy layout takes 0.
            DataSet Ds = D.LibroRem(false, false, "0");
            DataTable L = Ds.Tables["PerVariable"];
            Assert.Equal(3, L.Rows.Count);
            // The payroll book uses legacy column names such as DARUT, NOMBRE and DNOMCC.
            DataRow R = L.Select("DARUT=" + A)[0];
            Assert.Equal("Alvarez Ñuñez Ana", R["NOMBRE"]);
            Assert.Equal("Bodega", R["DNOMCC"]); // from CentroCosto
            Assert.Equal("1", R["DV"]);
            Assert.Equal(500000d, Convert.ToDouble(R["DOTNOIM"]));
            Assert.Equal(0d, Convert.ToDouble(Ds.Tables["Personal"].Select("MRUT=" + C)[0]["MBANCO"]));
            // Only cost centre 2 is expected, so Castro drops out. Names are sorted because row
            // order is not asserted.
            D.RecuperaTodos(true, 2, false);
            Assert.Equal(new[] { "Alvarez Ñuñez Ana", "Bravo Soto Beto" }, D.Dts_.AsEnumerable().Select(r => r["Nombre"].ToString()).OrderBy(n => n));
        }

        [Fact]
        public void ElFiltroPorCentroDeCostoDejaSoloEseCentro()
        {
            var D = Marzo();
            Antiguos();
            // Alvarez and Bravo (cc 2) come first, one after the other, and both must go.
            DataSet Ds = D.LibroRem(true, true, "1");
            // Single already fails unless exactly one row is left. The upper-case values come from
            // the legacy DANOMB and COSNOMB fields.
            DataRow R = Ds.Tables["PerVariable"].Rows.Cast<DataRow>().Single();
            Assert.Equal(1, Ds.Tables["PerVariable"].Rows.Count);
            Assert.Equal("CASTRO CARLA", R["NOMBRE"]);
            Assert.Equal("VENTAS", R["DNOMCC"]);
            // The Personal table is filtered to the same centre.
            Assert.Single(Ds.Tables["Personal"].Rows);
        }

        [Fact]
        public void ElResumenDePagoSeparaLiquidosNegativosYElArchivoDelBancoTiene302Caracteres()
        {
            Marzo();
            Liquido(A, 3, 2024, 500000);
            Liquido(B, 3, 2024, -20000);
            Liquido(C, 3, 2024, 300000);
            // An accented surname checks that the file is written in code page 1252, one byte per
            // letter.
            Entorno.Sql("UPDATE Personal SET ApPat='Pérez' WHERE Rut=" + A);
            using (var Ventana = new FormPrincipal())
            {
                // The object is set through the property grid, as the main window does.
                Ventana.Propiedades.SelectedObject = new ClassPersDatosVariables { PerMes_ = 3, PerAño_ = 2024 };
                var D = (ClassPersDatosVariables)Ventana.Propiedades.SelectedObject;
                DataTable Res = D.ResumenPago(false, "0").Tables["Resumen"];
                // Cod follows the payment form: Alvarez and Bravo (3) share a row, with a positive
                // liquid in Monto and a negative one in EnContra. Castro (1) is on his own.
                Assert.Equal(500000L, Res.Select("Cod=3")[0]["Monto"]);
                Assert.Equal(-20000L, Res.Select("Cod=3")[0]["EnContra"]);
                Assert.Equal(300000L, Res.Select("Cod=1")[0]["Monto"]);
                // Stubs the window's prompts: those starting with Fecha get the payment date, and
                // the rest get an empty answer.
                Ventana.Pregunta = (t, v) => t.StartsWith("Fecha") ? "2024-03-05" : "";
                // The menu item is found by its visible text, including the & accelerator.
                Ventana.MenuRem.DropDownItems.OfType<ToolStripItem>().First(i => i.Text == "&Archivo de pago (Banco 16)").PerformClick();
                Assert.StartsWith("Archivo ", Ventana.Estado.Text);
                // The status reads "Archivo " followed by the path, so Substring(8) skips those
                // eight characters.
                string[] Lineas = File.ReadAllLines(Ventana.Estado.Text.Substring(8), System.Text.Encoding.GetEncoding(1252));
                string Linea = Assert.Single(Lineas); // Bravo owes, Castro is paid in cash
                Assert.Equal(302, Linea.Length); // a byte a letter
                // The expected line is the Rut followed by its check digit, then names padded to
                // 15 with Ñuñez written as Nunez. Next come the bank and the account padded to 20,
                // the amount padded to 11, and the date as ddMMyyyy. TrimEnd drops the padding up
                // to 302.
                Assert.Equal(string.Concat("111111111", "Pérez".PadRight(15), "Nunez".PadRight(15), "Ana".PadRight(15), "CCT16 ",
                    "123456".PadRight(20), "000", "500000".PadRight(11), "05032024", "Pago de remuneraciones de 3-2024"), Linea.TrimEnd());
            }
        }

        [Fact]
        public void LosUltimosTresMesesSumanImponibleHorasExtraYDias()
        {
            var D = Marzo();
            // Rows for December 2023 and February 2024 only, with the liquid set to 0.
            Liquido(A, 12, 2023, 0, "TotImpon", 400000, "HEnormal", 1000, "HE100", 200, "HrsExDgo", 30, "DiasTrab", 20.5);
            Liquido(A, 2, 2024, 0, "TotImpon", 500000, "DiasTrab", 30);
            D.Rut_ = A;
            Int64[] T = D.UltimosTresMeses(new[] { 12, 2023 }, new[] { 2, 2024 });
            // 400000+500000=900000 taxable; 1000+200+30=1230 overtime; 20+30=50 days.
            Assert.Equal(new Int64[] { 900000, 1230, 50 }, T); // 20.5 days count as 20
            // The month of the object is unchanged after the calculation.
            Assert.Equal(3, D.PerMes_);
        }

        [Fact]
        public void ElEnlaceConLosArchivosAntiguosLeeConvierteComparaYTraspasa()
        {
            var D = Marzo();
            Antiguos();

            DataSet Dbfs = D.RecuperaDbf();
            // Row counts for each legacy table read; MovPersonal is empty.
            Assert.Equal(new[] { 3, 3, 1, 1, 0 }, new[] { "Personal", "PerVariable", "HaberesyDescVar", "HaberesyDesc", "MovPersonal" }.Select(t => Dbfs.Tables[t].Rows.Count));
            D.Rut_ = C;
            // For Castro, this loads one row and fills DiasTrab_ and Apago_ from DADSTRAT and
            // DOTNOIM.
            Assert.Single(D.CargaDatosDbf().Rows);
            Assert.Equal(20.5, D.DiasTrab_);
            Assert.Equal(300000, D.Apago_);

            DataSet Conv = D.TransfDbfSql();
            // The legacy MCENCO cost centre ends up as CcCodigo.
            Assert.Equal(1d, Convert.ToDouble(Conv.Tables["Personal"].Select("Rut=" + C)[0]["CcCodigo"]));
            Assert.Equal(5000d, Convert.ToDouble(Conv.Tables["HaberesyDescVar"].Rows[0]["HdMonto"]));
            D.RecuperaDatos(true);
            Assert.Equal(20.5, Convert.ToDouble(D.Dt_.Rows[0]["DiasTrab"]));
            D.RecuperaTodos(false, 0, true);
            D.RecuperaTodos(true, 1, true); // a second pass over the converted tables
            // Only cost centre 1, with the name taken from the legacy file.
            Assert.Equal(new[] { "CASTRO" }, D.Dts_.AsEnumerable().Select(r => r["Nombre"].ToString().Trim()));

            Liquido(A, 3, 2024, 500000);
            DataTable Dif = D.DifDbf();
            // Dif is the SQL liquid minus the legacy DOTNOIM.
            Assert.Equal(20000L, Dif.Select("Rut=" + A)[0]["Dif"]);
            Assert.Equal(-300000L, Dif.Select("Rut=" + C)[0]["Dif"]);

            D.TraspasaDesdeAlvevik(true, "PerVariable");
            DataTable Mes = D.RecuperaSisco().Tables["PerVariable"];
            // All three legacy workers now have a PerVariable row.
            Assert.Equal(3, Mes.Rows.Count);
            Assert.Equal(new[] { 1000d, 10000d, 15000d }, new[] { "Bonos", "OtrosI", "Prestamos" }.Select(c => Convert.ToDouble(Mes.Select("Rut=" + A)[0][c])));
            // Alvarez keeps the 500000 inserted above, not the legacy 480000.
            Assert.Equal(500000d, Convert.ToDouble(Mes.Select("Rut=" + A)[0]["Apago"]));
        }
    }
}
