/*
 * Tests the worker payroll class ClassPersonalW and the files it reads and writes. Helpers build
 * workers for a month of 2024 and save a March worker through Graba. Others write dBase inputs:
 * company and legal representative rows in the dBase folder, and per-month worker and pay files in
 * the client folder, named by the pattern Ccaf builds. Each test starts with Entorno.Nuevo, then
 * checks one area: saving and listing, importing an old monthly file, severance and contract
 * texts, compensation fund totals and export files, or copying the previous month's variable data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class PersonalTests
    {
        const int RutA = 12345678, RutB = 22222222;
        /// <summary>
        /// Thirty characters, more than the 24 the CCAF text file keeps, so the cut shows.
        /// </summary>
        static readonly string Largo = new string('X', 30);


        /// <summary>
        /// A worker object for the configured company, the given month and year 2024; its fields
        /// are set afterwards.
        /// </summary>
        static ClassPersonalW Per(int Mes) => new ClassPersonalW(ClassParametros.RutCliente, Mes.ToString(), "2024");

        /// <summary>A worker of March 2024 (cargo 3, 500000 a month) saved through Graba.</summary>
        static ClassPersonalW Graba(int Rut, string ApPat, int Cc)
        {
            var P = Per(3);
            P.P_Rut = Rut; P.P_Div = "5"; P.P_ApPaterno = ApPat; P.P_ApMaterno = "SOTO"; P.P_Nombres = "JUAN";
            P.P_CargoCodigo = 3; P.P_CcCodigo = Cc; P.P_Sueldo = 500000; P.P_ContratoCodigo = 1; P.P_TipoSueldo = 1;
            P.P_FInicio = new DateTime(2020, 2, 1); P.P_FNacimi = new DateTime(1990, 5, 6); P.P_Direccion = "LOS OLMOS 5";
            // When saving fails, the assertion shows the program's message.
            Assert.True(P.Graba(), ClassParametros.Mensaje);
            return P;
        }

        /// <summary>MAEP_10 and the legal representative's name in PROVEED, in the dBase folder.</summary>
        static void Empresa()
        {
            // MAEP_10 gives the company's representative 9876543-3, its address and its city;
            // PROVEED gives that representative's name, so the texts read ANA ROJAS DIAZ.
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "MAEP_10.DBF"), new[] { "MAEPRUT,N,9", "MAEPRRL,N,9", "MAEPDRL,C,1",
                "MAEPDIR,C,40", "MAEPNUM,C,10", "MAEPCOM,C,20", "MAEPCIU,C,20" },
                new object[] { ClassParametros.RutCliente, 9876543, "3", "AV. MATTA", "100", "SANTIAGO", "SANTIAGO" });
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "PROVEED.DBF"), new[] { "MAEPRUT,N,9", "MAEPRAS,C,40", "MAEPAPE,C,20", "MAEPAPM,C,20" },
                new object[] { 9876543, "ANA", "ROJAS", "DIAZ" });
        }

        /// <summary>
        /// Writes into the client folder; Cliente("P1010324", …) creates P1010324.DBF there.
        /// </summary>
        static void Cliente(string Libro, string[] Campos, params object[][] Filas) =>
            Dbf.Escribe(Path.Combine(Entorno.CarpetaCliente, Libro + ".DBF"), Campos, Filas);

        static ToolStripItem Item(FormPrincipal Ventana, string Texto) =>
            Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Personal").DropDownItems.OfType<ToolStripItem>().First(i => i.Text == Texto);

        /// <summary>Runs Trabajo closing the message box it shows at its end.</summary>
        static void SinMensaje(Action Trabajo)
        {
            // A Forms timer ticks on the UI thread, so it only runs while Trabajo waits in a modal
            // loop. Every 100 ms it closes each modal form, copying the list first because closing
            // changes OpenForms.
            using (var T = new Timer { Interval = 100 })
            {
                T.Tick += (s, e) => { foreach (Form F in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) F.Close(); };
                T.Start();
                Trabajo();
            }
        }

        [Fact]
        public void LosTrabajadoresSeGrabanListanYEliminan()
        {
            Entorno.Nuevo();
            // Code rows, so the saved codes 3 and 2 resolve to CONTADOR and VENTAS.
            Entorno.Sql("INSERT INTO Cargos (CarCodigo,CarDescripcion) VALUES (3,'CONTADOR')", "INSERT INTO CentroCosto (CcCodigo,CcNombre) VALUES (2,'VENTAS')");
            var P = Graba(RutA, "PEREZ", 2);
            P.P_Sueldo = 600000;
            Assert.True(P.Graba()); // update of the same worker
            Graba(RutB, "ALVAREZ", 1);
            var Q = Per(3);
            Q.P_Rut = RutA;
            // False reads from the working database; names come from the code tables, and contract
            // 1 reads Indefinido.
            Q.Recupera(false);
            Assert.Equal(600000, Q.P_Sueldo);
            Assert.Equal("CONTADOR", Q.P_CargoNombre);
            Assert.Equal("VENTAS", Q.P_CcNombre);
            Assert.Equal("Indefinido", Q.P_ContratoNombre);
            Q.RecuperaAyuda();
            // Ordered by paternal surname: ALVAREZ comes before PEREZ, though it was saved later.
            Assert.Equal(new[] { "ALVAREZ", "PEREZ" }, Q.PerDts_.Rows.Cast<DataRow>().Select(r => r["ApPat"].ToString()));
            // True with centre 2 keeps only A; false with 0 keeps both.
            Q.RecuperaToda(true, 2);
            Assert.Equal(RutA, Convert.ToInt32(Q.DtToda_.Rows.Cast<DataRow>().Single()["Rut"]));
            Q.RecuperaToda(false, 0);
            Assert.Equal(2, Q.DtToda_.Rows.Count);
            Assert.Equal(2, Q.TotalEmpleados());
            // Each saved worker also has a PerVariable row for March, so this count follows the
            // workers.
            Assert.Equal(2, new ClassBaseDatos().TablaRegistros("PerVariable", " WHERE PerMes=3", "Rut"));
            // Descripcion gives the upper-case text PLAZO FIJO for contract code 2.
            Assert.Equal("PLAZO FIJO", Q.Descripcion("CONTRATO", "2"));
            // Q carries RutA, so Elimina removes A from Personal and PerVariable and leaves B.
            Assert.True(Q.Elimina());
            Assert.Equal(1, Q.TotalEmpleados());
            Assert.Equal(1, new ClassBaseDatos().TablaRegistros("PerVariable", " WHERE PerMes=3", "Rut"));
        }

        [Fact]
        public void ElArchivoAntiguoDelMesSeTraspasaConSusCodigos()
        {
            Entorno.Nuevo();
            // The numeric fields of the old monthly layout, each N,9.
            string[] Num = { "MRUT", "MESCIV", "MCARGO", "MCENCO", "MTICON", "MTIPSU", "MVALSU", "MGRATI", "MCARGA", "MCARGA1",
                "MCARGA2", "MBONO", "MCODAF", "MAHORR", "MCODIS", "MTICOT", "MPACTA", "MSEXO", "MMOVIL", "MCOLAC", "MSUFAM",
                "MFPAGO", "MNUMCT", "MBANCO", "MGRZON", "MAHOTIP", "MAHOINS", "MAHOMON", "MSEGCES", "MDEPCOM", "MSEGINS", "MJUBILA", "MNACION", "MSC11", "MSUEEMP" };
            string[] Campos = Num.Select(c => c + ",N,9").Concat(new[] { "MDIG,C,1", "MAPPAT,C,20", "MAPMAT,C,20", "MNOMBR,C,30",
                "MDIREC,C,30", "MCOMUN,C,20", "MCIUDA,C,20", "MFONO,C,20", "MFINIC,D", "MFTERM,D", "MFNACI,D", "MFECAMB,D" }).ToArray();
            // MRUT gets the rut and MVALSU 450000; every other numeric field gets Marca, so one
            // row sets all flags at once.
            Func<int, int, object[]> Fila = (Rut, Marca) => Num.Select(c => (object)(c == "MRUT" ? Rut : c == "MVALSU" ? 450000 : Marca))
                .Concat(new object[] { "7", "MUÑOZ", "LARA", "PEDRO", "SUR 1", "", "", "2233", new DateTime(2019, 4, 1), null, new DateTime(1985, 1, 2), null }).ToArray();
            // every flag 2 (yes) for A, 1 (no) for B
            Cliente("P1010324", Campos, Fila(RutA, 2), Fila(RutB, 1));
            var P = Per(3);
            // Imports the March file into the working database; its two rows give two workers.
            P.RecuperaDbf(true);
            Assert.Equal(2, P.TotalEmpleados());
            var A = Per(3);
            A.P_Rut = RutA;
            A.Recupera(false);
            // The codes come out mapped, not copied: with every flag 2, A reads Jubilado_ 3,
            // ApvTipo_ 1 and the three booleans true.
            Assert.Equal(new object[] { "MUÑOZ", 450000, 3, 1, true, true, true, new DateTime(2019, 4, 1) },
                new object[] { A.P_ApPaterno, A.P_Sueldo, A.Jubilado_, A.ApvTipo_, A.SegCesantia_, A.SegCes11Años_, A.SueEmpr_, A.P_FInicio });
            var B = Per(3);
            B.P_Rut = RutB;
            B.Recupera(false);
            // With every flag 1, B reads Jubilado_ 1, ApvTipo_ 0 and false.
            Assert.Equal(new object[] { 1, 0, false, false, false }, new object[] { B.Jubilado_, B.ApvTipo_, B.SegCesantia_, B.SegCes11Años_, B.SueEmpr_ });
            // one worker straight from the file
            var C = Per(3);
            C.P_Rut = RutB;
            // True reads this worker straight from the DBF rather than from the database.
            C.Recupera(true);
            Assert.Equal(new object[] { "MUÑOZ", "PEDRO", 450000, new DateTime(1985, 1, 2) }, new object[] { C.P_ApPaterno, C.P_Nombres, C.P_Sueldo, C.P_FNacimi });
            // saved, it is the worker the month's import stored; the names follow the codes
            Func<object[]> Guardada = () => new ClassBaseDatos().TablaConFiltro("Personal", "SELECT * FROM Personal WHERE Rut=" + RutA).Rows[0].ItemArray;
            // The Personal row the import stored for A, kept for comparison after saving again.
            object[] DelMes = Guardada();
            C.P_Rut = RutA;
            C.Recupera(true);
            // Read from the file, the names derived from A's codes match what the database read
            // gave; the contract reads Plazo fijo in mixed case, unlike Descripcion's PLAZO FIJO.
            Assert.Equal(new[] { "Plazo fijo", A.P_EstCivilNombre, A.P_PactadoNombre }, new[] { C.P_ContratoNombre, C.P_EstCivilNombre, C.P_PactadoNombre });
            Assert.True(C.Graba());
            // Saving the worker read from the file rewrites exactly the row the import stored.
            Assert.Equal(DelMes, Guardada());
        }

        static void Finiquitos()
        {
            Empresa();
            // FINMES holds year and month together: A ends in 202403 and B in 202401. A's dates
            // are FINFEF 31 March and FINFET 29 March.
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "FINIQUIT.DBF"), new[] { "FINEMP,N,9", "FINTRA,N,9", "FINMES,N,6", "FINFEF,D", "FINFET,D", "FINLEG,C,30", "FINLES,C,40" },
                new object[] { ClassParametros.RutCliente, RutA, 202403, new DateTime(2024, 3, 31), new DateTime(2024, 3, 29), "ART. 159 N°2", "RENUNCIA VOLUNTARIA" },
                new object[] { ClassParametros.RutCliente, RutB, 202401, new DateTime(2024, 1, 31), new DateTime(2024, 1, 30), "ART. 159 N°1", "MUTUO ACUERDO" });
            string[] Dec = { "DSUELDO", "DHORASE", "DGRATIF", "DABONO1", "DABONOT", "DAOTROT", "DAVACAC", "DAINDEM", "DAPREST", "DAMERCT", "DADISIS",
                "DAOTRODT", "DTOTBAS", "DCOLACI", "DFAMILI", "DMOVILI", "DAANTIT", "DADSTRAT", "DFAMRET", "DAMERC5", "DTOTGAN", "DAFP", "DAOTROD1",
                "DIMPINI", "DISAPRE", "D2PORCI", "DAANTI5", "DAOTROD2", "DIMPTO", "DBONOS", "DAOTROD4", "DAMERC4", "DAOTROD5", "DOTNOIM" };
            // One pay row for A: DSUELDO 500000, DHORASE blank, DAVACAC 120000 and zero in the
            // other 31 amounts, 35 values for the 35 fields.
            Cliente("D1010324", new[] { "DARUT,N,9" }.Concat(Dec.Select(c => c + ",N,10")).ToArray(),
                new object[] { RutA, 500000, null }.Concat(Dec.Skip(2).Select(c => (object)(c == "DAVACAC" ? 120000 : 0))).ToArray());
        }

        [Fact]
        public void ElFiniquitoJuntaLaLiquidacionLaEmpresaYLosTextos()
        {
            Entorno.Nuevo();
            Entorno.Sql("INSERT INTO Cargos (CarCodigo,CarDescripcion) VALUES (3,'CONTADOR')");
            Finiquitos();
            var P = Graba(RutA, "PEREZ", 2);
            P.Recupera(false);
            // Finiquito1 builds the severance data set for A in March 2024 and also keeps it in
            // P_DsFiniquito.
            DataSet Ds = P.Finiquito1(RutA.ToString(), "", "3", "2024");
            Assert.Same(Ds, P.P_DsFiniquito);
            Assert.Equal(new[] { "Dcodmmaa", "Finiquit", "Maep_10", "Textos" }, Ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            DataRow Liq = Ds.Tables["Dcodmmaa"].Rows[0];
            // The blank DHORASE reads back as 0.
            Assert.Equal(new[] { 500000.0, 0, 120000 }, new[] { "DSUELDO", "DHORASE", "DAVACAC" }.Select(c => Convert.ToDouble(Liq[c])));
            Assert.Equal("ANA ROJAS DIAZ", P.P_RepLegalNombre);
            Assert.Equal(9876543L.ToString("n0") + "-3", P.P_RepLegRut);
            // The place and date are the company city and FINFEF, 31 March; the text starts with
            // an indent of eight spaces.
            Assert.StartsWith("        En SANTIAGO, a 31 de Marzo de 2024, entre Cliente de Prueba Ltda", P.P_En);
            Assert.Contains("representada por ANA ROJAS DIAZ, rut " + P.P_RepLegRut + ", ambos con domicilio en AV. MATTA 100, SANTIAGO, y don(ña) JUAN PEREZ SOTO", P.P_En);
            // The period runs from the saved start date to FINFET, 29 March, and the paragraph
            // ends with FINLEG and FINLES.
            Assert.Contains("en calidad de CONTADOR desde el 1 de Febrero de 2020 hasta el 29 de Marzo de 2024", P.P_Primero);
            Assert.EndsWith("ART. 159 N°2, RENUNCIA VOLUNTARIA", P.P_Primero);
            Assert.Equal(P.P_Tercero, Ds.Tables["Textos"].Rows[0]["Tercero"]);
            // the listing: newest termination first, or one month
            Assert.Equal(new[] { RutA, RutB }, P.ListadoFiniquito("", "", "2024").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FINTRA"])));
            Assert.Equal(RutB, Convert.ToInt32(P.ListadoFiniquito("", "1", "2024").Rows.Cast<DataRow>().Single()["FINTRA"]));
        }

        [Fact]
        public void UnFiniquitoSinSuFilaDaErrorEnLaVentanaYConEllaMuestraSusMontos()
        {
            Entorno.Nuevo();
            Finiquitos();
            // B's FINIQUIT row is for January, so March has no settlement for B.
            Graba(RutB, "ALVAREZ", 1); // settled in January, not in March
            using (var Ventana = new FormPrincipal())
            {
                // The window acts on the worker selected in its property grid.
                Ventana.Propiedades.SelectedObject = new ClassPersonalW(ClassParametros.RutCliente, "3", "2024") { P_Rut = RutB };
                Item(Ventana, "&Finiquito").PerformClick();
                // The failure shows in the status bar, and no table reaches the grid.
                Assert.StartsWith("Error: ", Ventana.Estado.Text);
                Assert.Null(Ventana.Grilla.DataSource);
                // A, settled in March: the grid holds the amounts and the settlement record too.
                Graba(RutA, "PEREZ", 1);
                Ventana.Propiedades.SelectedObject = new ClassPersonalW(ClassParametros.RutCliente, "3", "2024") { P_Rut = RutA };
                Item(Ventana, "&Finiquito").PerformClick();
                DataTable Dt = (DataTable)Ventana.Grilla.DataSource;
                // Row 0 holds A's pay amounts and row 1 the FINIQUIT record; Trim drops any
                // trailing padding of the text field.
                Assert.Equal(new object[] { 120000.0, "ART. 159 N°2" }, new object[] { Convert.ToDouble(Dt.Rows[0]["DAVACAC"]), Dt.Rows[1]["FINLEG"].ToString().Trim() });
            }
        }

        [Fact]
        public void ElContratoArmaSusParrafos()
        {
            Entorno.Nuevo();
            Empresa();
            var P = Graba(RutA, "PEREZ", 2);
            P.Recupera(false);
            // Contrato takes a format, the schedule lines and the workplace address.
            DataSet Ds = P.Contrato("Ver", new[] { "Lunes a viernes de 9:00 a 18:00", "Sábado de 9:00 a 13:00" }, "AV. MATTA 100");
            // The place and date are the company city and the worker's start date, 1 February
            // 2020.
            Assert.StartsWith("        En SANTIAGO, a 1 de Febrero de 2020, entre Cliente de Prueba Ltda", P.P_ContrEn);
            Assert.Contains("y don(ña) JUAN PEREZ SOTO, rut " + RutA.ToString("n0") + "-5", P.P_ContrEn);
            Assert.EndsWith(", en AV. MATTA 100.", P.P_Contr01);
            // The schedule lines are joined with ", " and closed with a period.
            Assert.EndsWith("Lunes a viernes de 9:00 a 18:00, Sábado de 9:00 a 13:00.", P.P_Contr02);
            // The salary uses n0 grouping, which follows the current culture.
            Assert.Contains("$ " + 500000.ToString("n0") + " por mes", P.P_Contr03);
            // Contract code 1 gives the indefinite wording, counted from the start date.
            Assert.StartsWith("        CUARTO : El presente contrato es indefinido, desde el 1 de Febrero de 2020.", P.P_Contr04);
            Assert.Equal(new object[] { "Ver", P.P_Contr04 }, new[] { Ds.Tables["Textos"].Rows[0]["Formato"], Ds.Tables["Textos"].Rows[0]["Contr04"] });
            Assert.Equal(9876543, Convert.ToInt32(Ds.Tables["Maep_10"].Rows[0]["MAEPRRL"]));
        }

        /// <summary>
        /// June 2024 staff: A (contract 1, one dependent, 100000 a month), B (contract 2: 50000 in March 2024
        /// and July 2023, the year before counts too).
        /// </summary>
        static void Ccaf()
        {
            Empresa();
            // The June 2024 worker file: A's surname is the 30-character Largo and B's is 25 Ys.
            // MTICON is 1 for A and 2 for B, and A has one MCARGA.
            Cliente("P1010624", new[] { "MRUT,N,9", "MAPPAT,C,30", "MAPMAT,C,20", "MNOMBR,C,20", "MTICON,N,1", "MCARGA,N,2", "MCARGA1,N,2", "MCARGA2,N,2" },
                new object[] { RutA, Largo, "SOTO", "JUAN", 1, 1, 0, 0 },
                new object[] { RutB, new string('Y', 25), "LARA", "ANA", 2, 0, 0, 0 });
            // Pay files for January to June 2024 and July to December 2023. A earns 100000 in each
            // 2024 month and 1 in each 2023 month. B earns 50000 only in March 2024 and July 2023.
            foreach (var Mes in Enumerable.Range(1, 6).Select(m => "D101" + m.ToString("00") + "24").Concat(Enumerable.Range(7, 6).Select(m => "D101" + m.ToString("00") + "23")))
                Cliente(Mes, new[] { "DARUT,N,9", "DTOTBAS,N,10" }, Mes.EndsWith("24") ? new object[] { RutA, 100000 } : new object[] { RutA, 1 },
                    new object[] { RutB, Mes == "D1010324" || Mes == "D1010723" ? 50000 : 0 });
        }

        [Fact]
        public void LaCajaDeCompensacionSumaLosIngresosDelAño()
        {
            Entorno.Nuevo();
            Ccaf();
            var P = Per(6);
            DataTable Dt = P.CcafIngresos("2024", false);
            // A (contract 1): only the 2024 months count, 6 × 100000 = 600000 over Mese 6 with
            // Prom 100000, so the 1 in each 2023 file is left out.
            Assert.Equal(new object[] { 1, RutA, (Largo + " SOTO JUAN"), 600000L, 600000L, 6, 100000L, 1 },
                new[] { "Corr", "RutA", "Nomb", "RemE", "RemT", "Mese", "Prom", "Tcon" }.Select(c => Dt.Rows[0][c]));
            // B (contract 2): both years count, 50000 + 50000 = 100000 over 12 months, and 100000
            // / 12 = 8333.33 shows as 8333.
            Assert.Equal(new object[] { 100000L, 12, 8333L, 2 }, new[] { "RemE", "Mese", "Prom", "Tcon" }.Select(c => Dt.Rows[1][c]));
            // With true, only A's row is returned.
            Assert.Equal(RutA, P.CcafIngresos("2024", true).Rows.Cast<DataRow>().Single()["RutA"]);
            DataTable Dj = P.DjCcaf("2024", "Totalizado", false);
            // The Totalizado listing puts the given name before the surnames and spreads amounts
            // by month: March 2024 and July 2023 hold 50000, and August holds 0.
            Assert.Equal(new object[] { "ANA " + new string('Y', 25) + " LARA", 50000L, 50000L, 50000L, 0L, 12 },
                new[] { "Nomb", "RemE03", "RemT03", "RemE07", "RemE08", "Mese" }.Select(c => Dj.Rows[1][c]));
            // Without Totalizado, the RemT columns read 0.
            Assert.Equal(0L, P.DjCcaf("2024", "", false).Rows[1]["RemT03"]);
        }

        [Fact]
        public void LosArchivosDeLaCajaTienenSusDosFormatosYElNombreCortado()
        {
            Entorno.Nuevo();
            Ccaf();
            // The export goes to folder 999 under CarpetaSistema, which is created here first.
            Directory.CreateDirectory(Path.Combine(ClassParametros.CarpetaSistema, "999"));
            string Csv = Path.Combine(ClassParametros.CarpetaSistema, "999", ClassParametros.RutCliente + ".csv");
            var Dtg = new DataGridView();
            var S = new Subruti();
            // Validarut gives the check digit compared in each line; Hoy is today as yyyyMMdd, as
            // the file writes it.
            string Hoy = DateTime.Now.ToString("yyyyMMdd"), Dv = S.validarut(ClassParametros.RutCliente);
            // SinMensaje closes the modal form left open when the file is done; Dtg is passed by
            // ref, as the method's signature requires.
            SinMensaje(() => Per(6).ArchivoIngCcaf("18 Septiembre", ".CSV (virtual)", "2024", ref Dtg, false));
            string[] Lineas = File.ReadAllLines(Csv);
            // a part of more than 24 characters keeps its first 24
            Assert.Equal(RutA + ";" + S.validarut(RutA) + ";" + Largo.Substring(0, 24) + ";SOTO;JUAN;600000;0;0;0;0;600000;6;100000;1;"
                + ClassParametros.RutCliente + ";" + Dv + ";0;9876543;3;" + Hoy + ";2024", Lineas[0]);
            Assert.StartsWith(RutB + ";" + S.validarut(RutB) + ";" + new string('Y', 24) + ";LARA;ANA;", Lineas[1]);
            SinMensaje(() => Per(6).ArchivoIngCcaf("Los Andes", ".CSV (virtual)", "2024", ref Dtg, false));
            // The Los Andes layout writes an extra 1 between the total and the month count.
            Assert.EndsWith(";600000;0;0;0;0;600000;1;6;100000;1", File.ReadAllLines(Csv)[0]);
            // With true and the e-mail format, only A is written.
            SinMensaje(() => Per(6).ArchivoIngCcaf("", ".CSV (Correo Elect)", "2024", ref Dtg, true));
            // This layout starts with the counter 1 and the company rut, keeps the full
            // 30-character surname joined to the names, and ends with ';'. Only one line remains,
            // so each call rewrites the file.
            Assert.Equal(new[] { "1;" + ClassParametros.RutCliente + ";" + Dv + ";" + RutA + ";" + S.validarut(RutA) + ";" + Largo + " SOTO JUAN;2024;600000;0;0;0;0;600000;6;100000;1;1;" },
                File.ReadAllLines(Csv));
        }

        [Fact]
        public void LaPlanillaDeLaArauconaSeEscribeDesdeLaVentana()
        {
            Entorno.Nuevo();
            Ccaf();
            using (var Ventana = new FormPrincipal())
            {
                string[] Respuestas = { "La Araucana", ".XLS", "S" };
                int n = 0;
                // Answers the window's questions in order from Respuestas; the lambda captures the
                // variable, so assigning a new array and resetting n gives a new script.
                Ventana.Pregunta = (Titulo, Valor) => Respuestas[n++];
                Ventana.Show();
                SinMensaje(() => Item(Ventana, "CCAF &archivo").PerformClick());
                string Xls = Path.Combine(ClassParametros.CarpetaSistema, "999", ClassParametros.RutCliente + ".XLS");
                // The status bar shows the path of the file written.
                Assert.Equal(Xls, Ventana.Estado.Text);
                Respuestas = new[] { "La Araucana", ".TXT", "S" };
                n = 0;
                SinMensaje(() => Item(Ventana, "CCAF &archivo").PerformClick());
                Assert.Equal("", Ventana.Estado.Text); // a format no file is written for
                using (var Fs = File.OpenRead(Xls))
                {
                    // HSSFWorkbook reads the binary .xls format; the first sheet holds a header
                    // row and one row per worker.
                    var Hoja = new NPOI.HSSF.UserModel.HSSFWorkbook(Fs).GetSheetAt(0);
                    Assert.Equal(new[] { "PERIODO", "OFICINA", "SUCURSAL", "RUTEMPRESA", "DVEMPRESA", "RUTAFILIADO", "DVAFILIADO", "APELLIDOPA", "APELLIDOMA", "NOMBREAFIL" },
                        Hoja.GetRow(0).Cells.Take(10).Select(c => c.StringCellValue));
                    // The header plus A only; B is left out.
                    Assert.Equal(2, Hoja.LastRowNum + 1);
                    var Fila = Hoja.GetRow(1);
                    // The period 202406 and the rut are numeric and the office "001" is text; the
                    // surname keeps all 30 characters, unlike in the CSV.
                    Assert.Equal(new object[] { 202406.0, "001", (double)RutA, Largo, "JUAN", 600000.0 }, new object[] { Fila.GetCell(0).NumericCellValue,
                        Fila.GetCell(1).StringCellValue, Fila.GetCell(5).NumericCellValue, Fila.GetCell(7).StringCellValue, Fila.GetCell(9).StringCellValue, Fila.GetCell(10).NumericCellValue });
                }
            }
        }

        [Fact]
        public void ElTraspasoCopiaElMesAnteriorSoloAQuienNoTieneDatos()
        {
            Entorno.Nuevo();
            Graba(RutA, "PEREZ", 1);
            Graba(RutB, "ALVAREZ", 1);
            // February rows for both workers with non-zero days, bonuses and indemnity.
            foreach (int Rut in new[] { RutA, RutB })
                Entorno.Sql("INSERT INTO PerVariable (PerEmpresa,PerMes,PerAño,Rut,DiasTrab,Bonos,Anticipos,Indemn) VALUES (" + ClassParametros.RutCliente + ",2,2024," + Rut + ",25.5,1000,0,7)");
            // A gets March data of its own, an advance of 300.
            Entorno.Sql("UPDATE PerVariable SET Anticipos=300 WHERE PerMes=3 AND Rut=" + RutA);
            var P = Per(3);
            Assert.True(P.TraspasoHdMesAnt(false, RutA.ToString())); // A has data: nothing copied
            // B's March row still has 0 days, since the call above only looked at A.
            Assert.Equal(0.0, Convert.ToDouble(new ClassBaseDatos().TablaConFiltro("PerVariable", "SELECT DiasTrab FROM PerVariable WHERE PerMes=3 AND Rut=" + RutB).Rows[0][0]));
            // True with no rut covers every worker; only B, having no March data, receives
            // February's values.
            Assert.True(P.TraspasoHdMesAnt(true, ""));
            DataTable Dt = new ClassBaseDatos().TablaConFiltro("PerVariable", "SELECT Rut,DiasTrab,Bonos,Anticipos,Indemn FROM PerVariable WHERE PerMes=3 ORDER BY Rut");
            // Invariant culture prints 25.5 with a dot; A keeps 0 0 300 0.
            Assert.Equal(new[] { RutA + " 0 0 300 0", RutB + " 25.5 1000 0 7" },
                Dt.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))));
        }
    }
}
