using System.Data;
using System.Linq;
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
                Assert.True(Bd.SiExisteTabla(Tabla, Tablas), Tabla);
                Assert.False(Bd.SiFaltanCampos(Tabla), Tabla);
            }
        }

        [Fact]
        public void LaVentanaPrincipalTieneMenusConTeclaDeAcceso()
        {
            Entorno.Nuevo();
            using (var Ventana = new FormPrincipal())
            {
                var Menus = Ventana.Menu.Items.OfType<ToolStripMenuItem>().ToList();
                Assert.NotEmpty(Menus);
                foreach (var Menu in Menus)
                {
                    Assert.Contains("&", Menu.Text);
                    Assert.NotEmpty(Menu.DropDownItems);
                    foreach (ToolStripItem Item in Menu.DropDownItems)
                        Assert.Contains("&", Item.Text);
                }
            }
        }
    }
}
