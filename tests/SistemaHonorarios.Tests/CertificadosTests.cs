/*
 * Covers the yearly fee certificates. Libro seeds the LibroHonorarios ledger, a CORMONET.DBF
 * record of month factors and the Clientes names, and Certificados runs ClassCertiHon.CalculoCert
 * for one year. Each test then reads one result: the calculated rows, per-provider certificates
 * with their summary, the twelve-month printout, the Dj1879 CSV or the reconciliation with the
 * monthly forms. Expected adjusted amounts are ledger sums per provider and month times F of that
 * month, rounded to whole pesos.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class CertificadosTests
    {
        /// <summary>Factor of month m to December: 1.06 (Jan) down to 1.005 (Dec).</summary>
        static double F(int m) => 1 + (13 - m) * 0.005;

        /// <summary>
        /// Ledger of the year, out of order: A=11111111 January in two rows and March, B=22222222 March,
        /// C=33333333 February with no withholding; CORMONET.DBF (row CORMES=12) for the years given.
        /// </summary>
        static void Libro(params int[] Años)
        {
            // Each string gives REMES, RERUTPRO, REBRUTO, RERETEN and REPRESTAMO after the year,
            // in the INSERT's column order.
            foreach (int Año in Años)
                foreach (string Fila in new[] { "3,22222222,50000,5000,0", "1,11111111,100009,10001,1500", "3,11111111,200000,20000,3000",
                    "1,11111111,15000,1500,0", "2,33333333,80000,0,0" })
                    Entorno.Sql("INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,REBRUTO,RERETEN,REPRESTAMO) VALUES (" + Año + "," + Fila + ")");
            // Each year gets one record: the year, CORMES 12, then F(1) to F(13), the last being
            // 1.
            Dbf.Cormonet(Años.Select(a => new object[] { a, 12 }.Concat(Enumerable.Range(1, 13).Select(m => (object)F(m))).ToArray()).ToArray());
            // C has no Clientes row, so its summary name is empty; only A has a surname column
            // filled.
            Entorno.Sql("INSERT INTO Clientes (CRut,CNombreRs,CApPaterno) VALUES (11111111,'Ana','Pérez')", "INSERT INTO Clientes (CRut,CNombreRs) VALUES (22222222,'Servicios SpA')");
        }

        static ClassCertiHon Certificados(int Año, bool Calcula = true)
        {
            var C = new ClassCertiHon { CerHEmpresa_ = ClassParametros.RutCliente, CerHAño_ = Año };
            if (Calcula)
                Assert.True(C.CalculoCert(new ProgressBar(), new Label()));
            return C;
        }

        /// <summary>
        /// Convert.ToInt64 rounds a stored double to the nearest whole, ties to even.
        /// </summary>
        static long L(DataRow Dr, string Campo) => Convert.ToInt64(Dr[Campo]);

        [Fact]
        public void CalcularDesdeElMenuAgrupaPorProveedorYMesRedondeaYNumera()
        {
            Entorno.Nuevo();
            Libro(2024);
            using (var Ventana = new FormPrincipal())
            {
                Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "Cer&tificados").DropDownItems.OfType<ToolStripItem>()
                    .First(i => i.Text == "&Calcular certificados").PerformClick();
                // The label and bar end at 5, the year's ledger row count, while the grid holds
                // four provider-month rows.
                Assert.Equal("", Ventana.Estado.Text);
                Assert.Equal("5", Ventana.Etiqueta.Text);
                Assert.Equal(5, Ventana.Barra.Value);
                // The calculation leaves the inputs shown as they were: CerHRut 0 is still every provider.
                var Cer = (ClassCertiHon)Ventana.Propiedades.SelectedObject;
                Assert.Equal(new[] { 0, 0 }, new[] { Cer.CerHRut_, Cer.CerHMes_ });
                var Dt = (DataTable)Ventana.Grilla.DataSource;
                // One row per provider and month, ordered by provider: A January (two ledger rows), A March, B March, C February.
                Assert.Equal(new[] { "11111111 1 1", "11111111 3 1", "22222222 3 2", "33333333 2 3" },
                    Dt.Rows.Cast<DataRow>().Select(r => r["CerHRut"] + " " + r["CerHMes"] + " " + r["CerHNroCert"]));
                // A's January sums its two ledger rows: 100009 + 15000 = 115009 gross, 10001 +
                // 1500 = 11501 withheld, and 1500 + 0 of loan.
                DataRow Ene = Dt.Rows[0];
                Assert.Equal(new long[] { 115009, 11501, 1500 }, new[] { L(Ene, "CerHTasa10"), L(Ene, "CerHTasa10ret"), L(Ene, "CerPresSolidario") });
                // F(1) = 1 + 12 × 0.005 = 1.06, so the loan adjusts to 1500 × 1.06 = 1590.
                Assert.Equal(F(1), Convert.ToDouble(Ene["CerHFactor"]), 9);
                // 115009 × 1.06 = 121909.54 is rounded up, 11501 × 1.06 = 12191.06 down.
                Assert.Equal(new long[] { 121910, 12191, 1590 }, new[] { L(Ene, "CerHTasa10Ac"), L(Ene, "CerHTasa10retAc"), L(Ene, "CerPresSolidarioAc") });
                Assert.Equal("X", Ene["CerH01"]);
                Assert.Equal("", Ene["CerH03"]);
                Assert.Equal("1", Ene["CerHDv"]);
                // Row 2 is B's March: 50000 × F(3) = 50000 × 1.05 = 52500.
                Assert.Equal(52500, L(Dt.Rows[2], "CerHTasa10Ac"));
            }
        }

        [Fact]
        public void CertificadosDaUnaFilaPorProveedorYCertificadoSusMesesConResumen()
        {
            Entorno.Nuevo();
            Libro(2024);
            var C = Certificados(2024);
            // A's row adds January and March: 11501 + 20000 = 31501 withheld, adjusted 12191 +
            // 21000 = 33191. Loans are 1500 + 3000 = 4500, adjusted 1590 + 3150 = 4740.
            DataTable Res = C.Certificados().Tables["Resumen"];
            Assert.Equal(new[] { "11111111 1 Ana Pérez 315009 31501 33191 4500 4740", "22222222 2 Servicios SpA 50000 5000 5250 0 0", "33333333 3  80000 0 0 0 0" },
                Res.Rows.Cast<DataRow>().Select(r => string.Join(" ", r["RUT"], r["Cert"], r["NOMBRE"], r["Honorario"], r["Retencion"], r["RetencionAc"], r["PresSol"], r["PresSolAc"])));
            // CerHRut_ holds B before Certificado is asked for A, so the check below shows the
            // call leaves the property unchanged.
            C.CerHRut_ = 22222222;
            DataSet Ds = C.Certificado(false, 11111111);
            Assert.Equal(new[] { 1, 3 }, Ds.Tables["Detalle"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CerHMes"])));
            Assert.Equal("Ana Pérez", Ds.Tables["Detalle"].Rows[0]["CERNOMB"]);
            // The summary's CerHDv is DBNull, unlike the text "1" in the calculated rows.
            DataRow Sum = Ds.Tables["Resumen"].Rows.Cast<DataRow>().Single();
            Assert.Equal(new long[] { 315009, 33191, 4740 }, new[] { L(Sum, "CerHTasa10"), L(Sum, "CerHTasa10retAc"), L(Sum, "CerPresSolidarioAc") });
            Assert.Equal(DBNull.Value, Sum["CerHDv"]);
            Assert.Equal(22222222, C.CerHRut_); // restored
            // With true and 0, the detail covers all four provider-month rows.
            Assert.Equal(4, C.Certificado(true, 0).Tables["Detalle"].Rows.Count);
        }

        [Fact]
        public void ImpriCertiDaDoceMesesPorProveedorConElFactorDeCadaMes()
        {
            Entorno.Nuevo();
            Libro(2024);
            // RutRepLegal_ groups the number with n0 in the current culture, so the expected text
            // is formatted the same way.
            Entorno.Sql("INSERT INTO Empresas (EmRut,EmRepLegRut,EmRepLegDv) VALUES (76543210,12345678,'5')");
            var C = Certificados(2024);
            Assert.Equal(12345678L.ToString("n0") + "-5", C.RutRepLegal_);
            // 36 = 12 months × 3 providers; months with no certificate row are included.
            DataTable Dt = C.ImpriCerti(true).Tables["CTACTE"];
            Assert.Equal(36, Dt.Rows.Count);
            DataRow Ene = Dt.Select("CODEANA=11111111 AND CODEGLO='Enero'").Single();
            Assert.Equal(new long[] { 115009, 11501, 121910, 12191, 1 }, new[] { L(Ene, "CODEDEB"), L(Ene, "CODEHAB"), L(Ene, "SALDO"), L(Ene, "SALDOAC"), L(Ene, "CODENUM") });
            Assert.Equal("Ana Pérez", Ene["CODENOM"]);
            // A month without a certificate row carries the year's factor of that month (row 0 was never filled).
            DataRow May = Dt.Select("CODEANA=11111111 AND CODEGLO='Mayo'").Single();
            Assert.Equal(0, L(May, "CODEDEB"));
            // F(5) = 1 + 8 × 0.005 = 1.04, taken from the CORMONET record even though the month
            // has no row.
            Assert.Equal(F(5), (double)May["CODEDUF"], 9);
            C.CerHRut_ = 22222222;
            Assert.Equal(12, C.ImpriCerti(false).Tables["CTACTE"].Rows.Count);
        }

        [Fact]
        public void Dj1879UnaLineaPorProveedorConRetencionYElCampo18Desde2021()
        {
            Entorno.Nuevo();
            Libro(2020, 2024);
            // The expected path carries the year and 76543210, so the message check also pins the
            // file name.
            Func<int, string[]> Lineas = Año =>
            {
                string Salida = Certificados(Año).Genera1879();
                string Archivo = ClassParametros.CarpetaSistema + "\\Dj1879_" + Año + "_76543210.CSV";
                Assert.Equal("se genero archivo " + Archivo, Salida);
                return File.ReadAllLines(Archivo);
            };
            // C, with no withholding, is left out; field 18 (adjusted loan) only from 2021.
            Assert.Equal(new[] { "11111111;1;33191;;;X;;X;;;;;;;;;;;4740;1", "22222222;2;5250;;;;;X;;;;;;;;;;;0;2" }, Lineas(2024));
            // The earlier year's lines differ only by an empty field where the later year has the
            // adjusted loans 4740 and 0.
            Assert.Equal(new[] { "11111111;1;33191;;;X;;X;;;;;;;;;;;;1", "22222222;2;5250;;;;;X;;;;;;;;;;;;2" }, Lineas(2020));
        }

        [Fact]
        public void CuadraturaComparaCertificadosConFormulariosYResumen()
        {
            Entorno.Nuevo();
            Libro(2024);
            Entorno.Sql("INSERT INTO Ivas (IvaEmpresa,IvaAño,IvaMes,L0151,L0155) VALUES (76543210,2024,1,11501,1500)",
                "INSERT INTO Ivas (IvaEmpresa,IvaAño,IvaMes,L0151,L0155) VALUES (76543210,2024,3,25000,3000)",
                "INSERT INTO Ivas (IvaEmpresa,IvaAño,IvaMes,L0151,L0155) VALUES (99999999,2024,3,7,7)",
                "INSERT INTO RESUIVA (IVARUT,IVAMES,IVAAÑO,IVA151,IVA155) VALUES (76543210,1,2024,36000,4000)");
            DataTable Dt = Certificados(2024).Cuadratura();
            // For Retencion, SegIvas is 11501 + 25000 = 36501 without the 99999999 row, and
            // SegResIvas is RESUIVA's 36000. SinAct is 31501 + 5000 + 0 = 36501, Actual is 33191 +
            // 5250 = 38441, and HonSinActual is 115009 + 200000 + 50000 + 80000 = 445009.
            Assert.Equal(new[] { "Retencion 36501 36000 36501 38441 445009", "Prest.Solidario 4500 4000 4500 4740 0" },
                Dt.Rows.Cast<DataRow>().Select(r => string.Join(" ", r["Descripcion"], r["SegIvas"], r["SegResIvas"], r["SinAct"], r["Actual"], r["HonSinActual"])));
        }

        [Fact]
        public void UnAñoSinBoletasBorraElCalculoAnteriorYNoDaCertificados()
        {
            Entorno.Nuevo();
            Libro(2024);
            // This is a stored row for a year with no ledger rows. CalculoCert still returns true,
            // and RecuperaTodo then finds nothing.
            Entorno.Sql("INSERT INTO CertificadoHonorarios (CerHEmpresa,CerHAño,CerHMes,CerHRut,CerHTasa10ret,CerHTasa10retAc) VALUES (76543210,2023,5,11111111,900,900)");
            var C = Certificados(2023);
            Assert.Empty(C.RecuperaTodo().Rows);
            Assert.Empty(C.Certificados().Tables["Resumen"].Rows);
            // The path is cut from the message after its fixed prefix; the file exists and has no
            // lines.
            Assert.Empty(File.ReadAllLines(C.Genera1879().Substring("se genero archivo ".Length)));
            Assert.Equal(0, C.Cuadratura().Rows.Cast<DataRow>().Sum(r => L(r, "SinAct") + L(r, "Actual")));
        }
    }
}
