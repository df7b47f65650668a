/*
 * Tests the monthly VAT summary ClassResuIva, its two comparisons and the provider master
 * ClassProveed. Resumen builds a summary for the configured client and a given month. Libro seeds
 * a March fee ledger and correction factors, and Menu clicks an IVA menu entry and returns the
 * grid's table. The comparison tests then check monthly and total differences, where DMES 99 is
 * the total row.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class IvaTests
    {
        /// <summary>
        /// The summary is keyed by the configured client, the year and the month; the amounts are
        /// set by each test.
        /// </summary>
        static ClassResuIva Resumen(int Año, int Mes) =>
            new ClassResuIva { IVARUT_ = ClassParametros.RutCliente, IVAAÑO_ = Año, IVAMES_ = Mes };

        static DataTable Menu(string Texto)
        {
            using (var Ventana = new FormPrincipal())
            {
                // The window is disposed on return, but the DataTable it showed stays readable.
                Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&IVA").DropDownItems.OfType<ToolStripItem>().First(i => i.Text == Texto).PerformClick();
                Assert.Equal("", Ventana.Estado.Text);
                return (DataTable)Ventana.Grilla.DataSource;
            }
        }

        /// <summary>
        /// Fee ledger of 2024: March 100000 withheld and 20000 loan in two rows, none in April;
        /// CORMONET.DBF gives March a factor of 1.05 to December.
        /// </summary>
        static void Libro()
        {
            Entorno.Sql("INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio,REFECHA,REBRUTO,RERETEN,REPRESTAMO,REAPAGO) VALUES (2024,3,11111111,1,#2024-03-10#,600000,60000,15000,525000)",
                "INSERT INTO LibroHonorarios (REANO,REMES,RERUTPRO,FacFolio,REFECHA,REBRUTO,RERETEN,REPRESTAMO,REAPAGO) VALUES (2024,3,22222222,2,#2024-03-20#,400000,40000,5000,355000)");
            // One CORMONET row for year 2024 and month 12, with COMES3 = 1.05 and every other
            // factor 1.
            Dbf.Cormonet(new object[] { 2024, 12 }.Concat(Enumerable.Range(1, 13).Select(m => (object)(m == 3 ? 1.05 : 1))).ToArray());
        }

        [Fact]
        public void ElResumenMensualSeGrabaRecuperaYElimina()
        {
            Entorno.Nuevo();
            var Iva = Resumen(2024, 3);
            Iva.IVA151_ = 1000;
            Iva.IVA155_ = 30;
            Assert.True(Iva.Graba()); // insert
            Iva.IVA151_ = 1500;
            Assert.True(Iva.Graba()); // update of the same month
            // Changing the month and saving again adds a second summary, for January.
            Iva.IVAMES_ = 1;
            Assert.True(Iva.Graba());
            var Leido = Resumen(2024, 3);
            Leido.Recupera();
            Assert.Equal(1500, Leido.IVA151_);
            Assert.Equal(30, Leido.IVA155_);
            DataTable Año = Leido.DatosAño();
            Assert.Equal("IVAMES", Año.Columns[0].ColumnName);
            // DatosAño lists only the saved months, in order: 1 and 3.
            Assert.Equal(new[] { 1, 3 }, Año.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IVAMES"])));
            Assert.True(Leido.Elimina());
            Leido.Recupera();
            Assert.Equal(0, Leido.IVA151_); // the deleted month reads 0
            Leido.RecuperaAño();
            // After March is deleted, the year holds only January.
            Assert.Single(Leido.DtIvas_.Rows);
            Leido.IVAAÑO_ = 2023;
            Assert.Empty(Leido.DatosAño().Rows); // a year with no summary rows
        }

        [Fact]
        public void CompararConElLibroDaLosDoceMesesYElTotal()
        {
            Entorno.Nuevo();
            Libro();
            var Iva = Resumen(2024, 3);
            Iva.IVA151_ = 90000;
            Iva.IVA155_ = 20000;
            Iva.Graba();
            Iva.IVAMES_ = 4; // a month with no ledger rows
            Iva.IVA151_ = 5000;
            Iva.IVA155_ = 0;
            Iva.Graba();
            DataTable Dt = Menu("&Comparar con libro de honorarios");
            // Twelve months plus the total row DMES=99.
            Assert.Equal(13, Dt.Rows.Count);
            Func<int, string, object> V = (Mes, Col) => Dt.Select("DMES=" + Mes)[0][Col];
            // March: the summary's 90000 against ledger withholdings of 60000 + 40000 = 100000
            // gives −10000, and the adjusted figure is 100000 × 1.05 = 105000. Loans of 15000 +
            // 5000 = 20000 match the summary.
            Assert.Equal(new object[] { 90000L, 100000L, -10000L, 105000L, 20000L, 20000L, 0L },
                new[] { "D151I", "D151", "D151D", "D151A", "D155I", "D155", "D155D" }.Select(c => V(3, c)));
            Assert.Equal(new object[] { 5000L, 0L, 5000L, 0L }, new[] { "D151I", "D151", "D151D", "D151A" }.Select(c => V(4, c)));
            // May has no summary row, so the summary column is DBNull, yet its difference is 0
            // because the ledger is 0 too.
            Assert.Equal(DBNull.Value, V(5, "D151I"));
            Assert.Equal(0L, V(5, "D151D"));
            // Totals: 90000 + 5000 = 95000 against 100000 gives −5000.
            Assert.Equal(new object[] { 95000L, 100000L, -5000L, 105000L, 20000L }, new[] { "D151I", "D151", "D151D", "D151A", "D155" }.Select(c => V(99, c)));
        }

        [Fact]
        public void CompararUnAñoSinResumenDejaLaDiferenciaContraElLibro()
        {
            Entorno.Nuevo();
            Libro();
            // Called directly with false and with no summary saved for 2024, so each difference is
            // 0 minus the ledger figure.
            DataTable Dt = Resumen(2024, 1).ComparaLibros(false);
            DataRow Marzo = Dt.Select("DMES=3")[0], Total = Dt.Select("DMES=99")[0];
            Assert.Equal(-100000L, Marzo["D151D"]);
            Assert.Equal(-20000L, Marzo["D155D"]);
            Assert.Equal(-100000L, Total["D151D"]);
            // With no summaries, the total of the summary column stays DBNull.
            Assert.Equal(DBNull.Value, Total["D151I"]);
        }

        [Fact]
        public void LaCuadraturaComparaCadaCodigoConLosFormulariosMesAMes()
        {
            Entorno.Nuevo();
            var Iva = Resumen(2024, 3);
            Iva.IVA151_ = 90000;
            Iva.IVA538_ = 7;
            Iva.Graba();
            // Ivas rows are form figures per company, year and month; the last one belongs to
            // another company and must not count.
            Entorno.Sql("INSERT INTO Ivas (IvaEmpresa,IvaAño,IvaMes,L0151,L0538) VALUES (76543210,2024,3,100000,7)",
                "INSERT INTO Ivas (IvaEmpresa,IvaAño,IvaMes,L0155) VALUES (76543210,2024,5,300)",
                "INSERT INTO Ivas (IvaEmpresa,IvaAño,IvaMes,L0155) VALUES (99999999,2024,5,111)"); // another company
            DataTable Dt = Menu("C&uadratura con formularios");
            Assert.Equal(13, Dt.Rows.Count);
            Func<int, string, object> V = (Mes, Col) => Dt.Select("DMES=" + Mes)[0][Col];
            Assert.Equal(new object[] { 90000L, 100000L, -10000L, 7L, 7L, 0L }, new[] { "D151I", "D151", "D151D", "D538I", "D538", "D538D" }.Select(c => V(3, c)));
            // Unlike the ledger comparison, a month with no summary reads 0 here, not DBNull.
            Assert.Equal(new object[] { 0L, 300L, -300L }, new[] { "D155I", "D155", "D155D" }.Select(c => V(5, c))); // no summary row in May
            // Totals are −10000 from March and −300 from May; the other company's 111 is not in
            // D155D.
            Assert.Equal(new object[] { -10000L, -300L, 0L }, new[] { "D151D", "D155D", "D142D" }.Select(c => V(99, c)));
        }

        [Fact]
        public void LosProveedoresSeGrabanYRecuperanConDigitoYApellido()
        {
            Entorno.Nuevo();
            var Prov = new ClassProveed { MAEPRUT_ = 22222222, MAEPDIV_ = "2", MAEPRAS_ = "Beta", MAEPCIU_ = "Talca" };
            Assert.True(Prov.Graba()); // insert
            Prov.MAEPRAS_ = "Beta Ltda";
            Assert.True(Prov.Graba()); // update
            Assert.True(new ClassProveed { MAEPRUT_ = 11111111, MAEPRAS_ = "Alfa" }.Graba());
            var Leido = new ClassProveed { MAEPRUT_ = 22222222 };
            Leido.RecuperaDatos();
            Assert.Equal("Beta Ltda", Leido.MAEPRAS_);
            Assert.Equal("Talca", Leido.MAEPCIU_);
            Leido.MAEPAPE_ = "Pérez";
            Assert.True(Leido.Graba()); // Recuperar then Grabar keeps the check digit
            DataTable Todos = Leido.RecuperaTodos();
            // Alfa comes first though it was saved second, and row 1 keeps both the check digit 2
            // and the surname added after reading.
            Assert.Equal(new[] { "Alfa", "Beta Ltda" }, Todos.Rows.Cast<DataRow>().Select(r => r["MAEPRAS"].ToString()));
            Assert.Equal(new object[] { "2", "Pérez" }, new[] { "MAEPDIV", "MAEPAPE" }.Select(c => Todos.Rows[1][c]));
        }
    }
}
