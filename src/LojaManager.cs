/*
 * Manages in-app purchases through Unity IAP as a persistent singleton: Awake builds a fixed
 * catalog, Start connects to the store, and the IStoreListener callbacks fill in prices, wire the
 * shop buttons and deliver purchases. The shop UI, opened by AbrirLoja in coin or ad-removal mode,
 * is redrawn by AtualizarUI from three flags: lojaPronta, erroAoCarregar and demorouParaCarregar.
 * Coin packs credit the player's inventory, while the ad-removal product goes to AnunciosHelper. A
 * timeout coroutine and a reconnect on each opening cover slow or failed initialization, and
 * ResgatarCompras restores earlier purchases.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;

public class LojaManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Raised by FechouLoja so the opener can react when the shop closes.
    /// </summary>
    public delegate void FecharLoja();
    public event FecharLoja AoFechar;


    public enum TipoLoja
    {
        MOEDAS, ADS
    }

    public CanvasScaler canvasScaler;
    public ExpositorLoja[] expositores;
    public Text moedasHUDLoja; 

    public GameObject lojaUI;
    public GameObject grupoExpositores;
    public Text msgErro;

    // remover ads
    public GameObject hud;
    public GameObject grupoRemoverAds;
    public Text lbRemoverAds;
    public Text descRemoverAds;
    public Text precoRemoverAds;
    public Text lbBtResgatarAds;
    public Button btResgatarAds;
    public Button btInicial;
    public Button btFechar;
    public Button btRemoverAd;

    /// <summary>
    /// Looked up again on every AbrirLoja, since the menu, HUD and player may belong to the current
    /// scene.
    /// </summary>
    private CanvasScaler menuCanvasScaler;
    private Text mHUDmoedas;
    private PlayerStatus playerStatus;

    private ProdutoIAP[] produtos;

    /// <summary>
    /// Assigned only in OnInitialized, so purchases and restores need the store to have initialized
    /// first.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;

    /// <summary>
    /// lojaPronta means the store initialized; erroAoCarregar marks a failed or offline connection;
    /// demorouParaCarregar marks the 45-second timeout.
    /// </summary>
    private bool lojaPronta = false;
    private bool erroAoCarregar = false;
    private bool demorouParaCarregar = false;
    private Textos textos;
    private TipoLoja tipoLoja;
    /// <summary>
    /// True while a restore is in progress; blocks closing the shop and pauses the HUD mirror in
    /// Update.
    /// </summary>
    private bool resgatandoCompras = false;

    private static LojaManager instance;

    public static LojaManager GetInstance()
    {
        return instance;
    }

    public TipoLoja GetTipoLoja()
    {
      return tipoLoja;
    }

    // Use this for initialization
    void Awake()
    {

        // The first instance survives scene loads; a later copy destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
        


        if (lojaPronta)
            return;

        // Seven entries: indices 0 to 5 are consumable coin packs whose quantidade is the number
        // of coins credited, and index 6 is the non-consumable ad removal, which other methods
        // reach by the fixed index 6.
        produtos = new ProdutoIAP[7];

        produtos[0] = new ProdutoIAP();
        produtos[0].codigo = "Pacote_01_mds100";
        produtos[0].quantidade = 100;
        produtos[0].codGooglePlay = "blocky_gate.moedas100";
        produtos[0].codAppStore = "blocky_gate.moedas100";
        produtos[0].codWindowsStore = string.Empty;
        produtos[0].codAmazonStore = "blocky_gate.moedas100";
        produtos[0].codSamsungApps = "blocky_gate.moedas100";
        produtos[0].tipoDeProduto = ProductType.Consumable;
        produtos[0].tipoNoInventario = TipoItemInventario.MOEDAS;

        produtos[1] = new ProdutoIAP();
        produtos[1].codigo = "Pacote_02_mds200";
        produtos[1].quantidade = 200;
        produtos[1].codGooglePlay = "blocky_gate.moedas200";
        produtos[1].codAppStore = "blocky_gate.moedas200";
        produtos[1].codWindowsStore = string.Empty;
        produtos[1].codAmazonStore = "blocky_gate.moedas200";
        produtos[1].codSamsungApps = "blocky_gate.moedas200";
        produtos[1].tipoDeProduto = ProductType.Consumable;
        produtos[1].tipoNoInventario = TipoItemInventario.MOEDAS;

        produtos[2] = new ProdutoIAP();
        produtos[2].codigo = "Pacote_03_mds500";
        produtos[2].quantidade = 500;
        produtos[2].codGooglePlay = "blocky_gate.moedas500";
        produtos[2].codAppStore = "blocky_gate.moedas500";
        produtos[2].codWindowsStore = string.Empty;
        produtos[2].codAmazonStore = "blocky_gate.moedas500";
        produtos[2].codSamsungApps = "blocky_gate.moedas500";
        produtos[2].tipoDeProduto = ProductType.Consumable;
        produtos[2].tipoNoInventario = TipoItemInventario.MOEDAS;

        produtos[3] = new ProdutoIAP();
        produtos[3].codigo = "Pacote_04_mds1000";
        produtos[3].quantidade = 1000;
        produtos[3].codGooglePlay = "blocky_gate.moedas1000";
        produtos[3].codAppStore = "blocky_gate.moedas1000";
        produtos[3].codWindowsStore = string.Empty;
        produtos[3].codAmazonStore = "blocky_gate.moedas1000";
        produtos[3].codSamsungApps = "blocky_gate.moedas1000";
        produtos[3].tipoDeProduto = ProductType.Consumable;
        produtos[3].tipoNoInventario = TipoItemInventario.MOEDAS;


        produtos[4] = new ProdutoIAP();
        produtos[4].codigo = "Pacote_05_mds2000";
        produtos[4].quantidade = 2000;
        produtos[4].codGooglePlay = "blocky_gate.moedas2000";
        produtos[4].codAppStore = "blocky_gate.moedas2000";
        produtos[4].codWindowsStore = string.Empty;
        produtos[4].codAmazonStore = "blocky_gate.moedas2000";
        produtos[4].codSamsungApps = "blocky_gate.moedas2000";
        produtos[4].tipoDeProduto = ProductType.Consumable;
        produtos[4].tipoNoInventario = TipoItemInventario.MOEDAS;

        produtos[5] = new ProdutoIAP();
        produtos[5].codigo = "Pacote_06_mds5000";
        produtos[5].quantidade = 5000;
        produtos[5].codGooglePlay = "blocky_gate.moedas5000";
        produtos[5].codAppStore = "blocky_gate.moedas5000";
        produtos[5].codWindowsStore = string.Empty;
        produtos[5].codAmazonStore = "blocky_gate.moedas5000";
        produtos[5].codSamsungApps = "blocky_gate.moedas5000";
        produtos[5].tipoDeProduto = ProductType.Consumable;
        produtos[5].tipoNoInventario = TipoItemInventario.MOEDAS;

        produtos[6] = new ProdutoIAP();
        produtos[6].codigo = "Remover Ads";
        produtos[6].quantidade = 0;
        produtos[6].codGooglePlay = "blocky_gate.remover_ads";
        produtos[6].codAppStore = "blocky_gate.remove_ads";
        produtos[6].codWindowsStore = string.Empty;
        produtos[6].codAmazonStore = "blocky_gate.remover_ads";
        produtos[6].codSamsungApps = "blocky_gate.remover_ads";
        produtos[6].tipoDeProduto = ProductType.NonConsumable;
        produtos[6].tipoNoInventario = TipoItemInventario.INDEFINIDO;
    }

	// Use this for initialization
	void Start ()
    {
        textos = Textos.GetInstance();
        Conectar();
    }

    private void Conectar()
    {
        // Offline devices are marked as failed at once; AbrirLoja calls Conectar again the next
        // time the shop opens.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ErroAoCarregar();
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (ProdutoIAP p in produtos)
        {
            // Each product is registered under its internal codigo with a separate ID per store,
            // and the callbacks match products back by that codigo.
            builder.AddProduct(p.codigo, p.tipoDeProduto, new IDs { { p.codGooglePlay, GooglePlay.Name },
                                                                   { p.codAppStore, AppleAppStore.Name },
                                                                   { p.codWindowsStore, WindowsStore.Name },
                                                                   { p.codAmazonStore, AmazonApps.Name },
                                                                   { p.codSamsungApps, SamsungApps.Name }});
        }

        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed; the
        // coroutine started next flags a timeout if neither makes the store ready.
        UnityPurchasing.Initialize(this, builder);
        StartCoroutine(VerificarConexaoComALoja());
    }

    // Update is called once per frame
    void Update ()
    {
	    if(resgatandoCompras)
      {
        return;
      }

        if (lojaUI.activeInHierarchy)
        {
            if (mHUDmoedas != null)
            {
                // Copies the in-game coin HUD text into the shop's own coin label each frame while
                // the shop is visible.
                moedasHUDLoja.text = mHUDmoedas.text;
            }
        }
    }

    public void RemoverAds()
    {
        // Index 6 is the ad-removal entry built in Awake.
        Comprar(produtos[6]);
    }

    public void ResgatarCompras()
    {
        // The flag stays set until the restore callback clears it, so FechouLoja ignores clicks
        // meanwhile.
        resgatandoCompras = true;

        grupoRemoverAds.SetActive(false);
        msgErro.text = textos.msg05;
        msgErro.gameObject.SetActive(true);

        // Restored purchases are delivered through ProcessPurchase, which can change msgErro's
        // text before this callback runs.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((bool result) =>
        {
            resgatandoCompras = false;

            // The panel comes back only if the message is still the waiting text; after
            // AnunciosRemovidos swapped it for msg06, the success message stays on screen.
            if (msgErro.text.Equals(textos.msg05))
            {
                msgErro.gameObject.SetActive(false);
                grupoRemoverAds.SetActive(true);
            }
        });
    }

    private void Comprar(ProdutoIAP produto)
    {
        UIAudioHelper.ClickBotao();
        AnalyticsHelper.ClicouEmItemDaLoja(produto.codigo);
        // The result returns later through ProcessPurchase or OnPurchaseFailed, not from this
        // call.
        controller.InitiatePurchase(produto.codigo);      
    }

    /// <summary>
    /// Finds the product by internal codigo: ad removal takes its own path, coin packs add
    /// quantidade of tipoNoInventario to the inventory, and an unknown code does nothing.
    /// </summary>
    private void EntregarProduto(string codigoProduto)
    {
        foreach (ProdutoIAP p in produtos)
        {

            if (p.codigo.Equals(codigoProduto))
            {
                if(p.codigo.Equals(produtos[6].codigo))
                {
                    AnunciosRemovidos();
                    return;
                }

                // playerStatus is assigned in AbrirLoja; while it is null the coin pack is not
                // added.
                if (playerStatus != null)
                {
                    playerStatus.AdicionarItemAoInventorio(p.tipoNoInventario, p.quantidade);
                }
            
                return;
            }
        }
    }

    /// <summary>
    /// Gathers references for this opening, shows the shop and redraws it, then reconnects if the
    /// previous attempt failed.
    /// </summary>
    public void AbrirLoja(TipoLoja tipo)
    {
        playerStatus = PlayerStatus.GetInstance();
        menuCanvasScaler = HUDHelper.GetCanvasScaler();

        // Copies the menu's width/height match so the shop scales the same way as the menu.
        if (canvasScaler && menuCanvasScaler != null)
        {
            canvasScaler.matchWidthOrHeight = menuCanvasScaler.matchWidthOrHeight;
        }

        // The Text on the MainHUD-tagged object is the coin counter that Update mirrors.
        GameObject o = GameObject.FindGameObjectWithTag("MainHUD");

        if (o)
        {
            mHUDmoedas = o.GetComponent<Text>();
        }

        tipoLoja = tipo;
        textos = Textos.GetInstance();
        lojaUI.gameObject.SetActive(true);
        AtualizarUI();


        if(erroAoCarregar)
        {
          Conectar();
        }
    }

    /// <summary>
    /// Chooses what is visible from lojaPronta and tipoLoja: a ready MOEDAS shop shows the slots
    /// and HUD, a ready ADS shop shows only the ad-removal panel, and a shop that is not ready
    /// hides both and shows msgErro, which reads msg02 after a failure or timeout and msg01 while
    /// loading.
    /// </summary>
    public void AtualizarUI()
    {
        if(erroAoCarregar || demorouParaCarregar)
        {
            msgErro.text = textos.msg02;
        }
        else
        {
            msgErro.text = textos.msg01;
        }

        // With a gamepad the close button is hidden and focus goes to a starting button below, so
        // navigation begins on a valid control.
        if(GameInfo.UsandoGamepad())
        {
            btFechar.gameObject.SetActive(false);
        }
    

        if (lojaPronta)
        {
            if (tipoLoja == TipoLoja.MOEDAS)
            {
                grupoRemoverAds.gameObject.SetActive(false);
                grupoExpositores.gameObject.SetActive(true);
                hud.gameObject.SetActive(true);

                if (GameInfo.UsandoGamepad())
                {
                    EventSystem.current.SetSelectedGameObject(btInicial.gameObject);
                }
            }
            else if (tipoLoja == TipoLoja.ADS)
            {
                // Remover Ads
                btResgatarAds.gameObject.SetActive(false);
                grupoExpositores.gameObject.SetActive(false);
                hud.gameObject.SetActive(false);
                grupoRemoverAds.gameObject.SetActive(true);

                if (GameInfo.UsandoGamepad())
                {
                    EventSystem.current.SetSelectedGameObject(btRemoverAd.gameObject);
                }
            }

            msgErro.gameObject.SetActive(false);
        }
        else
        {
            hud.gameObject.SetActive(false);
            grupoRemoverAds.gameObject.SetActive(false);
            grupoExpositores.gameObject.SetActive(false);
            msgErro.gameObject.SetActive(true);
        }

        lbBtResgatarAds.text = textos.resgatar;
    }

    public void FechouLoja()
    {
        // Closing is ignored during a restore so the restore callback always finds the shop UI in
        // place.
        if(resgatandoCompras)
         return;

        msgErro.gameObject.SetActive(false);
        lojaUI.gameObject.SetActive(false);
        // The event is invoked directly, so at least one subscriber must be attached before the
        // shop closes.
        AoFechar();
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;

        // Nested loops copy the localized title, description and price from each store product
        // onto the catalog entry with the same codigo.
        foreach (Product p in controller.products.all)
        {
            foreach (ProdutoIAP pr in produtos)
            {
                if (p.definition.id.Equals(pr.codigo))
                {
                    pr.descricao = p.metadata.localizedDescription;
                    pr.custo = p.metadata.localizedPriceString;
                    pr.nome = p.metadata.localizedTitle;
                }
            }
        }

        // Slots are paired with catalog entries by index, so expositores[0] shows the 100-coin
        // pack, expositores[1] the 200-coin pack, and so on.
        for (int i = 0; i < expositores.Length; i++)
        {
            ExpositorLoja e = expositores[i].GetInstance();
            // prod is a new local on each pass, so each button's lambda captures its own product
            // instead of the shared loop counter.
            ProdutoIAP prod = produtos[i];
            e.textoNomeProduto.text = prod.nome;
            e.textoPrecoProduto.text = prod.custo;
            e.botaoComprar.onClick.AddListener(() => Comprar(prod));
        }

        lbRemoverAds.text = produtos[6].nome;
        descRemoverAds.text = produtos[6].descricao;
        precoRemoverAds.text = produtos[6].custo;

        // Clearing both error flags lets AtualizarUI show the catalog even after an earlier
        // failure or timeout.
        lojaPronta = true;
        erroAoCarregar = false;
        demorouParaCarregar = false;

        // A closed shop is redrawn by AbrirLoja on its next opening instead.
        if (lojaUI.gameObject.activeInHierarchy)
        {
            AtualizarUI();
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Ocorreu um erro ao conectar com a loja
        ErroAoCarregar();
    }

    /// <summary>
    /// Marks the store unusable; a visible shop is redrawn with the error message, and a closed one
    /// reconnects on the next AbrirLoja.
    /// </summary>
    public void ErroAoCarregar()
    {
        lojaPronta = false;
        erroAoCarregar = true;

        if (lojaUI.gameObject.activeInHierarchy)
        {
            AtualizarUI();
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        EntregarProduto(e.purchasedProduct.definition.id);
        // Complete tells Unity IAP that delivery is done right away, so the product is not sent to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        //n fazer nada
    }

    /// <summary>
    /// Polls lojaPronta once per second; if the store is still not ready after 45 checks, about 45
    /// seconds, it sets the timeout flag and redraws so msgErro reads msg02.
    /// </summary>
    IEnumerator VerificarConexaoComALoja()
    {
        const int maxTentativas = 45;
        int tentativas = 0;
        bool falhou = false;

        while (!lojaPronta)
        {
            if(tentativas >= maxTentativas)
            {
                falhou = true;
                break;
            }

            // The count goes up only after each wait, so the break comes on the 46th check, after
            // 45 one-second waits.
            yield return new WaitForSeconds(1);

            tentativas++;
        }

        if(falhou)
        {
            demorouParaCarregar = true;
            AtualizarUI();
        }      
    }

    private void AnunciosRemovidos()
    {
        AnunciosHelper.RemoverAds();

        // In the ADS shop the panel is replaced by msg06, which also stops ResgatarCompras's
        // callback from bringing the panel back.
        if (tipoLoja == TipoLoja.ADS)
        {
            grupoRemoverAds.SetActive(false);
            msgErro.text = textos.msg06;
            msgErro.gameObject.SetActive(true);
        }
    }
}
