/*
 * Drives the level-selection menu and the options screen through a Sessao, by clicking buttons and
 * reading the text that Tela builds. Coin balances are set with Moedas before the game starts, so
 * the menu loads them on entry. Tests that check persistence keep the first session's Dados folder
 * and open a second Sessao on it, which restarts the game from the same save. The last test
 * switches to gamepad input and follows the "»" focus marker in place of the clickable buttons.
 */
using UnityEngine;
using Xunit;

namespace Jogo.Tests
{
    public class MenuTests
    {
        [Fact]
        public void EscolhaDeFaseMostraRecordeEstrelasOuNomeEPrecoEJogaADesbloqueada()
        {
            // On a fresh save the menu opens on the first map. It has no map to its left and a
            // record of 0, so all five star slots are empty.
            using var s = new Sessao().NoMenu();
            Assert.Contains("[btEsquerda] (inativo)", s.Tela);
            Assert.Equal(0, s.Numero("recordeNivel"));
            Assert.Contains("estrela5: (estrela_vazia)", s.Tela);
            // The second map starts locked. It shows its name and unlock price instead of a
            // confirm button and stars.
            s.Executar("clicar btDireita");
            Assert.Contains("lbNomeMapa: Military Base", s.Tela);
            Assert.Equal(1000, s.Numero("precoDesbloquear"));
            Assert.DoesNotContain("[btConfirmar]", s.Tela);
            Assert.DoesNotContain("estrela1", s.Tela);
            // Mall is the last map, because the right arrow is inactive on it.
            s.Executar("clicar btDireita");
            Assert.Contains("lbNomeMapa: Mall", s.Tela);
            Assert.Contains("[btDireita] (inativo)", s.Tela);
            // Two left clicks go back to the first map, and 1.5 seconds is enough for its scene to
            // load.
            s.Executar("clicar btEsquerda", "clicar btEsquerda", "clicar btConfirmar", "segundos 1.5");
            Assert.Equal("Porto", s.Cena);
        }

        /// <summary>
        /// The game runs this through the Sessao 'antes' hook before Programa.Iniciar. The saved
        /// balance is therefore what the menu reads on start.
        /// </summary>
        static void Moedas(int quantas)
        {
            PlayerInfo.GetInstance().SetMoedas(quantas);
            PlayerInfo.GetInstance().Salvar();
        }

        [Fact]
        public void DesbloquearCobraMoedasSobeOPrecoEFicaSalvo()
        {
            string dados;
            // Dados is copied out so that the second block reopens this same save.
            using (var s = new Sessao(antes: () => Moedas(2300)).NoMenu())
            {
                dados = s.Dados;
                s.Executar("clicar btDireita");
                Assert.Contains("[btDesbloquear]", s.Tela);
                Assert.DoesNotContain("[btDesbloquear] (inativo)", s.Tela);
                // With 2300 coins, the first unlock at 1000 leaves 1300. The next price is 1250,
                // which leaves 50 after the second unlock.
                s.Executar("clicar btDesbloquear", "segundos 2");
                Assert.Equal(1300, s.Numero("moedas"));
                Assert.Contains("[btConfirmar]", s.Tela);
                s.Executar("clicar btDireita");
                Assert.Equal(1250, s.Numero("precoDesbloquear"));
                Assert.Contains("[btDesbloquear]", s.Tela);
                s.Executar("clicar btDesbloquear", "segundos 2");
                Assert.Equal(50, s.Numero("moedas"));
            }
            // A new session on the same folder must still show both maps as unlocked. Numero
            // returns -1 when a label is missing, so a record of 0 proves that the third map shows
            // a record line and is playable.
            using (var s = new Sessao(dados).NoMenu())
            {
                s.Executar("clicar btDireita", "clicar btDireita");
                Assert.Equal(0, s.Numero("recordeNivel"));
                Assert.Equal(50, s.Numero("moedas"));
            }
        }

        [Fact]
        public void PrecoSemMoedasENaAmazon()
        {
            // 999 is one coin short of the first price of 1000. The unlock button is inactive and
            // the green store button is offered instead.
            using (var s = new Sessao(antes: () => Moedas(999)).NoMenu())
            {
                s.Executar("clicar btDireita");
                Assert.Contains("[btDesbloquear] (inativo)", s.Tela);
                Assert.Contains("[btLojaVerde]", s.Tela);
            }
            // With loja set to Amazon, unlocking the second map at 1000 leaves 1600. The third map
            // then costs 1500 instead of 1250.
            using (var s = new Sessao(loja: "Amazon", antes: () => Moedas(2600)).NoMenu())
            {
                s.Executar("clicar btDireita", "clicar btDesbloquear", "clicar btDireita");
                Assert.Equal(1500, s.Numero("precoDesbloquear"));
            }
        }

