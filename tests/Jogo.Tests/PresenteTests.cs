/*
 * Checks the daily gift against a local time server on Sessao.PortaHora, which the http_proxy
 * variable points the game to. Every session reuses one save folder. DiaAnterior backdates the
 * last played day before start, to make a new day look due.
 */
using System;
using UnityEngine;
using Xunit;

namespace Jogo.Tests
{
    public class PresenteTests
    {
        static void DiaAnterior()
        {
            // The game reads this saved value on start, so an older day makes it treat today as a
            // new day.
            PlayerInfo.GetInstance().SetUltimoDiaJogado("2026-01-01");
            PlayerInfo.GetInstance().Salvar();
        }

        [Fact]
        public void PresenteDoDiaPelaDataDoServidorDobradoPorVideo()
        {
            string hoje = DateTime.Now.ToString("yyyy-MM-dd"), dados;
            using (new ServidorHora(Sessao.PortaHora))
            {
                using (var s = new Sessao().NoMenu())
                {
                    dados = s.Dados;
                    // The first launch records today as the last day played and shows no gift.
                    Assert.DoesNotContain("btPresente", s.Tela);
                    Assert.Equal(hoje, PlayerInfo.GetInstance().GetUltimoDiaJogado());
                }
                using (var s = new Sessao(dados, antes: DiaAnterior).NoMenu().NaFase())
                {
                    s.Errar();
                    // After a match, returning to the menu offers the gift. Collecting it credits
                    // 25, 50 or 75 coins on top of a balance of zero.
                    s.Executar("clicar btMenu", "segundos 2", "clicar btPresente", "segundos 2");
                    int presente = s.Numero("quantidadePresente");
                    Assert.Contains(presente, new[] { 25, 50, 75 });
                    Assert.Equal(presente, s.Numero("moedas"));
                    s.Executar("clicar btDobrarPresente", "segundos 2");
                    Assert.Equal(2 * presente, s.Numero("moedas"));
                    Assert.Contains("msgBonus: Bonus +" + presente, s.Tela);
                    Assert.DoesNotContain("btDobrarPresente", s.Tela);
                    s.Executar("clicar btFecharPresente");
                    Assert.DoesNotContain("btPresente", s.Tela);
                    Assert.Equal(hoje, PlayerInfo.GetInstance().GetUltimoDiaJogado());
                }
                // On the same day no gift is offered. The balance is two times 25 to 75, so 50 to
                // 150.
                using (var s = new Sessao(dados).NoMenu())
                {
                    Assert.InRange(s.Numero("moedas"), 50, 150);
                    Assert.DoesNotContain("btPresente", s.Tela);
                }
                // With the RmvAds preference set, the option to double the gift is still shown.
                using (var s = new Sessao(dados, antes: () => { DiaAnterior(); PlayerPrefs.SetInt("RmvAds", 1); }).NoMenu())
                {
                    s.Executar("clicar btPresente");
                    Assert.Contains("[btDobrarPresente]", s.Tela);
                }
                // Offline, no date can be fetched. There is no gift and no exception, and the
                // stored day stays unchanged.
                using (var s = new Sessao(dados, offline: true, antes: DiaAnterior).NoMenu())
                {
                    Assert.DoesNotContain("btPresente", s.Tela);
                    Assert.Equal("2026-01-01", PlayerInfo.GetInstance().GetUltimoDiaJogado());
                    Assert.DoesNotContain("[excecao]", s.Saida);
                }
            }
        }
    }
}
