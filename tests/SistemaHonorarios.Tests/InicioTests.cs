/*
 * Checks the program's start and its main window. Startup must leave every expected table with all
 * its fields, and each menu level must have distinct access keys. The grid must cope with narrower
 * tables after being scrolled to the far right of a wide one. Escape in the question dialog must
 * make Pregunta return null.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SistemaHonorarios.Tests
{
    public class InicioTests
    {
        [Fact]
        public void ElInicioDejaTodasLasTablasConSusCampos()
        {
            Entorno.Nuevo();
            var Bd = new ClassBaseDatos();
            DataTable Tablas = Bd.TablasBaseDatos(false);
            Assert.NotEmpty(ClassBaseDatos.CamposTablas);
            foreach (string Tabla in ClassBaseDatos.CamposTablas.Keys)
            {
                // TablasBaseDatos is read once and each table name of CamposTablas is looked up in
                // it; a failure names the table.
                Assert.True(Bd.SiExisteTabla(Tabla, Tablas), Tabla);
                Assert.False(Bd.SiFaltanCampos(Tabla), Tabla);
            }
        }

        [Fact]
        public void CadaMenuTieneSuTeclaLaGrillaDesplazadaCambiaDeTablaYEscapeCancela()
        {
            Entorno.Nuevo();
            using (var Ventana = new FormPrincipal())
            {
                Action<ToolStripItemCollection> Teclas = null;
                Teclas = Items =>
                {
                    var Menus = Items.OfType<ToolStripMenuItem>().ToList();
                    // Among sibling menu items the letter after & must differ, ignoring case; a
                    // text without & gives IndexOf −1, so its first letter is used.
                    Assert.Equal(Menus.Count, Menus.Select(m => char.ToUpper(m.Text[m.Text.IndexOf('&') + 1])).Distinct().Count());
                    // Recurses into each drop-down, so every submenu level is checked on its own.
                    Menus.ForEach(m => Teclas(m.DropDownItems));
                };
                Teclas(Ventana.Menu.Items);

                // A wide result scrolled to its right end, then narrower ones.
                Ventana.Show();
                Func<int, DataTable> Tabla = Columnas =>
                {
                    var Dt = new DataTable();
                    for (int i = 0; i < Columnas; i++) Dt.Columns.Add("C" + i);
                    Dt.Rows.Add(Dt.NewRow());
                    return Dt;
                };
                Ventana.MuestraTabla(Tabla(40));
                Application.DoEvents();
                var Barra = Ventana.Grilla.Controls.OfType<HScrollBar>().First();
                // OnScroll is protected, so reflection raises a thumb move to Maximum, the right
                // end of the 40 columns; with no assertion here, the calls after it only need not
                // to throw.
                typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Barra, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, Barra.Maximum) });
                Application.DoEvents();
                Ventana.MuestraTabla(Tabla(3));
                Application.DoEvents();
                Ventana.MuestraTabla(Tabla(1));
                Application.DoEvents();

                // Escape in the question dialog, as the message loop hands it on: the dialog gives null.
                var Reloj = new Timer { Interval = 100 };
                // A Forms timer ticks on the UI thread, so it runs inside the modal loop of the
                // dialog Pregunta opens below, about 100 ms after the call starts.
                Reloj.Tick += (s, e) =>
                {
                    // Stopping first makes the handler run once.
                    Reloj.Stop();
                    Form Dialogo = Application.OpenForms.Cast<Form>().First(f => f != Ventana);
                    TextBox Caja = Dialogo.Controls.OfType<TextBox>().First();
                    // 0x100 is WM_KEYDOWN; PreProcessMessage lets the dialog handle Escape as its
                    // message loop would. If the dialog does not handle it, the dialog is closed
                    // with OK so the test ends instead of hanging.
                    Message Tecla = Message.Create(Caja.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
                    if (!Caja.PreProcessMessage(ref Tecla))
                        Dialogo.DialogResult = DialogResult.OK;
                };
                Reloj.Start();
                Assert.Null(Ventana.Pregunta("¿Seguro?", "N"));
            }
        }
    }
}
