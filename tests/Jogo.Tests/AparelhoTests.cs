/*
 * Drives whole game sessions through Sessao, sending commands with Executar and reading the screen
 * text (Tela) and console output (Saida). The tests check frame rate and screenshot capture, a
 * mirrored camera, the night version of the Militar level, analytics events and the language of
 * the texts. Each session lives in a using block. Options such as language, store or an antes
 * action that prepares saved data go to the constructor.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Jogo.Tests
{
    public class AparelhoTests
    {
        [Fact]
        public void ContadorDeQuadrosCapturaEmAltaResolucaoECameraEspelhada()
        {
            using var s = new Sessao().NoMenu().NaFase();
            Assert.InRange(s.Numero("fps"), 55, 65);
            s.Executar("tecla H");
            string linha = s.Saida.Split('\n').First(l => l.StartsWith("[captura]"));
            Assert.EndsWith("(5760x3240)", linha);
            string arquivo = linha.Substring(10, linha.LastIndexOf(" (") - 10);
            // Only the first four signature bytes are compared, so this checks the file format,
            // not the image.
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(arquivo).Take(4));
            // A negative [0,0] entry in the projection matrix flips x, which is the mirroring,
            // while culling must stay uninverted.
            Assert.True(Camera.main.projectionMatrix[0, 0] < 0);
            Assert.False(GL.invertCulling);
        }

        [Fact]
        public void ANoiteAcendeAsLuzesOsProjetoresPiscamEContaAConquistaNoturna()
        {
            // Militar is unlocked and saved in antes so that btDireita can move to it from the
            // menu.
            using var s = new Sessao(antes: () => { PlayerInfo.GetInstance().DesbloquearNivel("Militar"); PlayerInfo.GetInstance().Salvar(); });
            s.Executar("segundos 5", "clicar btConectarSocial", "segundos 4", "clicar btDireita");
            s.NaFase();
            // Replays the level, up to 100 times, until the screen reports the night lights; the
            // assertion below fails if none of those plays is a night.
            for (int i = 0; i < 100 && !s.Tela.Contains("noite: luzes acesas"); i++)
            {
                s.Errar();
                s.Executar("clicar btJogarDeNovo", "segundos 1.5");
            }
            Assert.Equal("Militar", s.Cena);
            Assert.Contains("noite: luzes acesas", s.Tela);
            var luz = Motor.Objetos.First(o => o.name == "Luz").GetComponent<Light>();
            Assert.Equal(0.4f, luz.intensity);
            Assert.Equal(LightShadows.None, luz.shadows);
            Assert.Contains(Motor.Objetos, o => o.name == "farois" && o.activeInHierarchy);
            // Eight consecutive frames are sampled. Each must have exactly one projector pair lit,
            // and four of the eight show the A/B pair, so both pairs are lit equally often in this
            // window.
            var noites = Enumerable.Range(0, 8).Select(_ => { s.Executar("quadros 1"); return s.Tela.Split('\n').First(l => l.Contains("noite:")); }).ToList();
            Assert.All(noites, n => Assert.True(n.EndsWith(", projetorA, projetorB") || n.EndsWith(", projetorC, projetorD"), n));
            Assert.Equal(4, noites.Count(n => n.EndsWith("projetorB")));
            // The night achievement is expected after reaching 50 points and ending the round;
            // btConquistas prints the unlocked achievements, which must include its id.
            s.AcertarAte(50);
            s.Errar();
            s.Executar("clicar btConquistas");
            Assert.Contains("ACHIEVEMENT_SENTRY_TIME_ID", s.Saida);
        }

        [Fact]
        public void EventosChegamAosDoisCanaisDeAnalise()
        {
            using var s = new Sessao().NoMenu().NaFase();
            s.Acertar(2);
            // Pausing and resuming once each; the miss then ends the round, so the Porto
            // completion event also reaches both channels.
            s.Executar("clicar btPause", "clicar btPause");
            s.Errar();
            foreach (var linha in new[] { "[Unity Analytics] Pausar Jogo", "[Google Analytics] Pause Game: Pausou",
                "[Unity Analytics] Retomar Jogo", "[Google Analytics] Pause Game: Retomou",
                "[Unity Analytics] LevelComplete: Porto", "[Google Analytics] Partida: Concluiu, Porto" })
                Assert.Contains(linha, s.Saida);
        }

        [Fact]
        public void TextosSeguemOIdiomaDoSistemaOuOSalvo()
        {
            using (new Sessao(lang: "ja_JP.UTF-8"))
                Assert.IsType<Textos_JP>(Textos.GetInstance());
            // Under the Amazon store with model AFTMM, the start screen must ask for the select
            // button, in Portuguese even under a Japanese locale.
            using (var s = new Sessao(loja: "Amazon", modelo: "AFTMM", lang: "ja_JP.UTF-8"))
            {
                s.Executar("segundos 5");
                Assert.Contains("pressionarBotao: Pressione o botão select", s.Tela);
            }
            // Each locale is paired with the menu label it must produce; the Japanese locale is
            // expected to show the English label.
            foreach (var (lang, texto) in new[] { ("pt_BR.UTF-8", "Mais jogos"), ("es_ES.UTF-8", "Más juegos"), ("ja_JP.UTF-8", "More games") })
                using (var s = new Sessao(lang: lang).NoMenu())
                    Assert.Contains("lbBtMaisJogos: " + texto, s.Tela);
        }
    }
}
