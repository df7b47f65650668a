using System.Data;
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
    }
}
