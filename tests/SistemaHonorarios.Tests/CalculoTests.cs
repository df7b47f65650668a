/*
 * Drives the monthly payroll calculation end to end. Each test calls Entorno.Nuevo, then seeds one
 * month through Mes, which uses Fila to insert the parameter rows, the tax and allowance brackets,
 * two workers and their variable data. It then runs ClassPersDatosVariables.Calculo, either
 * directly or from the main window's menu. Calculado reads a worker's stored PerVariable row back,
 * and Iguales compares its amounts as whole pesos. Other tests read the pay slips from VerLiq and
 * VerLiqTodas, including ones built from legacy DBF files written with Legado and Dbf.Escribe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class CalculoTests
    {
        const int A = 11111111, B = 22222222;

        /// <summary>
        /// One row of Tabla: the given column/value pairs, every other column 0, "" or 1900-01-01.
        /// </summary>
        static void Fila(string Tabla, params object[] Pares)
        {
            string[,] Cmp = ClassBaseDatos.CamposTablas[Tabla];
            var Valores = new Dictionary<string, object>();
            for (int i = 0; i < Cmp.GetLength(0); i++)
                Valores[Cmp[i, 0]] = Cmp[i, 1] == "FECHA" ? new DateTime(1900, 1, 1) : Cmp[i, 1].StartsWith("CARACTER") ? (object)"" : 0;
            // Pares alternates column name and value, so an odd count throws on the last Pares[i +
            // 1]. Names are matched case-sensitively, so a name spelled differently from
            // CamposTablas adds a new column instead of replacing a default.
            for (int i = 0; i < Pares.Length; i += 2)
                Valores[(string)Pares[i]] = Pares[i + 1];
            // Dictionary Keys and Values enumerate in the same order, so the joined column list
            // lines up with the value array.
            Entorno.Inserta(Tabla, string.Join(",", Valores.Keys), Valores.Values.ToArray());
        }

        /// <summary>
        /// January 2024 (30-day months, bonus on the wage, 50% hours on the wage, 100% hours on the
        /// taxable pay, 45-hour week): UF 37000, UTM 65000, minimum wage 460000, caps AFP and
        /// health 84.3 UF, unemployment 126.6 UF, bonus 4.75 minimum wages a year; AFP 5 at 10% +
        /// 1.44% (disability 1.49%). A: 900000, open-ended, Fonasa, one dependant, 30000 + 20000
        /// transport and meals, legal bonus, 10 hours at 50%, a 1 UF deduction, 100000 advance,
        /// cost centre 1. B: 4000000, fixed term, plan of 8 UF, agreed bonus 50000, 5 hours at
        /// 100%, a taxable 100000, cost centre 2.
        /// </summary>
        static void Mes(double DiasA = 30)
        {
            // DfTopeGrat is in minimum wages a year, so the monthly bonus cap is 4.75 × 460000 /
            // 12 = 182083. A's legal 25% of 900000 = 225000 exceeds it.
            Fila("DatosFijos", "DfMes", 1, "DfAño", 2024, "DfUf", 37000, "DfUtm", 65000, "DfIngMinimo", 460000, "DfTopeAfp", 84.3,
                "DfTopeSc", 126.6, "DfTopeSalud", 84.3, "DfTopeGrat", 4.75, "DfJornada", 45);
            Fila("Empresas", "EmRut", ClassParametros.RutCliente, "EmCalGr", 1, "EmCalHe50", 1, "EmCalHe100", 2, "EmMesLab", 1);
            Fila("Afp", "AfMes", 1, "AfAño", 2024, "AfCodigo", 5, "AfNombre", "Modelo", "AfFondoPension", 10, "AfComision", 1.44, "AfSeguroInvalidez", 1.49);
            // Each row is from and to in UTM, then a factor and a rebate in UTM. A's 932727 is
            // 14.35 UTM, in row 2: 932727 × 0.04 − 0.54 × 65000 = 2209. B's 3787431 is in row 4:
            // 3787431 × 0.135 − 4.49 × 65000 = 219453.
            double[,] Iu = { { 0, 13.5, 0, 0 }, { 13.5, 30, 0.04, 0.54 }, { 30, 50, 0.08, 1.74 }, { 50, 70, 0.135, 4.49 }, { 70, 99999, 0.23, 11.14 } };
            for (int i = 0; i < Iu.GetLength(0); i++)
                Fila("ImptoUnico", "IuMes", 1, "IuAño", 2024, "IuTramo", i + 1, "IuDesde", Iu[i, 0], "IuHasta", Iu[i, 1], "IuFactor", Iu[i, 2], "IuRebaja", Iu[i, 3]);
            // Bounds and amounts are in pesos. A's taxable 1152083 falls in row 3 (3942), and the
            // half month's 611042 falls in row 2 (12475).
            int[,] Af = { { 0, 539328, 20328 }, { 539329, 787746, 12475 }, { 787747, 1228614, 3942 }, { 1228615, 99999999, 0 } };
            for (int i = 0; i < Af.GetLength(0); i++)
                Fila("AsigFamiliar", "AsfMes", 1, "AsfAño", 2024, "AsfTramo", i + 1, "AsfDesde", Af[i, 0], "AsfHasta", Af[i, 1], "AsfMonto", Af[i, 2]);
            Fila("HaberesyDesc", "HdCodigo", 1, "HdDescripcion", "Bono", "HdTipo", 1);
            Fila("HaberesyDesc", "HdCodigo", 2, "HdDescripcion", "Cuota", "HdTipo", 3);
            object[] Mes = { "PerEmpresa", ClassParametros.RutCliente, "PerMes", 1, "PerAño", 2024 };
            // A, traced through the expected values: taxable pay is 900000 + 70000 + 182083 =
            // 1152083. AFP at 11.44%, health at 7% and unemployment at 0.6% leave 932727 taxed.
            // 1206025 earned, less 258565 of deductions and the 100000 advance, gives 847460.
            Fila("Personal", Mes.Concat(new object[] { "Rut", A, "Nombres", "Ana", "ApPat", "Rojas", "ApMat", "Soto", "TipoSueldo", 1, "Sueldo", 900000,
                "GratiTipo", 1, "AfpCod", 5, "ContratoCodigo", 1, "SegCesantia", true, "CfNormal", 1, "Movilizacion", 30000, "Colacion", 20000,
                "PactadoCodigo", 1, "Jubilado", 1, "CcCodigo", 1 }).ToArray());
            Fila("Personal", Mes.Concat(new object[] { "Rut", B, "Nombres", "Luis", "ApPat", "Vera", "ApMat", "Paz", "TipoSueldo", 1, "Sueldo", 4000000,
                "GratiTipo", 3, "GratiValor", 50000, "AfpCod", 5, "ContratoCodigo", 2, "SegCesantia", true, "IsaCodigo", 3,
                "PactadoCodigo", 2, "PactadoVAlor", 8, "Jubilado", 1, "CcCodigo", 2 }).ToArray());
            Fila("PerVariable", Mes.Concat(new object[] { "Rut", A, "DiasTrab", DiasA, "Horasextra", 10, "Anticipos", 100000 }).ToArray());
            // B's 100% hours use the wage plus the taxable 100000: 5 × 4100000 × 28 / 5400 × 2 =
            // 212593. Taxable pay is then 4000000 + 100000 + 212593 + the agreed 50000 = 4362593.
            Fila("PerVariable", Mes.Concat(new object[] { "Rut", B, "DiasTrab", 30, "hora100", 5 }).ToArray());
            // HdMoneda 2 reads the amount in UF, so A's 1 becomes OtDescHd 37000. B's code 1 is in
            // pesos and lands in OtHdImp as 100000.
            Fila("HaberesyDescVar", Mes.Concat(new object[] { "Rut", A, "HdCodigo", 2, "HdMoneda", 2, "HdMonto", 1 }).ToArray());
            Fila("HaberesyDescVar", Mes.Concat(new object[] { "Rut", B, "HdCodigo", 1, "HdMoneda", 1, "HdMonto", 100000 }).ToArray());
        }

        static ClassPersDatosVariables Variables() => new ClassPersDatosVariables { PerMes_ = 1, PerAño_ = 2024 };

        /// <summary>
        /// Rows[0] throws IndexOutOfRangeException when the Rut has no PerVariable row.
        /// </summary>
        static DataRow Calculado(int Rut) =>
            new ClassBaseDatos().TablaConFiltro("PerVariable", "SELECT * FROM PerVariable WHERE Rut=" + Rut).Rows[0];

        /// <summary>
        /// Both sides go through Convert.ToInt64, so a stored double is rounded to the nearest
        /// whole (ties to even) before the comparison. The failure message names the field and
        /// shows its stored value.
        /// </summary>
        static void Iguales(DataRow Fila, params object[] Pares)
        {
            for (int i = 0; i < Pares.Length; i += 2)
                Assert.True(Convert.ToInt64(Pares[i + 1]) == Convert.ToInt64(Fila[(string)Pares[i]]), Pares[i] + ": " + Fila[(string)Pares[i]]);
        }

        [Fact]
        public void CalcularMesDesdeLaVentanaDejaLosHaberesYDescuentosDeCadaTrabajador()
        {
            Entorno.Nuevo();
            Mes();
            using (var Ventana = new FormPrincipal())
            {
                // The item is found by its caption, including the & access key; a changed caption
                // makes First throw InvalidOperationException.
                Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Remuneraciones").DropDownItems
                    .OfType<ToolStripItem>().First(i => i.Text == "Calc&ular mes").PerformClick();
                Assert.Equal("Mes calculado", Ventana.Estado.Text);
                Assert.Equal(2, ((DataTable)Ventana.Grilla.DataSource).Rows.Count);
            }
            // A: 10 hours × 900000 × 28 / (30 × 4 × 45) × 1.5 = 70000; bonus 25% of 900000 capped at
            // 4.75 × 460000 / 12; allowance of bracket 3; tax of bracket 2 on 932727.
            Iguales(Calculado(A), "Sueldo", 900000, "HEnormal", 70000, "Gratif", 182083, "TotImpon", 1152083, "AsigFam", 3942,
                "Movilizacion", 30000, "Colacion", 20000, "TotalGan", 1206025, "Afp", 131798, "Sinvalidez", 17166, "Isapre", 80646,
                "AdicIsapre", 0, "ScApTrab", 6912, "ScApEmpl", 27650, "TotTribu", 932727, "ImptoUnico", 2209, "OtDescHd", 37000,
                "TotDesc", 258565, "Apago", 847460);
            // This PerVariable row's Rut has no Personal row for the month; Fila leaves all its
            // other columns at their defaults.
            Fila("PerVariable", "PerEmpresa", ClassParametros.RutCliente, "PerMes", 1, "PerAño", 2024, "Rut", 33333333);
            Assert.False(Variables().Calculo(true)); // not on the month's staff
            Assert.Contains("33333333", ClassParametros.Mensaje);
        }

        [Fact]
        public void LasLiquidacionesMuestranAlTrabajadorYSusMontos()
        {
            Entorno.Nuevo();
            Mes();
            var Pv = Variables();
            Assert.True(Pv.Calculo(true));
            // Rut_ is set after Calculo has already filled both workers' rows, and it chooses
            // whose slip VerLiq builds.
            Pv.Rut_ = A;
            DataSet Ds = Pv.VerLiq(true, false);
            Assert.Equal("Ana Rojas Soto", Pv.Nombre_);
            // Monto must be a boxed long. Assert.Equal with a long literal and an object compares
            // by object equality, so an int or double of the same value would fail.
            DataTable Liq = Ds.Tables["Liquidacion"];
            Assert.Equal(847460L, Liq.Select("Concepto='Apago'")[0]["Monto"]);
            Assert.Equal(900000L, Liq.Select("Concepto='Sueldo'")[0]["Monto"]);
            Assert.Equal("Ana Rojas Soto", Ds.Tables["PerVariable"].Rows[0]["Nombre"]);

            // Cost centre 2 is B's only; Single throws if A gets through the filter.
            DataTable Cc2 = Pv.VerLiqTodas(true, true, 2, false).Tables["PerVariable"];
            Assert.Equal(B, Convert.ToInt32(Cc2.Rows.Cast<DataRow>().Single()["Rut"]));
            Assert.Equal("Vera Paz Luis", Cc2.Rows[0]["Nombre"]);
            // This is the same Apago the tax test asserts for B in PerVariable.
            Assert.Equal(3490315L, Convert.ToInt64(Cc2.Rows[0]["Apago"]));
            Assert.Single(Pv.VerLiqTodas(false, false, 0, false).Tables["PerVariable"].Rows);
            // Bonos is written into the stored row before recalculating, and the new TotImpon
            // shows it was kept.
            Entorno.Sql("UPDATE PerVariable SET Bonos=100000 WHERE Rut=" + A);
            Assert.True(Pv.Calculo(true));
            Pv.Rut_ = A;
            Liq = Pv.VerLiq(true, false).Tables["Liquidacion"];
            Func<string, long> M = c => (long)Liq.Select("Concepto='" + c + "'")[0]["Monto"];
            Assert.Equal(M("TotImpon"), new[] { "Sueldo", "Bonos", "HEnormal", "Gratif" }.Sum(M)); // 900000 + 100000 + 70000 + 182083
        }

        /// <summary>The legacy fields of Tabla (CamposEquiv): names text, M/MOV dates, the rest numbers.</summary>
        static string[] Legado(string Tabla) =>
            new ClassBaseDatos().CamposEquiv(false, Tabla).Keys.Select(k => new[] { "MAPPAT", "MAPMAT", "MNOMBR" }.Contains(k) ? k + ",C,20"
                : k.StartsWith("MF") && k != "MFPAGO" || k == "MOVDES" || k == "MOVHAS" ? k + ",D" : k + ",N,12,2").ToArray();

        [Fact]
        public void LasLiquidacionesDeUnMesAntiguoSeLeenDeLosDbfConSusLicencias()
        {
            Entorno.Nuevo();
            Mes();
            string[] Cp = Legado("Personal"), Cd = Legado("PerVariable"), Cm = Legado("MovPersonal");
            foreach (var Plantilla in new[] { new { N = "PCODMMAA", C = Cp }, new { N = "DCODMMAA", C = Cd }, new { N = "HD", C = Legado("HaberesyDescVar").Concat(new[] { "HDCODIG,N,6" }).ToArray() },
                new { N = "HDCODAA", C = Legado("HaberesyDesc") }, new { N = "MOVPERS", C = Cm }, new { N = "HABDESC", C = Legado("HaberesyDesc") } })
                Dbf.Escribe(System.IO.Path.Combine(Entorno.CarpetaDbf, Plantilla.N + ".DBF"), Plantilla.C);
            Func<string, string> Cli = N => System.IO.Path.Combine(Entorno.CarpetaCliente, N + ".DBF");
            // Builds one record in layout order from name/value pairs, identifying each field by
            // its text up to the first comma. An unknown name gives index -1 and throws; unnamed
            // fields stay null.
            Func<string[], object[], object[]> Reg = (Cmp, Pares) =>
            {
                var F = new object[Cmp.Length];
                for (int i = 0; i < Pares.Length; i += 2)
                    F[Array.FindIndex(Cmp, c => c.StartsWith(Pares[i] + ","))] = Pares[i + 1];
                return F;
            };
            System.IO.Directory.CreateDirectory(Entorno.CarpetaCliente);
            Dbf.Escribe(Cli("P1010124"), Cp, Reg(Cp, new object[] { "MRUT", A, "MAPPAT", "ROJAS", "MAPMAT", "SOTO", "MNOMBR", "ANA", "MCENCO", 1 }));
            Dbf.Escribe(Cli("D1010124"), Cd, Reg(Cd, new object[] { "DARUT", A, "DADSTRAT", 20, "DOTNOIM", 500000 }));
            Dbf.Escribe(Cli("H1010124"), Legado("HaberesyDescVar"));
            // The leave spans ten days with both ends counted, which the slip reports as Licencia
            // 10.
            Dbf.Escribe(Cli("M1010124"), Cm, Reg(Cm, new object[] { "MOVRUT", A, "MOVTIP", 3, "MOVDES", new DateTime(2024, 1, 21), "MOVHAS", new DateTime(2024, 1, 30) }));
            DataRow Liq = Variables().VerLiqTodas(true, false, 0, true).Tables["PerVariable"].Rows.Cast<DataRow>().Single();
            Assert.Equal("ROJAS SOTO ANA", Liq["Nombre"]);
            Assert.Equal(500000L, Convert.ToInt64(Liq["Apago"]));
            // The int literal compares by object equality, so Licencia must come back as a boxed
            // int.
            Assert.Equal(10, Liq["Licencia"]);
        }

        [Fact]
        public void LosTopesEnUfLimitanLasCotizacionesYElPlanPactadoDaElAdicional()
        {
            Entorno.Nuevo();
            Mes();
            // The cap is 84.3 × 37000 = 3119100. AFP at 11.44% of it is 356825 and health at 7% is
            // 218337, so the additional is 296000 − 218337 = 77663. Employer unemployment is
            // 4362593 × 3% = 130878.
            Assert.True(Variables().Calculo(true));
            // B earns 4362593: AFP and health on 84.3 UF = 3119100, unemployment under its 126.6 UF
            // cap, fixed term so the employer pays 3%; 8 UF = 296000 less the 7% is the additional.
            Iguales(Calculado(B), "TotImpon", 4362593, "ImponAfp", 3119100, "Afp", 356825, "ImponSc", 4362593, "ScApTrab", 0,
                "ScApEmpl", 130878, "Isapre", 218337, "Pactado", 296000, "AdicIsapre", 77663);
        }

        [Fact]
        public void ElImpuestoUnicoUsaElTramoQueContieneLaRentaEnUtm()
        {
            Entorno.Nuevo();
            Mes();
            // TotDesc 872278 = 356825 + 218337 + 77663 + 219453, and Apago is 4362593 less that.
            Assert.True(Variables().Calculo(true));
            // 4362593 − 356825 − 218337 = 3787431 (58.3 UTM): 13.5% less 4.49 UTM.
            Iguales(Calculado(B), "TotTribu", 3787431, "ImptoUnico", 219453, "TotDesc", 872278, "Apago", 3490315);
        }

        [Fact]
        public void LasHorasExtraUsanSuFactorYSuBase()
        {
            Entorno.Nuevo();
            Mes();
            Assert.True(Variables().Calculo(true));
            // B's 100% hours go on the taxable pay (CalHe100 2): 5 × 4100000 × 28 / 5400 × 2.
            Iguales(Calculado(B), "OtHdImp", 100000, "HE100", 212593, "Gratif", 50000);
        }

        [Fact]
        public void UnMesParcialPagaPorDiasConElTopeDeGratificacionProporcional()
        {
            Entorno.Nuevo();
            Mes(15);
            Fila("MovPersonal", "PerEmpresa", ClassParametros.RutCliente, "PerMes", 1, "PerAño", 2024, "Rut", A, "Movtipo", 3,
                "Movdesde", new DateTime(2024, 1, 16), "Movhasta", new DateTime(2024, 1, 30));
            Fila("MovPersonal", "PerEmpresa", ClassParametros.RutCliente, "PerMes", 1, "PerAño", 2024, "Rut", B, "Movtipo", 3,
                "Movdesde", new DateTime(2024, 1, 1), "Movhasta", new DateTime(2024, 1, 10));
            var Pv = Variables();
            // Half of the 182083.33 cap is 91041.67, stored as 91042. 611042 − 450000 − 91042
            // leaves 70000, so A's 50% hours are paid in full.
            Assert.True(Pv.Calculo(true));
            // 15 of 30 days: half the wage, transport and meals; the bonus cap is halved too; the
            // 15 days of leave keep the full allowance of the bracket of 611042.
            Iguales(Calculado(A), "Sueldo", 450000, "Gratif", 91042, "Movilizacion", 15000, "Colacion", 10000, "TotImpon", 611042, "AsigFam", 12475);
            // B's plan goes by the 20 days without leave: 8 × 37000 / 30 × 20.
            Iguales(Calculado(B), "Pactado", 197333);
            // Licencia counts A's 15 days of leave, read from the listing rather than from
            // PerVariable.
            Assert.Equal(15, Pv.VerLiqTodas(true, false, 0, false).Tables["PerVariable"].Select("Rut=" + A)[0]["Licencia"]);
        }
    }
}
