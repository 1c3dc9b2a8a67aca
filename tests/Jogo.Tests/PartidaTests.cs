/*
 * Plays whole matches on the first map and checks the rules of play through Sessao helpers.
 * Acertar presses the side that the next entry in "proximos" names, and Errar presses the other
 * side. AcertarAte keeps scoring and waits six frames at a time while an item plays the game by
 * itself. Numero returns -1 for a label that is not on screen. The tests therefore read -1 for
 * "acertos" as the match having ended, and -1 for "barraDeTempo" as the bar being absent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Jogo.Tests
{
    public class PartidaTests
    {
        [Fact]
        public void LadoCertoPontuaEAcrescentaTempoLadoErradoOuFimDoTempoEncerra()
        {
            using var s = new Sessao().NoMenu().NaFase();
            Assert.Equal("Porto", s.Cena);
            s.Executar("segundos 1");
            // The bar is read after one second, once the match has started draining. Three hits
            // must leave it higher than that reading.
            int barra = s.Numero("barraDeTempo");
            s.Acertar(3);
            Assert.Equal(3, s.Numero("acertos"));
            Assert.True(s.Numero("barraDeTempo") > barra);
            // A wrong press ends the match with a score of 3. Stars are given per 100 points, so 3
            // points earns none.
            s.Errar();
            Assert.Contains("textoResultados: Wrong side", s.Tela);
            Assert.Equal(3, s.Numero("pontosFinal"));
            Assert.DoesNotContain("estrelaFinal", s.Tela);

            s.Executar("clicar btJogarDeNovo", "segundos 1.5");
            // After one hit the player stops pressing. Six seconds drain the bar, and the match
            // ends with "Time over".
            s.Acertar(1);
            s.Executar("segundos 6");
            Assert.Contains("textoResultados: Time over", s.Tela);
        }

        [Fact]
        public void MaosDoTutorialApontamOLadoCertoAteQuatroPontos()
        {
            using var s = new Sessao().NoMenu().NaFase();
            // The tutorial hand can take a few frames to appear, so the test waits at most 40
            // frames for it.
            for (int i = 0; i < 40 && !s.Tela.Contains(": (mao)"); i++) s.Executar("quadros 1");
            Assert.Contains("mao" + (s.Proximo == "direita" ? "Direita" : "Esquerda") + ": (mao)", s.Tela);
            // The hands show up to four points. After four hits and one more second, neither hand
            // is on screen.
            s.Acertar(4);
            s.Executar("segundos 1");
            Assert.DoesNotContain(": (mao)", s.Tela);
        }

        [Fact]
        public void ADrenagemSobeACada100PontosEAsMoedasCaemDe5A19()
        {
            using var s = new Sessao().NoMenu().NaFase();
            // After five hits the bar drains about 20 per second. The range 19 to 21 allows for
            // timing slack in Drenagem.
            s.Acertar(5);
            Assert.InRange(Drenagem(s), 19, 21);

            int quedas = 0;
            while (s.Numero("acertos") < 100)
            {
                int moedas = s.Numero("moedas"), pontos = s.Numero("acertos");
                // The test plays one point at a time. A change in coins only counts when the score
                // rose by exactly one, because an item's automatic mode can add several points in
                // one step.
                s.AcertarAte(pontos + 1);
                int agora = s.Numero("moedas");
                if (agora != moedas && s.Numero("acertos") == pontos + 1) { Assert.InRange(agora - moedas, 5, 19); quedas++; }
            }
            Assert.True(quedas > 0);
            // At 100 points the drain has risen to about 24 per second.
            Assert.InRange(Drenagem(s), 23, 25);
        }

        /// <summary>Quanto a barra desce num segundo, fora do tempo congelado e do modo automatico.</summary>
        static int Drenagem(Sessao s)
        {
            // The loop waits up to 40 half-seconds while the frozen bar is shown or the side
            // buttons are hidden, which is the automatic mode. Waiting 30 frames after that lets
            // the bar settle before it is measured.
            for (int i = 0; i < 40 && (s.Tela.Contains("barraDeTempoCongelada") || !s.Tela.Contains("[btDireita]")); i++)
                s.Executar("segundos 0.5");
            s.Executar("quadros 30");
            int antes = s.Numero("barraDeTempo");
            s.Executar("segundos 1");
            return antes - s.Numero("barraDeTempo");
        }

        [Fact]
        public void ItensCongelamJogamSozinhosEnchemOTempoEDaoRevive()
        {
            using var s = new Sessao().NoMenu().NaFase();
            var vistos = new System.Collections.Generic.HashSet<string>();
            // The loop runs until four different item types have been collected. It is capped at
            // 3000 iterations, and a failure lists the types seen so far.
            for (int i = 0; vistos.Count < 4; i++)
            {
                Assert.True(i < 3000, "itens vistos: " + string.Join(", ", vistos));
                // -1 means the results screen is showing. Above 300 points, the match is ended by
                // a wrong press. Either way a new match is started, so items keep coming while the
                // drain stays low.
                if (s.Numero("acertos") is < 0 or > 300)
                {
                    if (s.Numero("acertos") > 0) s.Errar();
                    s.Executar("clicar btJogarDeNovo", "segundos 1.5");
                    continue;
                }
                string proximo = s.ProximoCompleto;
                // An item entry reads "side (item TYPE)". Any other entry is a vehicle and gets a
                // null type.
                string tipo = proximo.Contains("(item ") ? proximo.Split("(item ")[1].TrimEnd(')') : null;
                bool livre = s.Tela.Contains("[btDireita]") && !s.Tela.Contains("barraDeTempoCongelada");
                // Items of a type already seen, and moments when an item effect is running, are
                // played through. The next item is then collected only while the player is in
                // control.
                if (tipo == null || vistos.Contains(tipo) || !livre)
                {
                    if (s.Tela.Contains("[btDireita]")) s.Acertar(1);
                    else s.Executar("quadros 6");
                    continue;
                }
                vistos.Add(tipo);
                s.Executar("segundos 1");
                int revives = PlayerStatus.GetInstance().GetRevives(), pontos = s.Numero("acertos");
                // A aura e opcional: um item sem ela tambem e coletado.
                foreach (var item in Motor.Objetos.Select(o => o.GetComponent<Item>()).Where(i => i)) item.auraMesh = null;
                s.Acertar(1);
                switch (tipo)
                {
                    // While frozen, the bar does not move for 2 seconds. The extra 3.5 seconds let
                    // the freeze end before the next item.
                    case "CONGELAR":
                        int barra = s.Numero("barraDeTempoCongelada");
                        s.Executar("segundos 2");
                        Assert.Equal(barra, s.Numero("barraDeTempoCongelada"));
                        s.Executar("segundos 3.5");
                        break;
                    case "ACELERAR":
                        // During automatic play the side buttons disappear, and at least five
                        // points come in 2 seconds without a press.
                        Assert.DoesNotContain("[btDireita]", s.Tela);
                        s.Executar("segundos 2");
                        Assert.True(s.Numero("acertos") >= pontos + 5);
                        s.Executar("segundos 3.5");
                        break;
                    case "INC_TEMPO":
                        // The refill shows the bar at 99, or with no bar line at all, which Numero
                        // reports as -1.
                        Assert.True(s.Numero("barraDeTempo") is -1 or 99);
                        break;
                    case "REVIVE":
                        Assert.Equal(revives + 1, PlayerStatus.GetInstance().GetRevives());
                        break;
                }
            }
        }

        [Fact]
        public void FimMostraEstrelasPorPontosENovoRecordeQueSoSobe()
        {
            using var s = new Sessao().NoMenu().NaFase();
            // Reaching 100 points before the wrong press earns one or more stars: pontos / 100 of
            // them, e.g. 137 points gives one star. A new record shows "New best!!!" instead of
            // the reason the match ended.
            s.AcertarAte(100);
            s.Errar();
            s.Executar("segundos 1");
            Assert.Contains("recordeFinal: New best!!!", s.Tela);
            int pontos = s.Numero("pontosFinal");
            Assert.True(pontos >= 100);
            Assert.Equal(pontos / 100, s.Tela.Split('\n').Count(l => l.Contains("estrelaFinal")));
            Assert.DoesNotContain("textoResultados", s.Tela);

            s.Executar("clicar btJogarDeNovo", "segundos 1.5");
            // Starting the next match logs an interstitial ad request.
            Assert.Contains("[AdMob] intersticial", s.Saida);
            s.Acertar(2);
            // A 2-point match shows the earlier best instead of a new one, and the record goes
            // back to the menu unchanged.
            s.Errar();
            Assert.Contains("recordeFinal: Best: " + pontos, s.Tela);
            s.Executar("clicar btMenu", "segundos 1");
            Assert.Equal(pontos, s.Numero("recordeNivel"));
            Assert.Contains("estrela1: (estrela)", s.Tela);
        }

        [Fact]
        public void PausaParaOTempoGuardaSomEVibracaoEVoltaAoMenu()
        {
            using var s = new Sessao().NoMenu().NaFase();
            s.Acertar(1);
            // "fundo" sends the game to the background, which pauses it. The bar then stays frozen
            // for 2 seconds.
            s.Executar("fundo");
            Assert.Contains("textoPausa: Game Paused", s.Tela);
            int barra = s.Numero("barraDeTempo");
            s.Executar("segundos 2");
            Assert.Equal(barra, s.Numero("barraDeTempo"));
            s.Executar("clicar toggleAudio", "clicar toggleVibrate");
            Assert.Contains("lbAudioOff", s.Tela);
            Assert.Contains("lbVibrateOff", s.Tela);
            Assert.Equal(0, AudioListener.volume);
            s.Executar("clicar btPause");
            Assert.DoesNotContain("textoPausa", s.Tela);
            // The sound and vibration choices are written to the "Save" preference as soon as the
            // pause ends, and the bar drains again afterwards.
            Assert.Contains("\"audioOn\":false,\"vibrateOn\":false", PlayerPrefs.GetString("Save"));
            s.Executar("segundos 1");
            Assert.True(s.Numero("barraDeTempo") < barra);

            // Going to the menu from the pause restores a time scale of 1.
            s.Executar("clicar btPause", "clicar btMenuPausa", "segundos 1");
            Assert.Equal("Menu", s.Cena);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void VideoDobraAsMoedasDaPartidaAPartirDe15()
        {
            using var s = new Sessao().NoMenu().NaFase();
            // A match lost with no coins earned shows the no-bonus text and no video offer.
            s.Errar();
            Assert.Contains("textoSemBonus", s.Tela);
            Assert.DoesNotContain("[btAssistirVideo]", s.Tela);

            s.Executar("clicar btJogarDeNovo", "segundos 1.5");
            int inicio = s.Numero("moedas");
            while (s.Numero("moedas") - inicio < 15) s.AcertarAte(s.Numero("acertos") + 1);
            s.Errar();
            int ganhas = s.Numero("moedasFinal");
            Assert.True(ganhas >= 15);
            s.Executar("clicar btAssistirVideo", "segundos 1");
            Assert.Contains("moedasBonus: Bonus +" + ganhas, s.Tela);
            Assert.DoesNotContain("[btAssistirVideo]", s.Tela);
            // The video adds the match's coins a second time. For example, a start of 0 and 17
            // coins earned gives a balance of 34.
            Assert.Equal(inicio + 2 * ganhas, PlayerInfo.GetInstance().GetMoedas());
        }
    }
}
