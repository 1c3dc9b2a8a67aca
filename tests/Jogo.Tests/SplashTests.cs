/*
 * Follows the splash scene into the menu. One test covers the progress bar and the services
 * started on the way, one runs with no splash images, and one waits on an Amazon TV model, where a
 * button press is needed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Jogo.Tests
{
    public class SplashTests
    {
        [Fact]
        public void SplashEncheABarraAplicaSombrasIniciaServicosEVaiAoMenu()
        {
            // Shadows and social are turned on before start, so the splash applies them itself.
            using var s = new Sessao(antes: () => { PlayerPrefs.SetInt("Sombras", 1); PlayerPrefs.SetInt("Social", 1); });
            s.Executar("segundos 2");
            // The bar is about half full after 2 of the 5 seconds.
            Assert.InRange(s.Numero("barraSplash"), 40, 60);
            Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
            Assert.Contains("[OneSignal] iniciado", s.Saida);
            Assert.Contains("[Play Games] conectado", s.Saida);
            Assert.Contains("Requisitando Anuncio AdMob Intersticial", s.Saida);
            s.Executar("segundos 3");
            Assert.Equal("Menu", s.Cena);
            Assert.Contains("Requisitando Anuncio AdMob Rewarded", s.Saida);
        }

        [Fact]
        public void SemTelasDeSplashOSplashTambemVaiAoMenu()
        {
            using var s = new Sessao();
            // The splash images are emptied after start but before the first tick, and the scene
            // still moves on to the menu.
            Motor.Objetos.Select(o => o.GetComponent<Splash>()).First(c => c).telasSplash = new Sprite[0];
            s.Executar("segundos 5");
            Assert.Equal("Menu", s.Cena);
        }

        [Fact]
        public void NaTvDaAmazonOSplashEsperaOBotao()
        {
            using var s = new Sessao(loja: "Amazon", modelo: "AFTMM");
            s.Executar("segundos 6");
            Assert.Equal("Splash", s.Cena);
            Assert.DoesNotContain("[excecao]", s.Saida);
            Assert.Contains("pressionarBotao: Press select button to continue", s.Tela);
            // A press on joystick button 0, followed by one frame, leaves the splash.
            s.Executar("tecla Joystick1Button0", "quadros 1");
            Assert.Equal("Menu", s.Cena);
        }
    }
}
