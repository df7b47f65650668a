/*
 * Tests the monetary-correction factors kept by ClassCorMon, whose Factores_ after Recupera is
 * indexed [stored month, column], with column 13 holding Capital Inicial. Planilla writes a
 * minimal xlsx that the window's Importar planilla SII item loads. Other tests edit the transposed
 * grid from TablaDtg and save it with Graba, save or drop one month with GrabaLinea and Elimina,
 * and run Calcular on an amount the window asks for. They also read factors from CORMONET.DBF,
 * including through ClassBaseDatos.Reajuste. Ventana.Pregunta is replaced with a lambda that
 * answers the window's questions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class CorreccionTests
    {
        /// <summary>
        /// A .xlsx written by hand (the least OpenXML package), one sheet "Hoja1"; texts inline.
        /// </summary>
        static string Planilla(IEnumerable<object[]> Filas)
        {
            // The workbook goes to Entorno.Carpeta, and File.Create overwrites an earlier one.
            string N = "http://schemas.openxmlformats.org/", Archivo = Path.Combine(Entorno.Carpeta, "Factores.xlsx");
            var Hoja = new StringBuilder();
            foreach (var Fila in Filas)
                Hoja.Append("<row>" + string.Concat(Fila.Select(v => v is string ? "<c t=\"inlineStr\"><is><t>" + v + "</t></is></c>"
                    : "<c><v>" + Convert.ToString(v, CultureInfo.InvariantCulture) + "</v></c>")) + "</row>");
            // ZipArchive owns the FileStream and closes it when disposed, completing the package
            // before the path is returned.
            using (var Zip = new ZipArchive(File.Create(Archivo), ZipArchiveMode.Create))
            {
                // Each entry's writer is disposed before the next entry is created, since Create
                // mode allows only one open entry stream at a time.
                Action<string, string> Parte = (Nombre, Texto) => { using (var W = new StreamWriter(Zip.CreateEntry(Nombre).Open())) W.Write(Texto); };
                // Rel stops inside the Type attribute; each use appends the relationship kind and
                // its target.
                string Rel = "<Relationships xmlns=\"" + N + "package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + N + "officeDocument/2006/relationships/";
                Parte("[Content_Types].xml", "<Types xmlns=\"" + N + "package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                Parte("_rels/.rels", Rel + "officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                // Hoja1 is the sheet name the import test answers when asked for the sheet.
                Parte("xl/workbook.xml", "<workbook xmlns=\"" + N + "spreadsheetml/2006/main\" xmlns:r=\"" + N + "officeDocument/2006/relationships\"><sheets><sheet name=\"Hoja1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Parte("xl/_rels/workbook.xml.rels", Rel + "worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Parte("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + N + "spreadsheetml/2006/main\"><sheetData>" + Hoja + "</sheetData></worksheet>");
            }
            return Archivo;
        }

        /// <summary>
        /// Sheet value of row k (0 Capital Inicial, 1..12 Enero..Diciembre) in column m (Ene..Dic).
        /// </summary>
        static double F(int k, int m) => k == 0 ? 2 + m / 1000.0 : 1 + k / 100.0 + m / 1000.0;

        static ToolStripItem Item(FormPrincipal Ventana, string Texto) =>
            Ventana.Menu.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Corrección monetaria").DropDownItems.OfType<ToolStripItem>().First(i => i.Text == Texto);

        [Fact]
        public void LaPlanillaDelSiiSeImportaATablaCmYSeMuestraTranspuesta()
        {
            Entorno.Nuevo();
            string[] Nombres = { "Capital Inicial", "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
            var Filas = new List<object[]> { new object[] { "Mes", "Ene", "Feb", "Mar", "Abr", "May", "Jun", "Jul", "Ago", "Sep", "Oct", "Nov", "Dic" } };
            // F(k, m) makes each value show its row and column: F(1, 2) = 1 + 0.01 + 0.002 =
            // 1.012, and F(0, 2) = 2 + 0.002 = 2.002.
            for (int k = 0; k <= 12; k++)
                if (k != 3) // the sheet lacks Marzo
                    Filas.Add(new object[] { Nombres[k] }.Concat(Enumerable.Range(1, 12).Select(m => (object)F(k, m))).ToArray());
            string Archivo = Planilla(Filas);
            using (var Ventana = new FormPrincipal())
            {
                // Asked for Hoja, the lambda gives the sheet name; any other question gets the
                // workbook path.
                Ventana.Pregunta = (Titulo, Valor) => Titulo == "Hoja" ? "Hoja1" : Archivo;
                Item(Ventana, "&Importar planilla SII").PerformClick();
                Assert.Equal("", Ventana.Estado.Text);
                // Stored row Mes=m holds sheet column m: MesNN from sheet row NN, Mes13 from Capital Inicial.
                var Leido = new ClassCorMon(false) { Ano_ = 2024 };
                Assert.Equal(12, Leido.Recupera().Rows.Count);
                Assert.Equal(F(1, 2), Leido.Factores_[2, 1], 9);
                Assert.Equal(F(12, 2), Leido.Factores_[2, 12], 9);
                Assert.Equal(F(0, 2), Leido.Factores_[2, 13], 9);
                // This is sheet row Abril in column Nov: F(4, 11) = 1 + 0.04 + 0.011 = 1.051,
                // stored in month 11, column 4.
                Assert.Equal(F(4, 11), Leido.Factores_[11, 4], 9);
                Assert.Equal(0, Leido.Factores_[4, 3]); // Marzo, lacking, is 0 in every month, not the previous month's value
                // The grid shows the sheet again: row Cod k, column MesNN; Kp (Cod 0) is Capital Inicial.
                var Grilla = (DataTable)Ventana.Grilla.DataSource;
                Assert.Equal(F(1, 2), (double)Grilla.Select("Cod=1")[0]["Mes02"], 9);
                Assert.Equal(F(0, 7), (double)Grilla.Select("Cod=0")[0]["Mes07"], 9);
                Assert.Equal(0, (double)Grilla.Select("Cod=3")[0]["Mes07"]);
            }
        }

        [Fact]
        public void LaGrillaSeGrabaTranspuestaYUnMesSeGrabaOElimina()
        {
            Entorno.Nuevo();
            var Cm = new ClassCorMon(false) { Ano_ = 2024 };
            // TablaDtg gives 13 rows, Cod 0 to 12, even with nothing stored for the year.
            DataTable Grilla = Cm.TablaDtg();
            Assert.Equal(13, Grilla.Rows.Count);
            Grilla.Select("Cod=0")[0]["Mes05"] = 1.5;  // Kp: Mes13 of stored month 5
            Grilla.Select("Cod=7")[0]["Mes05"] = 1.07; // Mes07 of stored month 5
            // Graba writes all twelve stored months although only month 5 got values, as the 12
            // rows read back show.
            Assert.True(Cm.Graba());
            var Leido = new ClassCorMon(false) { Ano_ = 2024 };
            Assert.Equal(12, Leido.Recupera().Rows.Count);
            Assert.Equal(1.5, Leido.Factores_[5, 13], 9);
            Assert.Equal(1.07, Leido.Factores_[5, 7], 9);
            // [7, 5] staying 0 shows that the grid's Cod 7, Mes05 cell went to month 5, column 7,
            // not the other way round.
            Assert.Equal(0, Leido.Factores_[7, 5]);
            // One month from the fields: GrabaLinea updates its row, Elimina takes one row out.
            Cm.Mes_ = 5;
            Cm.Mes07_ = 1.2;
            // GrabaLinea rewrites month 5 from this object's fields. Mes07 becomes 1.2, and the
            // 1.5 put in Mes13 through the grid reads back as 0.
            Assert.True(Cm.GrabaLinea());
            Cm.Mes_ = 6;
            Assert.True(Cm.Elimina());
            Assert.Equal(11, Leido.Recupera().Rows.Count);
            Assert.Equal(1.2, Leido.Factores_[5, 7], 9);
            Assert.Equal(0, Leido.Factores_[5, 13]);
            Assert.Empty(Leido.DtCmAño_.Select("Mes=6"));
        }

        [Fact]
        public void CalcularDaFactorPorcentajeYValorReajustadoDelAño()
        {
            Entorno.Nuevo();
            // Only December's row gets factors: 1.035 in column 3 and 1.1 in column 13.
            Assert.True(new ClassCorMon(false) { Ano_ = 2024, Mes_ = 12, Mes03_ = 1.035, Mes13_ = 1.1 }.GrabaLinea());
            using (var Ventana = new FormPrincipal())
            {
                // Every question gets 1000, the amount Calcular adjusts.
                Ventana.Pregunta = (Titulo, Valor) => "1000";
                Item(Ventana, "&Calcular").PerformClick();
                Assert.Equal("", Ventana.Estado.Text);
                var Dt = (DataTable)Ventana.Grilla.DataSource;
                Assert.Equal(13, Dt.Rows.Count);
                DataRow Marzo = Dt.Select("MesBuscado=3")[0];
                // Porcentaje is (1.035 − 1) × 100 = 3.5, FactorDecimal is 1.035 − 1 = 0.035, and
                // ValorReajustado is 1000 × 1.035 = 1035.
                Assert.Equal(1.035, (double)Marzo["Factor"], 9);
                Assert.Equal(3.5, (double)Marzo["Porcentaje"], 9);
                Assert.Equal(0.035, (double)Marzo["FactorDecimal"], 9);
                Assert.Equal(1035, (double)Marzo["ValorReajustado"], 9);
                // Column 13 gives 1000 × 1.1 = 1100.
                Assert.Equal(1100, (double)Dt.Select("MesBuscado=13")[0]["ValorReajustado"], 9);
                Assert.Equal(0, (double)Dt.Select("MesBuscado=4")[0]["ValorReajustado"]); // no factor: 0, not the value
            }
        }

        [Fact]
        public void ConDbfLeeCormonetYLlenaClaseDbfTomaSusFactores()
        {
            Entorno.Nuevo();
            // One record for the year with CORMES 12: 1.05 in column 3, 1.2 in column 13 and 0
            // elsewhere.
            Dbf.Cormonet(new object[] { 2024, 12 }.Concat(Enumerable.Range(1, 13).Select(m => (object)(m == 3 ? 1.05 : m == 13 ? 1.2 : 0))).ToArray());
            var Cm = new ClassCorMon(true) { Ano_ = 2024 };
            Cm.Recupera();
            Assert.Equal(1.05, Cm.Factores_[12, 3], 9);
            // Factor takes month, year and column as text and returns the same value as
            // Factores_[12, 3].
            Assert.Equal(1.05, Cm.Factor("12", "2024", "3"), 9);
            // LlenaClaseDbf copies those factors into the MesNN properties, and column 4 stays 0.
            Cm.LlenaClaseDbf();
            Assert.Equal(1.05, Cm.Mes03_, 9);
            Assert.Equal(1.2, Cm.Mes13_, 9);
            Assert.Equal(0, Cm.Mes04_);
        }

        [Fact]
        public void ReajusteAplicaElFactorDeCormonetDelMes()
        {
            Entorno.Nuevo();
            // Written field by field with only columns 3 and 13: two records of the same year, for
            // CORMES 12 and 11.
            Dbf.Escribe(Path.Combine(Entorno.CarpetaDbf, "CORMONET.DBF"), new[] { "CORANO,N,4", "CORMES,N,2", "COMES3,N,8,4", "COMES13,N,8,4" },
                new object[] { 2024, 12, 1.05, 1.2 }, new object[] { 2024, 11, 1.04, 1.1 });
            var Bd = new ClassBaseDatos();
            // The date falls in month 3 and gets 1000 × 1.05 = 1050. That is the column-3 factor
            // of the CORMES 12 record, not the 1.04 of CORMES 11.
            Assert.Equal(1050, Bd.Reajuste(1000, new DateTime(2024, 3, 15)));
            Assert.Equal(1000, Bd.Reajuste(1000, new DateTime(2023, 3, 15))); // a year without factors leaves it
        }
    }
}
