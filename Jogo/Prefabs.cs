/*
 * Builds the prefab roots in code: Cenas wraps these methods in Motor.Prefab for the UI audio
 * helper, the match HUD, the vehicles and the items. The HUD is one canvas with panels for play,
 * pause and game over; only the play panel starts visible. Vehicles come in two kinds, each
 * carrying a hidden coin child added by Drop. The variable kind holds three sub-vehicles with
 * their own meshes, materials and horn. Items are one object per TipoItem listed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Jogo.Construcao;

namespace Jogo
{
    /// <summary>Os prefabs: o HUD da partida, os veiculos, os quatro itens e o Misc/UIAudioHelper.</summary>
    static class Prefabs
    {
        public static GameObject UIAudio()
        {
            var go = Objeto("UIAudioHelper");
            // The audio source and all the clips live on the same object as the helper.
            var ui = go.AddComponent<UIAudioHelper>();
            ui.audioSrc = go.AddComponent<AudioSource>();
            ui.clickBotao = Som("click_botao");
            ui.ganharEstrela = Som("ganhar_estrela");
            ui.sequenciaMoedas = Som("sequencia_moedas");
            ui.maosInstrutivas = Som("maos_instrutivas");
            ui.pausar = Som("pausar");
            ui.retomar = Som("retomar");
            ui.alternarBotoesUI = Som("alternar_botoes");
            return go;
        }

        public static GameObject HUD()
        {
            var raiz = Painel("HUD");
            var hud = raiz.AddComponent<HUDHelperGame>();
            // The HUD root carries its own Canvas and CanvasScaler, so it needs no outside canvas.
            hud.canvas = raiz.AddComponent<Canvas>();
            hud.canvasScaler = raiz.AddComponent<CanvasScaler>();
            // The FPS counter writes into a "fps" text placed directly under the root.
            raiz.AddComponent<MostrarFPS>().textoLab = Texto("fps", raiz);
            hud.painelHUD = Painel("painelHUD", raiz);
            hud.moedas = Texto("moedas", hud.painelHUD);
            hud.acertos = Texto("acertos", hud.painelHUD);
            hud.recorde = Texto("recorde", hud.painelHUD);
            var barras = Painel("barras", hud.painelHUD);
            // Each time bar sits inside its own frame; the frozen bar's frame starts inactive, so
            // that bar stays hidden even though the image itself is active.
            hud.barraDeTempo = Imagem("barraDeTempo", Painel("molduraTempo", barras));
            hud.barraDeTempoCongelada = Imagem("barraDeTempoCongelada", Painel("molduraCongelada", barras, false));
            // Both hand hints use the same "mao" sprite and start inactive.
            hud.maoEsquerda = Imagem("maoEsquerda", raiz, false, "mao");
            hud.maoDireita = Imagem("maoDireita", raiz, false, "mao");
            // The arrow sprite is stored on the HUD but not attached to any object.
            hud.lbSeta = Figura("seta");

            hud.grupoControles = Painel("grupoControles", raiz);
            // The control buttons are created without actions.
            hud.btEsquerda = Botao("btEsquerda", hud.grupoControles);
            hud.btDireita = Botao("btDireita", hud.grupoControles);
            // The pause button starts hidden; inside it the "pausar" icon is active and the
            // "retomar" icon is inactive, forming a pair that switches between the two states.
            hud.btPause = Botao("btPause", raiz, ativo: false);
            hud.lbPause = Imagem("lbPause", hud.btPause.gameObject, figura: "pausar");
            hud.lbRetomar = Imagem("lbRetomar", hud.btPause.gameObject, false, "retomar");

            // The pause group starts inactive, so Tela shows none of its buttons until it is
            // opened.
            hud.grupoJogoEmPausa = Painel("grupoJogoEmPausa", raiz, false);
            var pausa = hud.grupoJogoEmPausa;
            hud.textoPausa = Texto("textoPausa", pausa);
            hud.toggleAudio = Botao("toggleAudio", pausa);
            // Audio and vibration each get an on/off image pair; the on image starts active and
            // the off image starts inactive.
            hud.lbAudioOn = Imagem("lbAudioOn", hud.toggleAudio.gameObject, figura: "som_ligado");
            hud.lbAudioOff = Imagem("lbAudioOff", hud.toggleAudio.gameObject, false, "som_desligado");
            hud.toggleVibrate = Botao("toggleVibrate", pausa);
            hud.lbVibrateOn = Imagem("lbVibrateOn", hud.toggleVibrate.gameObject, figura: "vibrar_ligado");
            hud.lbVibrateOff = Imagem("lbVibrateOff", hud.toggleVibrate.gameObject, false, "vibrar_desligado");
            hud.menuDoEmPausa = Botao("btMenuPausa", pausa);

            // The game-over group starts inactive.
            hud.grupoGameOver = Painel("grupoGameOver", raiz, false);
            var fim = hud.grupoGameOver;
            hud.textoResultados = Texto("textoResultados", fim);
            // Five star icons, estrelaFinal1 to estrelaFinal5, each start inactive with the
            // "estrela" sprite.
            hud.estrelasIco = Enumerable.Range(1, 5).Select(i => Imagem("estrelaFinal" + i, fim, false, "estrela")).ToArray();
            hud.pontosFinal = Texto("pontosFinal", fim);
            hud.recordeFinal = Texto("recordeFinal", fim);
            hud.moedasFinal = Texto("moedasFinal", fim);
            hud.lbDobrarMoedas = Texto("lbDobrarMoedas", fim);
            hud.btAssistirVideo = Botao("btAssistirVideo", fim);
            // The no-bonus text and the bonus coin count start hidden.
            hud.textoSemBonus = Texto("textoSemBonus", fim, ativo: false);
            hud.moedasBonus = Texto("moedasBonus", fim, ativo: false);
            hud.jogarDeNovo = Botao("btJogarDeNovo", fim);
            hud.menu = Botao("btMenu", fim);
            hud.btTwitter = Botao("btTwitter", fim);
            // The leaderboard and achievement buttons start inactive; each has an alternative
            // sprite kept only as a field.
            hud.btPlacares = Botao("btPlacares", fim, ativo: false);
            hud.lbPlacares = Imagem("lbPlacares", hud.btPlacares.gameObject, figura: "placares");
            hud.lbPlacaresGoogle = Figura("placares_google");
            hud.btConquistas = Botao("btConquistas", fim, ativo: false);
            hud.lbConquistas = Imagem("lbConquistas", hud.btConquistas.gameObject, figura: "conquistas");
            hud.lbConquistasGoogle = Figura("conquistas_google");
            // The fade image is the last child of the root; Tela skips it in its fill-percentage
            // output.
            hud.fade = Imagem("fade", raiz);
            return raiz;
        }

        /// <summary>A moeda que o veiculo pode levar.</summary>
        static void Drop(Veiculo v)
        {
            // The coin is an inactive child of the vehicle, with an Animation component.
            v.icoDrop = Objeto("moeda", v.gameObject, false);
            v.icoDrop.AddComponent<Animation>();
        }

        public static GameObject VeiculoSimples(string nivel)
        {
            // The name joins "Veiculo" and the level, so "Militar" gives "VeiculoMilitar".
            var go = Objeto("Veiculo" + nivel);
            var v = go.AddComponent<VeiculoSimples>();
            Drop(v);
            // Three active colours and one grey material; the mesh starts out with the blue
            // material.
            v.matAtivo = new[] { Material("veiculo_azul"), Material("veiculo_vermelho"), Material("veiculo_verde") };
            v.matDesativado = Material("veiculo_cinza");
            v.farois = Objeto("farois", go, false);
            v.veiculoMesh = Malha("malha", go, "veiculo_azul");
            v.audioSrc = FonteDeSom(go, "buzina");
            return go;
        }

        public static GameObject VeiculoVariavel(string nivel)
        {
            var go = Objeto("Veiculo" + nivel);
            var v = go.AddComponent<VeiculoVariavel>();
            Drop(v);
            // Three child helpers, named carro, van and moto; each name also builds its asset
            // names, so "van" gets "van_azul", "van_amarelo", "van_cinza" and horn "buzina_van".
            v.veiculos = new[] { "carro", "van", "moto" }.Select(n =>
            {
                var h = Componente<VeiculoVariavelHelper>(n, go);
                h.farois = Objeto("farois", h.gameObject, false);
                // Each sub-vehicle has two renderers: a body using its own material and wheels
                // using the shared "rodas" material.
                h.meshesVeiculo = new[] { Malha("carroceria", h.gameObject, n), Malha("rodas", h.gameObject, "rodas") };
                h.matAtivoLista = new[] { Material(n + "_azul"), Material(n + "_amarelo") };
                h.materialInativo = Material(n + "_cinza");
                // An empty child whose transform marks where the coin is placed on that
                // sub-vehicle.
                h.posicaoMoeda = Objeto("posicaoMoeda", h.gameObject).transform;
                h.audioSrc = FonteDeSom(h.gameObject, "buzina_" + n);
                return h;
            }).ToArray();
            return go;
        }

        /// <summary>Um item de cada tipo, menos INDEFINIDO.</summary>
        public static Item[] Itens() =>
            new[] { TipoItem.CONGELAR, TipoItem.ACELERAR, TipoItem.INC_TEMPO, TipoItem.REVIVE }.Select(tipo =>
            {
                // The enum value's name goes into each object name, so CONGELAR gives
                // "ItemCONGELAR", with mesh material "item_CONGELAR".
                var it = Componente<Item>("Item" + tipo);
                it.tipoDoItem = tipo;
                it.meshItem = Malha("malha", it.gameObject, "item_" + tipo);
                // Every item creates its own texture named "item_desativado", rather than sharing
                // a single object.
                it.texturaItemDesativado = Textura("item_desativado");
                it.auraMesh = Malha("aura", it.gameObject, "aura");
                it.texturaAura = Textura("aura_" + tipo);
                it.somDoItem = Som("item_" + tipo);
                return it;
            }).ToArray();
    }
}