        [Fact]
        public void ARemocaoDeMoedasNuncaFicaAbaixoDeZero()
        {
            // Removing 30 from a balance of 20 stops at 0 and does not go negative.
            using var s = new Sessao(antes: () => Moedas(20)).NoMenu();
            PlayerStatus.GetInstance().RemoverMoedas(30);
            Assert.Equal(0, PlayerStatus.GetInstance().GetMoedas());
        }

        [Fact]
        public void OpcoesMudamSomVibracaoBateriaSombrasIdiomaESobreESaoSalvasAoFechar()
        {
            string dados;
            using (var s = new Sessao().NoMenu())
            {
                dados = s.Dados;
                s.Executar("clicar btOpcoes");
                Assert.Contains("[checkboxSom: ligada]", s.Tela);
                Assert.Contains("cabecalho: Settings", s.Tela);
                // Each checkbox applies its effect at once. Economic mode caps the frame rate at
                // 30, shadows switch to hard only, and sound off sets the listener volume to 0.
                s.Executar("clicar checkboxModoEconomico", "clicar checkboxSombras", "clicar checkboxSom", "clicar checkboxVibrar");
                Assert.Equal(30, Application.targetFrameRate);
                Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
                Assert.Equal(0, AudioListener.volume);
                // Changing the language to Portuguese translates the header straight away, not
                // only after a restart.
                s.Executar("clicar btDirIdioma");
                Assert.Contains("idiomaEscolhido: Português", s.Tela);
                Assert.Contains("cabecalho: Configurações", s.Tela);
                s.Executar("clicar btSobre");
                Assert.Contains("lbCriadoPor: Criado por", s.Tela);
                // The first close leaves the about panel and returns to the options, where btSobre
                // is visible again. The second close leaves the options and returns to the menu,
                // which is now in Portuguese.
                s.Executar("clicar btFecharOpcoes");
                Assert.Contains("[btSobre]", s.Tela);
                s.Executar("clicar btFecharOpcoes");
                Assert.DoesNotContain("checkboxSom", s.Tela);
                Assert.Contains("lbBtMaisJogos: Mais jogos", s.Tela);
            }
            using (var s = new Sessao(dados).NoMenu())
            {
                // The frame-rate cap is already in place when the menu is reached, before the
                // options are opened.
                Assert.Equal(30, Application.targetFrameRate);
                s.Executar("clicar btOpcoes");
                Assert.Contains("[checkboxModoEconomico: ligada]", s.Tela);
                Assert.Contains("[checkboxSom: desligada]", s.Tela);
                Assert.Contains("[checkboxVibrar: desligada]", s.Tela);
                Assert.Contains("[checkboxSombras: ligada]", s.Tela);
                Assert.Contains("idiomaEscolhido: Português", s.Tela);
            }
        }

        [Fact]
        public void ControleMoveAEscolhaComSomEEscondeOsBotoesDeFechar()
        {
            // With a gamepad the arrow buttons are hidden and focus starts on the confirm button.
            using var s = new Sessao(controle: "Gamepad").NoMenu();
            Assert.DoesNotContain("[btEsquerda]", s.Tela);
            Assert.Contains("» [btConfirmar]", s.Tela);
            // One frame after an axis push, the map changes, focus moves to the proxy selection
            // button and a switch sound is logged.
            s.Executar("eixo 1", "quadros 1");
            Assert.Contains("lbNomeMapa: Military Base", s.Tela);
            Assert.Contains("» [btSelecaoProxy]", s.Tela);
            Assert.Contains("[som] alternar_botoes", s.Saida);
            // In the options and the store, focus lands on the first control and the close buttons
            // are hidden, so Escape is the way out. After both screens are closed, focus returns
            // to the confirm button.
            s.Executar("eixo -1", "clicar btOpcoes");
            Assert.Contains("» [btEsqIdioma]", s.Tela);
            Assert.DoesNotContain("btFecharOpcoes", s.Tela);
            s.Executar("tecla Escape", "clicar btLoja");
            Assert.Contains("[btComprar1]", s.Tela);
            Assert.DoesNotContain("btFecharLoja", s.Tela);
            s.Executar("tecla Escape");
            Assert.Contains("» [btConfirmar]", s.Tela);
            s.NaFase();
            // In the match, the axis sign picks the side: +1 for the right and -1 for the left.
            s.Executar("eixo " + (s.Proximo == "direita" ? "1" : "-1"));
            Assert.Equal(1, s.Numero("acertos"));
        }
    }
}
