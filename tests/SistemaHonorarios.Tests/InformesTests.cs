/*
 * Checks the report layer at three levels: the Crystal report classes opened on their own, the
 * typed DataSetHonorarios schema and its row events, and every entry of the main window's Informes
 * menu. The last test seeds the working database through ClassBaseDatos.Graba and the dBase folder
 * through Dbf. It then clicks each menu item and reads the report's parameters or the grid's
 * DataTable to check what the program worked out.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class InformesTests
    {
        [Fact]
        public void UnInformeSeAbreYLlegaASusSeccionesYParametrosPorPosicion()
        {
            // The cached wrapper's CreateReport yields the typed report object whose sections and
            // parameters are read below.
            var CertH = (CrystalCertH)new CachedCrystalCertH().CreateReport();
            Assert.Equal(7, CertH.ReportDefinition.Sections.Count);
            Assert.Equal("GroupHeaderSection1", CertH.GroupHeaderSection1.Name);
            // Parameters are set by position here; index 3 of CrystalCertH is Parameter_Año, as
            // the next line checks.
            CertH.SetParameterValue(3, 2024);
            Assert.Equal(2024, CertH.Parameter_Año.CurrentValue);
            // The other certificate orders its parameters differently (Año first).
            var Hono = (CrystalCertifHono)new CachedCrystalCertifHono().CreateReport();
            Hono.SetParameterValue(0, 2023);
            Assert.Equal(2023, Hono.Parameter_Año.CurrentValue);
            // For these two reports only the names are checked, which shows the parameter fields
            // exist.
            var Sueldos = (CrystalCertSueldos)new CachedCrystalCertSueldos().CreateReport();
            Assert.Equal("TAnoAnt1", Sueldos.Parameter_TAnoAnt1.Name);
            Assert.Equal("RutRepLegal", Sueldos.Parameter_RutRepLegal.Name);
            Assert.Equal("Periodo", ((CrystalBoletasPorCliente)new CachedCrystalBoletasPorCliente().CreateReport()).Parameter_Periodo.Name);
        }

        [Fact]
        public void ElDataSetTieneSusDosTablasYGuardaLasFilas()
        {
            var Ds = new DataSetHonorarios();
            Assert.Equal(new[] { "CertificadoHonorarios", "Certisue" }, Ds.Tables.Cast<DataTable>().Select(t => t.TableName).ToArray());
            // The tables have 42 and 44 columns; AddCertificadoHonorariosRow below takes its 42
            // values in column order.
            Assert.Equal(42, Ds.CertificadoHonorarios.Columns.Count);
            Assert.Equal(44, Ds.Certisue.Columns.Count);
            DataSetHonorarios.CertificadoHonorariosRowChangeEvent Cambio = null;
            // Keeps the event args, so the row action can be checked after the add.
            Ds.CertificadoHonorarios.CertificadoHonorariosRowChanging += (s, e) => Cambio = e;
            Ds.CertificadoHonorarios.AddCertificadoHonorariosRow(76543210, 2024, 3, 12345678, "5", 100000, 0, 0, 13750, 0, 0, 1500, 1.05,
                105000, 0, 0, 14438, 0, 0, 1575, "", "", "X", "", "", "", "", "", "", "", "", "", 0, 0, 0, 0, 0, 0, 0, 0, 0, 7);
            DataRow Fila = Ds.CertificadoHonorarios[0];
            // Assert.Equal on object also compares types: CerHRut comes back as double,
            // CerHTasa10ret and CerHNroCert as decimal, and CerHFactor as double.
            Assert.Equal(12345678.0, Fila["CerHRut"]);
            Assert.Equal(13750m, Fila["CerHTasa10ret"]);
            Assert.Equal(1.05, Fila["CerHFactor"]);
            Assert.Equal("X", Fila["CerH03"]);
            Assert.Equal(7m, Fila["CerHNroCert"]);
            Assert.Equal(DataRowAction.Add, Cambio.Action);
        }

        [Fact]
        public void CadaInformeSeArmaDesdeLaVentana()
        {
            Entorno.Nuevo();
            // Seeds two clients and the company, whose legal representative is 11111111-1. It adds
            // three ledger rows (two for 12345678, one for 7654321) and one fee certificate. It
            // also adds three Certisue rows, of which only one is 12345678 in 2024.
            foreach (string Orden in new[] {
                "INSERT INTO Clientes (CRut,CDv,CNombreRs,CApPaterno,CApMaterno) VALUES (12345678,'5','Juan','Perez','Soto')",
                "INSERT INTO Empresas (EmRut,EmDv,EmNombreRs,EmRepLegRut,EmRepLegDv) VALUES (76543210,'3','Cliente de Prueba',11111111,'1')",
                "INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio,REBRUTO,RERETEN,REAPAGO) VALUES (2024,1,12345678,1,100000,13750,86250)",
                "INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio,REBRUTO,RERETEN,REAPAGO) VALUES (2024,2,12345678,2,50000,6875,43125)",
                "INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio,REBRUTO,RERETEN,REAPAGO) VALUES (2024,1,7654321,3,20000,2750,17250)",
                "INSERT INTO CertificadoHonorarios (CerHEmpresa,CerHAño,CerHMes,CerHRut,CerHDv,CerHTasa10,CerHTasa10ret,CerHFactor,CerHNroCert) VALUES (76543210,2024,1,12345678,'5',100000,13750,1.05,1)",
                "INSERT INTO Clientes (CRut,CNombreRs,CApPaterno) VALUES (11111111,'Rosa','Vera')",
                "INSERT INTO Certisue (CerCliente,CerEmpresa,CerAño,CerRut,CerMes,CerBruto,CerNroCert) VALUES (1,76543210,2024,12345678,12,500000,3)",
                "INSERT INTO Certisue (CerCliente,CerEmpresa,CerAño,CerRut,CerMes,CerBruto) VALUES (1,76543210,2024,7654321,12,300000)",
                "INSERT INTO Certisue (CerCliente,CerEmpresa,CerAño,CerRut,CerMes,CerBruto) VALUES (1,76543210,2023,12345678,12,400000)",
                "INSERT INTO PROVEED (MAEPRUT,MAEPDIR,MAEPCOM) VALUES (12345678,'Los Olmos 5','Maipu')" })
                Assert.True(new ClassBaseDatos().Graba(Orden), Orden + ": " + ClassParametros.Mensaje);
            // With no rows, CORMONET.DBF holds only its header.
            Dbf.Cormonet();
            // A December 2024 worker record for 12345678 under the company.
            Assert.True(new ClassPersonalW(76543210, "12", "2024") { P_Rut = 12345678, P_Nombres = "Juan", P_ApPaterno = "Perez", P_ApMaterno = "Soto" }.Graba());
            // MAEP_10.DBF gives the company address AV. MATTA 100, SANTIAGO, which the salary
            // certificate reads.
            Dbf.Escribe(System.IO.Path.Combine(Entorno.CarpetaDbf, "MAEP_10.DBF"), new[] { "MAEPRUT,N,9", "MAEPDIR,C,40", "MAEPNUM,C,10", "MAEPCOM,C,20" },
                new object[] { 76543210, "AV. MATTA", "100", "SANTIAGO" });
            using (var Ventana = new FormPrincipal())
            {
                // Finds the menu by its text including the & access-key marker and clicks the
                // entry. It requires an empty status bar before handing back the report the window
                // built, since errors are reported there.
                Func<string, ReportClass> Informe = Texto =>
                {
                    Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "I&nformes")
                        .DropDownItems.OfType<ToolStripItem>().First(i => i.Text == Texto).PerformClick();
                    Assert.Equal("", Ventana.Estado.Text);
                    return Ventana.Reporte;
                };
                Func<DataTable> Grilla = () => (DataTable)Ventana.Grilla.DataSource;

                var CertH = (CrystalCertH)Informe("&Certificados de honorarios");
                Assert.Equal("Cliente de Prueba Ltda", CertH.Parameter_Rs.CurrentValue);
                Assert.Equal(2024, CertH.Parameter_Año.CurrentValue);
                Assert.EndsWith("-1", (string)CertH.Parameter_Rlegal.CurrentValue);
                // The grid has twelve rows; the one found by the month name Enero carries 13750,
                // the withholding seeded for January.
                Assert.Equal(12, Grilla().Rows.Count);
                Assert.Equal(13750L, Grilla().Select("CODEGLO='Enero'")[0]["CODEHAB"]);

                var Hono = (CrystalCertifHono)Informe("Certificados de honorarios (&formato 2)");
                Assert.Equal(2024, Hono.Parameter_Año.CurrentValue);

                // From here on, every question the window asks is answered with 12345678, the
                // worker whose certificates and receipts are listed.
                Ventana.Pregunta = (Titulo, Valor) => "12345678";
                var Sueldos = (CrystalCertSueldos)Informe("Certificados de &sueldos");
                var Certisue = ((DataSetHonorarios)Sueldos.DataSource).Certisue;
                // Of the three Certisue rows, only the one for 12345678 in 2024 reaches the
                // report.
                Assert.Single(Certisue.Rows);
                Assert.Equal(500000m, Certisue[0]["CerBruto"]);
                Assert.Equal(2024, Sueldos.Parameter_Ano.CurrentValue);
                // The address joins MAEPDIR and MAEPNUM, and NroCerti 3 comes from CerNroCert.
                // Rosa Vera is the Clientes row for 11111111, the company's EmRepLegRut. Ruts use
                // n0 grouping, which follows the current culture, plus the check digit.
                Assert.Equal(new object[] { "AV. MATTA 100", "SANTIAGO", 3m, "Juan Perez Soto", 12345678.ToString("n0") + "-5", "Rosa Vera", 11111111.ToString("n0") + "-1" },
                    new[] { Sueldos.Parameter_Dire, Sueldos.Parameter_Comuna, Sueldos.Parameter_NroCerti, Sueldos.Parameter_Nombre, Sueldos.Parameter_RutEmpl,
                        Sueldos.Parameter_RepLegal, Sueldos.Parameter_RutRepLegal }.Select(p => p.CurrentValue));

                var Libro = (Crystallh)Informe("&Libro de honorarios");
                // All three ledger rows of 2024 appear, for both providers.
                Assert.Equal(3, ((DataTable)Libro.DataSource).Rows.Count);

                var Boletas = (CrystalBoletasPorCliente)Informe("&Boletas por cliente");
                // Pregunta still answers 12345678, so only that provider's receipts of 100000 and
                // 50000 are listed; the address parameters come from the PROVEED row inserted into
                // the working database.
                Assert.Equal(new[] { "100000", "50000" }, Grilla().Rows.Cast<DataRow>().Select(r => r["REBRUTO"].ToString()).ToArray());
                Assert.Equal("Juan Perez Soto", Boletas.Parameter_Rs.CurrentValue);
                Assert.EndsWith("-5", (string)Boletas.Parameter_Rut.CurrentValue);
                Assert.Equal(new object[] { "Los Olmos 5", "Maipu" }, new[] { Boletas.Parameter_Dire.CurrentValue, Boletas.Parameter_Comuna.CurrentValue });
            }
        }
    }
}
