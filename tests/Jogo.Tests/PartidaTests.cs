using Xunit;

namespace Jogo.Tests
{
    public class PartidaTests
    {
        [Fact]
        public void LadoCertoPontuaELadoErradoEncerra()
        {
            using var s = new Sessao().NoMenu().NaFase();
            Assert.Equal("Porto", s.Cena);
            s.Acertar(3);
            Assert.Contains("acertos: 3", s.Tela);
            s.Errar();
            Assert.Contains("textoResultados: Wrong side", s.Tela);
            Assert.Contains("pontosFinal: 3", s.Tela);
        }
    }
}
