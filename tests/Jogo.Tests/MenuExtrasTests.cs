/*
 * Covers the menu extras and saving. These include the Twitter score share, the more-games, rate
 * and follow links, and the rating invitation reached after the last level with a Porto record of
 * 151. The tests also check that save data survives a new Sessao on the same data folder and a
 * fresh PlayerInfo. RecordeNoPorto and NaAvaliacao prepare the shared starting states.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Jogo.Tests
{
    public class MenuExtrasTests
    {
        [Fact]
        public void CompartilhaNoTwitterNoIdiomaSegueMaisJogosEAvalia()
        {
            using var s = new Sessao(lang: "pt_BR.UTF-8").NoMenu().NaFase();
            s.Acertar(2);
            s.Errar();
            s.Executar("clicar btTwitter");
            // The tweet text is URL-encoded, with + for spaces, and carries the 2 points just
            // scored.
            Assert.Contains("[abrir] https://twitter.com/intent/tweet?text=Eu+acabei+de+fazer+2+pontos", s.Saida);
            s.Executar("clicar btMenu", "segundos 1", "clicar btMaisJogos");
            Assert.Contains("[abrir] market://search?q=pub:Example Studio", s.Saida);
            s.Executar("clicar btAvaliarJogo");
            Assert.Contains("[abrir] market://details?id=", s.Saida);
            // Once the rating link has opened, the menu no longer offers btAvaliarJogo.
            Assert.DoesNotContain("btAvaliarJogo", s.Tela);
            s.Executar("clicar btOpcoes", "clicar btSeguirNoTwitter");
            Assert.Contains("[abrir] https://twitter.com/ExampleStudio", s.Saida);
        }

        /// <summary>
        /// Sets a Porto score and saves it; the tests pass this as the antes action of a Sessao to
        /// prepare the record.
        /// </summary>
        static void RecordeNoPorto(int pontos)
        {
            PlayerInfo.GetInstance().AtualizarPlacaresDoNivel("Porto", pontos);
            PlayerInfo.GetInstance().Salvar();
        }

        static Sessao NaAvaliacao()
        {
            // A Porto record of 151, three presses of btDireita and one more frame reach the
            // rating invitation panel.
            var s = new Sessao(antes: () => RecordeNoPorto(151)).NoMenu();
            s.Executar("clicar btDireita", "clicar btDireita", "clicar btDireita", "quadros 1");
            Assert.Contains("lbAvaliarPanel: Enjoying the game?", s.Tela);
            return s;
        }

        [Fact]
        public void DepoisDaUltimaFaseOConviteParaAvaliarLevaALoja()
        {
            using var s = NaAvaliacao();
            // Saying yes to enjoying the game leads to the second question. Saying yes again opens
            // the store page and saves AvaliouJogo = 1. Map selection then stays on Mall, with no
            // way further right.
            s.Executar("clicar btPreAvaliarSim");
            Assert.Contains("lbAvaliarPanel: Would you like to rate the game now?", s.Tela);
            s.Executar("clicar btAvaliarSim");
            Assert.Contains("[abrir] market://details?id=", s.Saida);
            Assert.Equal(1, PlayerPrefs.GetInt("AvaliouJogo"));
            Assert.Contains("lbNomeMapa: Mall", s.Tela);
            Assert.Contains("[btDireita] (inativo)", s.Tela);
        }

        [Fact]
        public void ConviteParaAvaliarDepoisOuNaoGostouEAbaixoDaMarca()
        {
            using (var s = NaAvaliacao())
            {
                // Choosing later keeps AvaliouJogo at 0, so btAvaliarJogo stays on the menu.
                s.Executar("clicar btPreAvaliarSim", "clicar btAvaliarMaisTarde");
                Assert.Equal(0, PlayerPrefs.GetInt("AvaliouJogo"));
                Assert.Contains("lbNomeMapa: Mall", s.Tela);
                Assert.Contains("[btAvaliarJogo]", s.Tela);
            }
            using (var s = NaAvaliacao())
            {
                // Disliking also sets AvaliouJogo to 1 and asks for a website visit; dismissing
                // that removes btAvaliarJogo.
                s.Executar("clicar btPreAvaliarNao");
                Assert.Contains("lbAvaliarPanel: Please, if you can, visit our website", s.Tela);
                Assert.Equal(1, PlayerPrefs.GetInt("AvaliouJogo"));
                s.Executar("clicar btDispensarAvaliacao");
                Assert.Contains("[btDireita] (inativo)", s.Tela);
                Assert.DoesNotContain("btAvaliarJogo", s.Tela);
            }
            using (var s = NaAvaliacao())
            {
                // Opening and closing the store from this panel must print no [excecao] line and
                // return to Mall.
                s.Executar("clicar btPreAvaliarNao", "clicar btLoja", "clicar btFecharLoja");
                Assert.DoesNotContain("[excecao]", s.Saida);
                Assert.Contains("lbNomeMapa: Mall", s.Tela);
                Assert.Contains("[btDireita] (inativo)", s.Tela);
            }
            // With a record of 150, btDireita is already inactive after two presses, while 151
            // allows the third press, so the invitation needs a record above 150.
            using (var s = new Sessao(antes: () => RecordeNoPorto(150)).NoMenu())
            {
                s.Executar("clicar btDireita", "clicar btDireita");
                Assert.Contains("[btDireita] (inativo)", s.Tela);
            }
        }

        [Fact]
        public void OSaveFicaEntreExecucoes()
        {
            string dados;
            using (var s = new Sessao().NoMenu())
            {
                dados = s.Dados;
                // Economy mode and a Porto record of 3 are set in the first session; the second
                // reuses its data folder (s.Dados) and must show both.
                s.Executar("clicar btOpcoes", "clicar checkboxModoEconomico", "clicar btFecharOpcoes");
                s.NaFase().Acertar(3);
                s.Errar();
            }
            using (var s = new Sessao(dados).NoMenu())
            {
                Assert.Equal(3, s.Numero("recordeNivel"));
                s.Executar("clicar btOpcoes");
                Assert.Contains("[checkboxModoEconomico: ligada]", s.Tela);
            }
        }

        [Fact]
        public void OSaveSobreviveAUmNovoPlayerInfo()
        {
            string dados;
            using (var s = new Sessao())
            {
                dados = s.Dados;
                var p = PlayerInfo.GetInstance();
                p.SetMoedas(120);
                p.SetRevives(2);
                p.DesbloquearNivel("Militar");
                // The stars are changed on the list element itself; reading 3 in the next session
                // shows that Salvar saves this change.
                p.GetNiveisDesbloqueados()[0].estrelas = 3;
                p.SetIdioma(SystemLanguage.Spanish);
                p.SetVibrate(false);
                p.SetUltimoDiaJogado("2026-12-01");
                p.Salvar();
            }
            // Saved data lands in PlayerPrefs.json inside the data folder.
            Assert.True(File.Exists(Path.Combine(dados, "PlayerPrefs.json")));
            using (new Sessao(dados))
            {
                var p = PlayerInfo.GetInstance();
                Assert.Equal(120, p.GetMoedas());
                Assert.Equal(2, p.GetRevives());
                // Unlocked levels keep their order: Porto first, then Militar.
                Assert.Equal(new[] { "Porto", "Militar" }, p.GetNiveisDesbloqueados().ConvertAll(n => n.nome));
                Assert.Equal(3, p.GetNiveisDesbloqueados()[0].estrelas);
                Assert.Equal(SystemLanguage.Spanish, p.GetIdioma());
                Assert.False(p.GetVibrate());
                Assert.Equal("2026-12-01", p.GetUltimoDiaJogado());
            }
        }
    }
}
