/*
 * Builds every scene of the game in code: Registrar hands Motor one builder delegate per scene
 * name, and each builder creates named objects through the Construcao helpers and fills the fields
 * of the scene's components, the way an inspector would. Registrar must run before Motor starts a
 * scene, because scenes are looked up by the names registered here. The three levels share one
 * builder, Nivel, which receives the level name from Niveis. Menu builds the camera, the menu
 * manager, one canvas with its panels and popups, and then the shop through Loja. Clips, sprites,
 * textures and materials are new objects that carry only a name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Jogo.Construcao;

namespace Jogo
{
    /// <summary>As cenas do jogo montadas em codigo, com os valores de inspetor que os scripts esperam.</summary>
    public static class Cenas
    {
        /// <summary>
        /// The order of this array is shared by everything indexed from it: the level scene names,
        /// the menu's nomesNiveis, the x position of each preview object and the per-level
        /// backgrounds, so index i names the same level in all of them.
        /// </summary>
        public static readonly string[] Niveis = { "Porto", "Militar", "Shopping" };

        /// <summary>Registra as cenas e o prefab de Resources.</summary>
        public static void Registrar()
        {
            Motor.RegistrarCena("Splash", Splash);
            Motor.RegistrarCena("Menu", Menu);
            // C# foreach gives each iteration its own copy of nivel, so each lambda captures its
            // own level name; what is registered is the lambda, and Nivel runs only when Motor
            // invokes it.
            foreach (string nivel in Niveis) Motor.RegistrarCena(nivel, () => Nivel(nivel));
            // The UI audio prefab is registered under the Resources path "Misc/UIAudioHelper"; the
            // builder method is passed as a delegate to Motor.Prefab rather than being called
            // here.
            Motor.RegistrarRecurso("Misc/UIAudioHelper", Motor.Prefab(Prefabs.UIAudio));
        }

        /// <summary>
        /// Every scene calls this once; the "MainCamera" tag is what Unity's Camera.main looks up,
        /// and Tela.Faixas relies on Camera.main.
        /// </summary>
        static Camera Camera(float x)
        {
            var cam = Componente<Camera>("Main Camera");
            cam.tag = "MainCamera";
            // The camera sits 5 up and 10 back from the x it is given; Menu passes 5, which puts
            // the camera at (5, 5, -10).
            cam.transform.position = Em(x, 5, -10);
            return cam;
        }

        static void Splash()
        {
            Camera(0);
            var canvas = Painel("Canvas");
            var splash = Objeto("Splash").AddComponent<Splash>();
            splash.imgSplash = Imagem("imgSplash", canvas);
            // The two splash sprites are kept in the order splash_1, splash_2.
            splash.telasSplash = new[] { Figura("splash_1"), Figura("splash_2") };
            splash.grupoBarra = Painel("grupoBarra", canvas);
            splash.barra = Imagem("barraSplash", splash.grupoBarra);
            // The bar starts empty; Tela prints any image whose fillAmount is below 1 as a
            // percentage, so this bar appears as "barraSplash: 0%".
            splash.barra.fillAmount = 0;
            // Created inactive, so Tela does not list it until something activates it.
            splash.pressionarBotao = Texto("pressionarBotao", canvas, ativo: false);
            // Added alongside the Splash component, but with no fields assigned.
            Objeto("AnunciosHelper").AddComponent<AnunciosHelper>();
        }

        static void Menu()
        {
            var cam = Camera(5);
            // An EventSystem is needed for Tela to mark the selected object with "»".
            Objeto("EventSystem").AddComponent<EventSystem>();
            Objeto("NavegacaoPorTeclas").AddComponent<NavegacaoPorTeclas>();
            var dev = Objeto("DevHelper");
            // The music source goes on the DevHelper object itself, and its reference is stored in
            // the component's musica field.
            dev.AddComponent<DevHelper>().musica = FonteDeSom(dev, "musica_menu");
            var mm = Objeto("MainMenuManager").AddComponent<MainMenuManager>();
            mm.mCamera = cam;
            mm.nomesNiveis = Niveis;
            // Three language names are available to the menu manager's language switching.
            mm.idiomasDisponiveis = new[] { "English", "Português", "Español" };
            // Each level gets a preview object spaced 30 apart along x: Porto at 0, Militar at 30,
            // Shopping at 60.
            mm.inimigosRef = Niveis.Select((n, i) => { var o = Objeto("previa" + n); o.transform.position = Em(30 * i); return o; }).ToArray();
            mm.proxyAvaliar = Objeto("proxyAvaliar");
            // At x = 90, the rating proxy takes the fourth slot of the same 30-unit spacing after
            // the three previews.
            mm.proxyAvaliar.transform.position = Em(90);
            // This sound is an AudioSource on the manager's own object; the remaining menu sounds
            // are bare clips.
            mm.alterarTema = FonteDeSom(mm.gameObject, "alterar_tema");
            mm.ganharPresente = Som("ganhar_presente");
            mm.checkboxTrueAc = Som("checkbox_ligada");
            mm.checkboxFalseAc = Som("checkbox_desligada");
            mm.selecionarNivelAc = Som("selecionar_nivel");
            mm.desbloquearNivelAc = Som("desbloquear_nivel");

            var canvas = Painel("Canvas");
            // The HUD component lives on the canvas object, and mm.hud links the manager back to
            // it.
            var hud = canvas.AddComponent<HUDHelperMenu>();
            mm.hud = hud;
            hud.canvasScaler = canvas.AddComponent<CanvasScaler>();
            hud.moedas = Texto("moedas", canvas, "0");
            // Only the coin counter gets the "MainHUD" tag.
            hud.moedas.tag = "MainHUD";
            hud.fundo = Malha("fundo", canvas, "fundo_menu");
            // One background texture per level, built in Niveis order, such as "fundo_Porto" for
            // index 0.
            hud.fundosSelecao = Niveis.Select(n => Textura("fundo_" + n)).ToArray();
            hud.btMaisJogos = Botao("btMaisJogos", canvas, mm.VerMaisJogos);
            hud.lbBtMaisJogos = Texto("lbBtMaisJogos", hud.btMaisJogos.gameObject);
            hud.btAvaliarJogo = Botao("btAvaliarJogo", canvas, mm.AvaliarJogo);
            Botao("btOpcoes", canvas, mm.AbrirMenuOpcoes);
            // The final false makes the gift button start inactive, so it stays off screen until
            // activated.
            hud.botaoPresente = Botao("btPresente", canvas, mm.AbrirJanelaDePresente, false);

            hud.grupoSelecao = Painel("grupoSelecao", canvas);
            var g = hud.grupoSelecao;
            // The arrows move the selection one step each way by passing -1 or +1 to the same
            // method.
            hud.btEsquerda = Botao("btEsquerda", g, () => mm.TrocarSelecaoGUI(-1));
            hud.btDireita = Botao("btDireita", g, () => mm.TrocarSelecaoGUI(1));
            hud.selecionarNivel = Botao("btConfirmar", g, mm.ConfirmarSelecaoGUI);
            hud.recordeNivel = Texto("recordeNivel", g);
            hud.lbNomeMapa = Texto("lbNomeMapa", g, ativo: false);
            // The unlock button starts hidden; its price text is a child of the button, so it
            // hides and shows along with it.
            hud.desbloquear = Botao("btDesbloquear", g, mm.DesbloquearNivelGUI, false);
            hud.textoBtDesbloquear = Texto("precoDesbloquear", hud.desbloquear.gameObject);
            hud.abrirLoja = Botao("btLoja", g, mm.AbrirLojaGUI);
            // Both shop buttons open the same shop; the green one starts inactive.
            hud.btLojaVerde = Botao("btLojaVerde", g, mm.AbrirLojaGUI, false);
            hud.estrelaSprt = Figura("estrela");
            hud.estrelaVaziaSprt = Figura("estrela_vazia");
            // Five star icons are named estrela1 through estrela5; Enumerable.Range(1, 5) yields
            // the values 1 to 5.
            hud.estrelasIcos = Enumerable.Range(1, 5).Select(i => Imagem("estrela" + i, g)).ToArray();
            // The proxy button is created inactive, and only its GameObject is kept.
            mm.btSelecaoProxy = Botao("btSelecaoProxy", g, ativo: false).gameObject;

            // The rating panel is a child of the selection group and starts inactive, so neither
            // it nor its buttons are printed until it is shown.
            var avaliar = Painel("avaliarPanel", g, false);
            hud.avaliarPanel = avaliar;
            var ua = avaliar.AddComponent<TextosUIAvaliar>();
            // The same TextosUIAvaliar component is assigned to both manager fields.
            mm.textosUIAvaliar = mm.uiAvaliar = ua;
            ua.lbAvaliarPanel = Texto("lbAvaliarPanel", avaliar);
            ua.btPreAvaliarSim = Botao("btPreAvaliarSim", avaliar, mm.GostouDoJogo);
            ua.lbBtPreAvaliarSim = Texto("lbBtPreAvaliarSim", ua.btPreAvaliarSim.gameObject);
            ua.btPreAvaliarNao = Botao("btPreAvaliarNao", avaliar, mm.NaoGostouDoJogo);
            ua.lbBtPreAvaliarNao = Texto("lbBtPreAvaliarNao", ua.btPreAvaliarNao.gameObject);
            // Only the two pre-rating answers start visible; the follow-up buttons (rate now,
            // later, dismiss) start inactive.
            ua.btAvaliarSim = Botao("btAvaliarSim", avaliar, mm.AvaliarAgora, false);
            ua.lbBtAvaliarSim = Texto("lbBtAvaliarSim", ua.btAvaliarSim.gameObject);
            ua.btAvaliarMaisTarde = Botao("btAvaliarMaisTarde", avaliar, mm.NaoAvaliarAgora, false);
            ua.lbBtAvaliarMaisTarde = Texto("lbBtAvaliarMaisTarde", ua.btAvaliarMaisTarde.gameObject);
            ua.btDispensarAvaliacao = Botao("btDispensarAvaliacao", avaliar, mm.DispensarQuestionarioDeAvaliacao, false);
            ua.lbBtDispensarAvaliacao = Texto("lbBtDispensarAvaliacao", ua.btDispensarAvaliacao.gameObject);

            // The options panel starts inactive; because Tela checks activeInHierarchy, none of
            // its children appear until it is opened.
            var opcoes = Painel("menuOpcoes", canvas, false);
            hud.menuOpcoes = opcoes;
            var to = opcoes.AddComponent<TextosMenuOpcoes>();
            mm.textosMenuOpcoes = to;
            // Sets the version string on the options texts.
            to.codigoVersao = "1.0";
            to.cabecalho = Texto("cabecalho", opcoes);
            to.idioma = Texto("lbIdioma", opcoes);
            // Only the left language button is kept in the HUD; the right one is built with its
            // action but is not stored.
            hud.btEsqIdioma = Botao("btEsqIdioma", opcoes, () => mm.AlternarIdioma(-1));
            to.idiomaEscolhido = Texto("idiomaEscolhido", opcoes);
            Botao("btDirIdioma", opcoes, () => mm.AlternarIdioma(1));
            to.som = Texto("lbSom", opcoes);
            // The five option checkboxes are plain Toggles with no listeners; "clicar" in Programa
            // flips isOn on them.
            hud.checkboxSom = Caixa("checkboxSom", opcoes);
            to.vibrar = Texto("lbVibrar", opcoes);
            hud.checkboxVibrar = Caixa("checkboxVibrar", opcoes);
            to.bateria = Texto("lbBateria", opcoes);
            hud.checkboxModoEconomico = Caixa("checkboxModoEconomico", opcoes);
            to.lbSombras = Texto("lbSombras", opcoes);
            hud.checkboxSombras = Caixa("checkboxSombras", opcoes);
            to.lbSocial = Texto("lbSocial", opcoes);
            hud.checkboxSocial = Caixa("checkboxSocial", opcoes);
            hud.btRemoverAds = Botao("btRemoverAds", opcoes, mm.AbrirTelaRemoverAds);
            to.lbBtRemoverAds = Texto("lbBtRemoverAds", hud.btRemoverAds.gameObject);
            to.btSeguirNoTwitter = Botao("btSeguirNoTwitter", opcoes, mm.SeguirNoTwitter);
            to.lbSeguirNoTwitter = Texto("lbSeguirNoTwitter", opcoes);
            to.versao = Texto("versao", opcoes);
            hud.btSobre = Botao("btSobre", opcoes, mm.AbrirTelaSobre);
            to.lbSobre = Texto("lbSobre", hud.btSobre.gameObject);
            to.btFechar = Botao("btFecharOpcoes", opcoes, mm.FecharMenuOpcoes);
            // The about screen is nested inside the options panel, so it can only appear while
            // options is active.
            hud.telaSobre = Painel("telaSobre", opcoes, false);
            to.lbCriadoPor = Texto("lbCriadoPor", hud.telaSobre);
            to.lbMusicBy = Texto("lbMusicBy", hud.telaSobre);
            to.lbSoundsBy = Texto("lbSoundsBy", hud.telaSobre);

            // The social message and "connecting" panels are separate canvas children and start
            // inactive.
            hud.msgSocialPanel = Painel("msgSocialPanel", canvas, false);
            hud.lbTituloPlatSocial = Texto("lbTituloPlatSocial", hud.msgSocialPanel);
            hud.msgSocial = Texto("msgSocial", hud.msgSocialPanel);
            Botao("btConectarSocial", hud.msgSocialPanel, mm.LogarSocial);
            Botao("btAgoraNao", hud.msgSocialPanel, mm.FecharMsgSocial);
            hud.conectandoSocialPanel = Painel("conectandoSocialPanel", canvas, false);
            hud.msgConectandoSocial = Texto("msgConectandoSocial", hud.conectandoSocialPanel);

            // The gift window starts inactive; its bonus message starts hidden inside it as well.
            hud.janelaPresente = Painel("janelaPresente", canvas, false);
            var p = hud.janelaPresente;
            hud.cabecalhoPresente = Texto("cabecalhoPresente", p);
            hud.quantidadePresente = Texto("quantidadePresente", p);
            hud.msgDobrarPresente = Texto("msgDobrarPresente", p);
            hud.botaoDobrarPresente = Botao("btDobrarPresente", p, mm.AssistirVideo);
            hud.msgBonus = Texto("msgBonus", p, ativo: false);
            hud.btFecharPresente = Botao("btFecharPresente", p, mm.FecharJanelaDePresente);
            hud.lbBotaoFecharPresente = Texto("lbBotaoFecharPresente", hud.btFecharPresente.gameObject);
            // Tela never prints this image: its name is excluded from the fill-percentage line,
            // and it has no sprite.
            hud.fade = Imagem("fade", canvas);

            // The shop is built last, as its own root object in the menu scene.
            Loja();
        }

        /// <summary>A loja persistente: seis expositores e a tela de remover anuncios.</summary>
        static void Loja()
        {
            // Painel with no parent still makes a UI object, so the shop root has a RectTransform.
            var raiz = Painel("LojaManager");
            var loja = raiz.AddComponent<LojaManager>();
            loja.canvasScaler = raiz.AddComponent<CanvasScaler>();
            loja.lojaUI = Painel("lojaUI", raiz, false);
            loja.msgErro = Texto("msgErro", loja.lojaUI, ativo: false);
            loja.hud = Painel("hudLoja", loja.lojaUI);
            loja.moedasHUDLoja = Texto("moedasLoja", loja.hud);
            loja.grupoExpositores = Painel("grupoExpositores", loja.lojaUI);
            // The six stands are named expositor1 to expositor6, and every one is set to sell
            // MOEDAS.
            loja.expositores = Enumerable.Range(1, 6).Select(i =>
            {
                var e = Painel("expositor" + i, loja.grupoExpositores).AddComponent<ExpositorLoja>();
                e.tipo = TipoItemInventario.MOEDAS;
                e.textoNomeProduto = Texto("nomeProduto" + i, e.gameObject);
                e.textoPrecoProduto = Texto("precoProduto" + i, e.gameObject);
                // The buy buttons are created without an action.
                e.botaoComprar = Botao("btComprar" + i, e.gameObject);
                return e;
            }).ToArray();
            // The first stand's buy button is the shop's btInicial.
            loja.btInicial = loja.expositores[0].botaoComprar;
            loja.grupoRemoverAds = Painel("grupoRemoverAds", loja.lojaUI);
            loja.lbRemoverAds = Texto("lbRemoverAds", loja.grupoRemoverAds);
            loja.descRemoverAds = Texto("descRemoverAds", loja.grupoRemoverAds);
            loja.precoRemoverAds = Texto("precoRemoverAds", loja.grupoRemoverAds);
            // The remove-ads and restore buttons call methods on the shop manager itself.
            loja.btRemoverAd = Botao("btComprarRemoverAds", loja.grupoRemoverAds, loja.RemoverAds);
            loja.btResgatarAds = Botao("btResgatarAds", loja.grupoRemoverAds, loja.ResgatarCompras);
            loja.lbBtResgatarAds = Texto("lbBtResgatarAds", loja.btResgatarAds.gameObject);
            loja.btFechar = Botao("btFecharLoja", loja.lojaUI, loja.FechouLoja);
        }

        /// <summary>Uma fase: a luz e os objetos noturnos, o jogador com as cancelas e os prefabs.</summary>
        static void Nivel(string nome)
        {
            // Levels place the camera at x = 0; Tela.Faixas reads this camera's projection matrix
            // to tell whether the image is mirrored.
            var cam = Camera(0);
            cam.gameObject.AddComponent<InverterCamera>();
            Objeto("HighresScreenshot").AddComponent<HighresScreenshot>();
            Objeto("EventSystem").AddComponent<EventSystem>();

            var lm = Objeto("LevelManager").AddComponent<LevelManager>();
            lm.nomeDoNivel = nome;
            lm.mCamera = cam;
            // The main light is a separate "Luz" object whose Light component is handed to the
            // level manager.
            lm.luzPrincipal = Componente<Light>("Luz");
            lm.temNoturno = true;
            // These three fields hold the night light colour, its intensity and the night ambient
            // colour.
            lm.corDaLuzNoite = new Color(0.3f, 0.3f, 0.6f);
            lm.intensidadeDaLuz = 0.4f;
            lm.corAmbienteNoite = new Color(0.1f, 0.1f, 0.2f);
            // Projectors and posts start inactive; the two of them together form the night object
            // list.
            var projetores = Objeto("projetores", ativo: false);
            var pisca = projetores.AddComponent<PiscaProjector>();
            // The four projector objects are children of the object carrying PiscaProjector; at
            // night Tela lists the active ones by name.
            pisca.projectorA = Objeto("projetorA", projetores);
            pisca.projectorB = Objeto("projetorB", projetores);
            pisca.projectorC = Objeto("projetorC", projetores);
            pisca.projectorD = Objeto("projetorD", projetores);
            var postes = Objeto("postes", ativo: false);
            lm.listaDeObjetosNoturnos = new[] { projetores, postes };
            var sinal = Componente<Animation>("sinalizador");
            // The beacon's Animation component starts disabled.
            sinal.enabled = false;
            lm.animacoesObjsNoturnos = new[] { sinal };
            lm.objetosQueVariam = new[] { Objeto("caixas"), Objeto("conteiner") };
            // The builder passed to Motor.Prefab captures nome: Shopping gets the variable
            // vehicle, and the other levels get the simple one, so "Porto" yields an object named
            // "VeiculoPorto".
            lm.prefabDoVeiculo = Motor.Prefab(() => nome == "Shopping" ? Prefabs.VeiculoVariavel(nome) : Prefabs.VeiculoSimples(nome));

            var gm = Objeto("GameManager").AddComponent<GameManager>();
            gm.prefabHUD = Motor.Prefab(Prefabs.HUD);
            gm.itens = Motor.Prefab(Prefabs.Itens);
            // Eight vehicles, with a spacing of 3 and a starting reaction time of 2.5.
            gm.qtdVeiculos = 8;
            gm.espacamentoVeiculos = 3;
            gm.tempoInicialDeReacao = 2.5f;
            gm.voltarAoMenuAc = Som("voltar_ao_menu");
            gm.pegarMoedaAc = Som("pegar_moeda");
            gm.ladoErradoAc = Som("lado_errado");
            gm.acabouTempoAc = Som("acabou_tempo");

            // Tela.Faixas measures every slot's distance from this object's x position.
            var jogador = Objeto("Jogador");
            gm.jogador = jogador;
            var pc = jogador.AddComponent<PlayerControls>();
            // The barrier pivot is a child of the player, and both barrier Animators sit under it.
            pc.eixoCancela = Objeto("eixoCancela", jogador);
            pc.cancelaDireitaAnim = Componente<Animator>("cancelaDireita", pc.eixoCancela);
            pc.cancelaEsquerdaAnim = Componente<Animator>("cancelaEsquerda", pc.eixoCancela);
            // The barrier-opening clip is played through an AudioSource on the player object.
            pc.audioSrc = FonteDeSom(jogador, "abrir_cancela");
            jogador.AddComponent<PlayerStatusGame>();
        }
    }
}
