/*
 * Exercises the coin store and ad removal through UnityPurchasing's Loja. A purchase is declined
 * until the test sets UnityPurchasing.PagoPorTeste. Without network the store shows an error. A
 * paid ad removal is kept in PlayerPrefs, and after a replay no interstitial is printed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Jogo.Tests
{
    public class LojaTests
    {
        [Fact]
        public void PacotesDeMoedasNaoSaoPagosAquiMasUmTestePaga()
        {
            using var s = new Sessao().NoMenu();
            s.Executar("clicar btLoja");
            Assert.Contains("nomeProduto1: Pacote_01_mds100", s.Tela);
            // With PagoPorTeste unset, Loja sends the purchase to OnPurchaseFailed, so the coins
            // stay at 0.
            s.Executar("clicar btComprar1", "segundos 2");
            Assert.Contains("[loja] compra de Pacote_01_mds100: nao paga", s.Saida);
            Assert.Equal(0, PlayerInfo.GetInstance().GetMoedas());
            // The flag is static and nothing in this test clears it, so the third pack goes
            // through ProcessPurchase and adds 500 coins, shown both in the store and in
            // PlayerInfo.
            UnityPurchasing.PagoPorTeste = true;
            s.Executar("clicar btComprar3", "segundos 2");
            Assert.Equal(500, s.Numero("moedasLoja"));
            Assert.Equal(500, PlayerInfo.GetInstance().GetMoedas());
            s.Executar("clicar btFecharLoja");
            Assert.Contains("[btConfirmar]", s.Tela);
        }

        [Fact]
        public void LojaIndisponivelSemRede()
        {
            // The store is expected to fail to start offline: the error message shows and no buy
            // button appears.
            using var s = new Sessao(offline: true).NoMenu();
            s.Executar("clicar btLoja");
            Assert.Contains("msgErro: Store unavailable right now. Please, try again later.", s.Tela);
            Assert.DoesNotContain("[btComprar1]", s.Tela);
        }

        [Fact]
        public void RemoverAnunciosPagoTiraOIntersticialERestaurarNaoAchaNada()
        {
            using var s = new Sessao().NoMenu();
            s.Executar("clicar btOpcoes", "clicar btRemoverAds");
            Assert.Contains("lbRemoverAds: Remover Ads", s.Tela);
            // This first attempt is unpaid, so the ads must still be on.
            s.Executar("clicar btComprarRemoverAds");
            Assert.False(AnunciosHelper.RemoveuAds());
            UnityPurchasing.PagoPorTeste = true;
            s.Executar("clicar btComprarRemoverAds");
            // Once paid, the removal is announced and saved as RmvAds = 1 in PlayerPrefs.
            Assert.Contains("msgErro: Automatic ads removed", s.Tela);
            Assert.Equal(1, PlayerPrefs.GetInt("RmvAds"));

            // Loja's restore finds no purchase to replay; the paid removal must still hold
            // afterwards.
            LojaManager.GetInstance().ResgatarCompras();
            s.Executar("quadros 1");
            Assert.Contains("[loja] nenhuma compra a restaurar", s.Saida);
            Assert.Contains("lbRemoverAds", s.Tela);
            s.Executar("clicar btFecharLoja");
            // After the store closes, the options screen returns without the remove-ads button.
            Assert.Contains("[checkboxSom: ligada]", s.Tela);
            Assert.DoesNotContain("btRemoverAds", s.Tela);

            s.Executar("clicar btFecharOpcoes").ToString();
            // A lost round followed by a replay is where the test checks that no interstitial line
            // is printed.
            s.NaFase().Errar();
            s.Executar("clicar btJogarDeNovo", "segundos 1.5");
            Assert.Equal("Porto", s.Cena);
            Assert.DoesNotContain("intersticial", s.Saida);
        }
    }
}
