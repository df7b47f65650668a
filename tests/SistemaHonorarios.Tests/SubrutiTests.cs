using Xunit;

namespace SistemaHonorarios.Tests
{
    public class SubrutiTests
    {
        [Fact]
        public void ValidaRutPorModulo11()
        {
            var Sub = new Subruti();
            Assert.Equal("K", Sub.validarut(10000013));
        }
    }
}
