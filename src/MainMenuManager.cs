/*
 * Runs the main menu scene: a level carousel the camera slides along, coin-priced level unlocks,
 * an optional extra rating slot, a daily gift, an options screen and store and social screens.
 * Awake stores the static instance and adds the PlayerStatusMenu component that every other method
 * reads and writes. Start hooks the store close event, sets the unlock price, draws the first
 * entry and may start the daily date check. TrocarSelecao is the hub: arrow buttons, gamepad input
 * in Update, social completion and rating dismissal all pass through it to move the index,
 * retarget the camera and toggle HUD buttons. AbrirTela records telaAtiva, which Escape in Update
 * uses for back navigation, and static fields keep the date check and gift state across reloads of
 * the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;

public class MainMenuManager : MonoBehaviour
{

	/// <summary>
	/// One object per carousel entry; the camera targets its x. indiceSelecao indexes this array
	/// and nomesNiveis in parallel.
	/// </summary>
	public GameObject[] inimigosRef;
	
	public Camera mCamera;

	public string[] nomesNiveis;

	/// <summary>
	/// Price added per level already unlocked; Start replaces it with the Amazon value on that
	/// platform.
	/// </summary>
	public int adicionalNovoNivel = 250,adicionalNovoNivelAmazon = 500;

	/// <summary>
	/// Public, but always overwritten by AtualizarCustoDeNovoNivel.
	/// </summary>
	public int custoNovoNivel;
	/// <summary>
	/// The first level's record must be strictly greater than this to offer the rating slot, so a
	/// record of exactly 150 does not qualify.
	/// </summary>
	public int pontuacaoParaAvaliar = 150;
	
	public HUDHelperMenu hud;

	public string[] idiomasDisponiveis;
	public TextosMenuOpcoes textosMenuOpcoes;
	public TextosUIAvaliar textosUIAvaliar;
	public GameObject proxyAvaliar;
	public TextosUIAvaliar uiAvaliar;
	private LojaManager lojaManager;

	/// <summary>
	/// Ranges from 0 to selecaoMax; the value inimigosRef.Length means the rating slot.
	/// </summary>
	private int indiceSelecao;
	/// <summary>
	/// Set when a level load starts and never cleared here; it blocks input and further confirms
	/// until the scene changes.
	/// </summary>
	private bool carregandoNivel;
	
	private PlayerStatusMenu playerStatus;
	/// <summary>
	/// Set in Awake, so the most recently awakened menu is the one returned.
	/// </summary>
	private static MainMenuManager instance;
	
	private enum TelaMenu {PRINCIPAL,LOJA,OPCOES,CREDITOS,PRESENTE,SOCIAL,REMOVER_ADS}
	
	private TelaMenu telaAtiva;
	
	/// <summary>
	/// The camera's starting x, added to each target x so the camera keeps the same offset from
	/// every entry.
	/// </summary>
	private float xOffset;
	private Vector3 posDestinoCamera;

	/// <summary>
	/// True while the rating slot is an extra carousel entry after the last level.
	/// </summary>
	private bool temAvaliar;
	/// <summary>
	/// Highest valid index, recomputed on each TrocarSelecao call from inimigosRef.Length and
	/// temAvaliar.
	/// </summary>
	private int selecaoMax;

	#region Ogg sfx
	
	/// <summary>
	/// Played whenever the carousel index actually moves or the language changes.
	/// </summary>
	public AudioSource alterarTema;
	
	public AudioClip ganharPresente;
	public AudioClip checkboxTrueAc;
	public AudioClip checkboxFalseAc;
	public AudioClip selecionarNivelAc;
	public AudioClip desbloquearNivelAc;
	
	#endregion
	
	public static MainMenuManager GetInstance()
	{
		return instance;
	}
		
	void Awake()
	{
		instance = this;
		playerStatus = gameObject.AddComponent<PlayerStatusMenu>();
		telaAtiva = TelaMenu.PRINCIPAL;
		// Read in Awake, before any target is set, so the offset is the scene's authored camera
		// position.
		xOffset = mCamera.transform.position.x;
	}	

	void OnDestroy()
	{
		// LojaManager is fetched as a separate instance, so the handler is removed here to stop it
		// calling into a destroyed menu.
		if(lojaManager)
		{
			lojaManager.AoFechar -= FecharLoja;
		}
		
	}
	
	void Start()
	{
		lojaManager = LojaManager.GetInstance();
		if(lojaManager)
		{
			lojaManager.AoFechar += FecharLoja;
		}
		
		AnalyticsHelper.VisitouTela("Menu Principal");
		
		AtualizarCustoDeNovoNivel();
		
		TrocarSelecao(0);

		// jaVerificouData is static, so the web date check runs once per app run; later menu loads
		// only re-show a pending gift.
		if(!jaVerificouData)
		{
			StartCoroutine(ChecarData());
		}else{
			if(temPresente)
			{
				HUDHelperMenu.GetInstance().MostrarBotaoPresente();
			}
		}

		posDestinoCamera = mCamera.transform.position;

		// AvaliouJogo is 1 after rating or answering "did not like", and 0 after "not now"; the
		// slot is only offered while the key is absent.
		if(PlayerPrefs.HasKey("AvaliouJogo"))
		{
			if(PlayerPrefs.GetInt("AvaliouJogo") == 1)
			{
				HUDHelperMenu.GetInstance().OcultarBotaoAvaliarJogo();
			}
		}else{

			// Example: a first-level record of 200 with the threshold at 150 sets temAvaliar.
			NivelInfo n = playerStatus.GetNivel(nomesNiveis[0]);		
			if(n != null && n.recorde > pontuacaoParaAvaliar){
				temAvaliar = true;
			}

		}	
	
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY || GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG)
		{
			// The "Social" key is written by LogarSocial, FecharMsgSocial and CheckboxSocial, so
			// this prompt appears only until the player answers it once.
			if(!PlayerPrefs.HasKey("Social"))
			{
				AbrirTela(TelaMenu.SOCIAL);
			}
		}
		
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON)
		{
			adicionalNovoNivel = adicionalNovoNivelAmazon;
		}
		
		// While a login or sync is running, the menu waits; AguardouSocial then recomputes the
		// price and redraws the selection.
		if(SocialHelper.Conectando() || SocialHelper.Sincronizando())
		{
			HUDHelperMenu.GetInstance().AguardouSocial += AguardouSocial;
			HUDHelperMenu.GetInstance().MostrarPanelConectandoSocial();
		}

	}
	
	void Update()
	{
		// Exponential approach: each frame moves deltaTime*10 of the remaining distance (about a
		// sixth at 60 fps), and it stops once within 0.01 units.
		if(Vector3.Distance(posDestinoCamera,mCamera.transform.position)>0.01f)
		{
			mCamera.transform.position = Vector3.Lerp(mCamera.transform.position,posDestinoCamera,Time.deltaTime*10f);
		}
		
		// Escape and gamepad navigation are ignored while a level is loading or social work is in
		// progress.
		if(carregandoNivel || SocialHelper.Conectando() || SocialHelper.Sincronizando()) return;
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(telaAtiva == TelaMenu.PRINCIPAL)
			{
				Application.Quit();
			}else if(telaAtiva == TelaMenu.LOJA || telaAtiva == TelaMenu.REMOVER_ADS)
			{
				// The store is closed through LojaManager, which raises AoFechar, so FecharLoja
				// updates telaAtiva.
				if(lojaManager)
				{
					lojaManager.FechouLoja();
				}
			}else if(telaAtiva == TelaMenu.OPCOES)
			{
				FecharMenuOpcoes();
				// Returns so the same frame does not also process gamepad navigation.
				return;
			}
		}

		// Left and right move the carousel only while focus is on the play, unlock or proxy
		// button; elsewhere horizontal input is left to UI navigation.
		if(GameInfo.UsandoGamepad()){
			
			if(Input.GetButtonDown("Horizontal") && Input.GetAxis("Horizontal") < 0)
			{

				// On the rating slot, left from either "yes" button leaves the slot for the last
				// level.
				if(uiAvaliar && uiAvaliar.GetPodeIrParaEsquerda())
				{
					if(EventSystem.current.currentSelectedGameObject == uiAvaliar.btPreAvaliarSim.gameObject
					   || EventSystem.current.currentSelectedGameObject == uiAvaliar.btAvaliarSim.gameObject){

						TrocarSelecao(-1);
						return;
					}
				}

				if(EventSystem.current.currentSelectedGameObject == HUDHelperMenu.GetInstance().selecionarNivel.gameObject
				   || EventSystem.current.currentSelectedGameObject == HUDHelperMenu.GetInstance().desbloquear.gameObject
				   || EventSystem.current.currentSelectedGameObject == btSelecaoProxy)
				{
					TrocarSelecao(-1);
				}			
				
			}
			
			if(Input.GetButtonDown("Horizontal") && Input.GetAxis("Horizontal") > 0)
			{
				
				if(EventSystem.current.currentSelectedGameObject == HUDHelperMenu.GetInstance().selecionarNivel.gameObject
				   || EventSystem.current.currentSelectedGameObject == HUDHelperMenu.GetInstance().desbloquear.gameObject
				   || EventSystem.current.currentSelectedGameObject == btSelecaoProxy)
				{
					TrocarSelecao(1);
				}			
				
			}
		}
	}
	
	private void AtualizarCustoDeNovoNivel()
	{
		// Example: with 3 levels unlocked and an increment of 250, the price is 1000+250*2 = 1500;
		// with only one unlocked it is 1000.
		custoNovoNivel = 1000+(adicionalNovoNivel*(playerStatus.GetTotalDeNiveisDesbloqueados()-1));
		HUDHelperMenu.GetInstance().textoBtDesbloquear.text = custoNovoNivel+"";
	}
	
	#region Chamadas de eventos na interface
	
	
	/// <summary>
	/// Thin wrappers so UI button events can reach the private carousel methods.
	/// </summary>
	public void TrocarSelecaoGUI(int dir)
	{
		TrocarSelecao(dir);
	}
	
	public void ConfirmarSelecaoGUI()
	{
		ConfirmarSelecao();
	}
	
	public void DesbloquearNivelGUI()
	{
		DesbloquearNivel();
	}

	public void AbrirLojaGUI()
	{
		UIAudioHelper.ClickBotao();
		AbrirTela(MainMenuManager.TelaMenu.LOJA);
	}

	/// <summary>
	/// Called through LojaManager.AoFechar. A store opened in remove-ads mode returns to the
	/// options screen; otherwise it returns to the main screen.
	/// </summary>
	private void FecharLoja()
	{
		UIAudioHelper.ClickBotao();
		if(telaAtiva == TelaMenu.REMOVER_ADS){
			AbrirTela(MainMenuManager.TelaMenu.OPCOES);
		}else{
			AbrirTela(MainMenuManager.TelaMenu.PRINCIPAL);
		}
	}

	public void AbrirTelaRemoverAds()
	{
		UIAudioHelper.ClickBotao();
		AbrirTela(MainMenuManager.TelaMenu.REMOVER_ADS);
	}

	/// <summary>
	/// Sets telaAtiva first, then hides the selection layout, options menu and social popup so only
	/// the target screen's elements show. The store cases do nothing without a LojaManager, and
	/// CREDITOS has no case, so it only clears the screen.
	/// </summary>
	private void AbrirTela(TelaMenu tela)
	{
		telaAtiva = tela;		
		hud.DesativarLayoutSelecao();
		HUDHelperMenu.GetInstance().FecharMenuOpcoes();
		HUDHelperMenu.GetInstance().DesativarPopupSocial();
		
		switch(tela)
		{
		case TelaMenu.LOJA:
			if(lojaManager)
			{
				lojaManager.AbrirLoja(LojaManager.TipoLoja.MOEDAS);
				AnalyticsHelper.AbriuLoja();
			}
		break;
		case TelaMenu.OPCOES:
			HUDHelperMenu.GetInstance().AbrirMenuOpcoes();
			
			if(GameInfo.UsandoGamepad())
			{
				EventSystem.current.SetSelectedGameObject(hud.btEsqIdioma.gameObject);
			}
			AnalyticsHelper.VisitouTela("Menu Opções");
			break;
		case TelaMenu.PRINCIPAL:
			hud.AtivarLayoutSelecao();
			textosUIAvaliar.AtualiarTextos();
			
			if(GameInfo.UsandoGamepad())
			{
				EventSystem.current.SetSelectedGameObject(hud.selecionarNivel.gameObject);
			}
			
			AnalyticsHelper.VisitouTela("Menu Principal");
			
			// Redraws the HUD for the current index, since the selection layout was just
			// re-enabled.
			TrocarSelecao(0);
			break;
		case TelaMenu.PRESENTE:
			// The gift's coins are granted as soon as this screen opens, not when it is closed.
			ObterPresente();
			if(GameInfo.UsandoGamepad())
			{
				EventSystem.current.SetSelectedGameObject(hud.btFecharPresente.gameObject);
			}
			AnalyticsHelper.VisitouTela("Obter Presente");
			break;
		case TelaMenu.SOCIAL:
			HUDHelperMenu.GetInstance().AtivarPopupSocial();
			AnalyticsHelper.VisitouTela("Tela Social");
			break;
		case TelaMenu.REMOVER_ADS :
			if(lojaManager)
			{
				lojaManager.AbrirLoja(LojaManager.TipoLoja.ADS);
				AnalyticsHelper.AbriuLoja();
			}
			break;
		}
	}

	#endregion
	
	
	/// <summary>
	/// Only the sign of dir matters; 0 just redraws. Example: with 4 entries and temAvaliar,
	/// selecaoMax is 4 and index 4 is the rating slot.
	/// </summary>
	private void TrocarSelecao(int dir)
	{
		selecaoMax = inimigosRef.Length -1;
		if(temAvaliar)
		{
			selecaoMax = inimigosRef.Length;
		}

		if(dir < 0 && indiceSelecao>0)
		{
			indiceSelecao--;
				// The sound plays only when the index really changes, not at either end of the
				// range.
				alterarTema.Play();
		}else if(dir > 0 && indiceSelecao<selecaoMax)
		{
			indiceSelecao++;
				alterarTema.Play();
		}
		// The rating slot can be removed while it is selected (NaoGostouDoJogo), so the index is
		// brought back within the range.
		if(indiceSelecao > selecaoMax)
		{
			indiceSelecao = selecaoMax;
		}
		
		HUDHelperMenu.GetInstance().AtualizarUI(indiceSelecao,selecaoMax,temAvaliar);
		
		if(temAvaliar && indiceSelecao == selecaoMax)
		{
			// The rating slot has no level object, so the camera targets proxyAvaliar instead.
			posDestinoCamera = new Vector3(proxyAvaliar.transform.position.x+xOffset,mCamera.transform.position.y,mCamera.transform.position.z);
			
			HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(false);
			HUDHelperMenu.GetInstance().btLojaVerde.gameObject.SetActive(false);
			HUDHelperMenu.GetInstance().abrirLoja.interactable = true;
			
			HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(false);
			HUDHelperMenu.GetInstance().recordeNivel.gameObject.SetActive(false);
			HUDHelperMenu.GetInstance().AtualizarEstrelas(-1);
			
			HUDHelperMenu.GetInstance().lbNomeMapa.gameObject.SetActive(false);
			
			HUDHelperMenu.GetInstance().avaliarPanel.SetActive(true);
			
			HUDHelperMenu.GetInstance().OcultarBotaoAvaliarJogo();
			
			// The gift button is hidden while on the rating slot; the else branch shows it again
			// if a gift is still pending.
			if(HUDHelperMenu.GetInstance().botaoPresente.gameObject.activeInHierarchy)
			{
				HUDHelperMenu.GetInstance().botaoPresente.gameObject.SetActive(false);
			}

		}else{

			if(temPresente)
			{
				if(!HUDHelperMenu.GetInstance().botaoPresente.gameObject.activeInHierarchy)
				{
					HUDHelperMenu.GetInstance().MostrarBotaoPresente();
				}
			}

			posDestinoCamera = new Vector3(inimigosRef[indiceSelecao].transform.position.x+xOffset,mCamera.transform.position.y,mCamera.transform.position.z);
			
			
			NivelInfo n = playerStatus.GetNivel(nomesNiveis[indiceSelecao]);
			
			// Leaving the rating slot hides its panel and restores the rating button unless
			// AvaliouJogo is 1.
			if(HUDHelperMenu.GetInstance().avaliarPanel.activeInHierarchy)
			{
				if(!PlayerPrefs.HasKey("AvaliouJogo"))
				{
					HUDHelperMenu.GetInstance().MostrarBotaoAvaliarJogo();
				}else if(PlayerPrefs.GetInt("AvaliouJogo") != 1){
					HUDHelperMenu.GetInstance().MostrarBotaoAvaliarJogo();
				}
				 
				HUDHelperMenu.GetInstance().avaliarPanel.SetActive(false);
			}

			if(GameInfo.UsandoGamepad()){
				// The proxy is hidden by default and re-enabled below only when an unlock can't be
				// afforded.
				if(btSelecaoProxy.activeInHierarchy)
				{
					btSelecaoProxy.SetActive(false);
				}
			}
			
			// A non-null NivelInfo shows the play button, record and stars; null shows the map
			// name and the unlock button.
			if(n!=null)
			{
				
				
				HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(false);
				HUDHelperMenu.GetInstance().btLojaVerde.gameObject.SetActive(false);
				HUDHelperMenu.GetInstance().abrirLoja.interactable = true;
				
				HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(true);
				HUDHelperMenu.GetInstance().recordeNivel.text = n.recorde + "";
				HUDHelperMenu.GetInstance().recordeNivel.gameObject.SetActive(true);
				HUDHelperMenu.GetInstance().AtualizarEstrelas(n.estrelas);
				
				HUDHelperMenu.GetInstance().lbNomeMapa.gameObject.SetActive(false);
		
				if(GameInfo.UsandoGamepad()){
					// Clearing first makes the next call a real change of selection even if the
					// play button was already selected.
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(HUDHelperMenu.GetInstance().selecionarNivel.gameObject);					
				}
				
			}else{
				
				
				HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(false);
				HUDHelperMenu.GetInstance().recordeNivel.gameObject.SetActive(false);
				HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(true);
				
				HUDHelperMenu.GetInstance().lbNomeMapa.text = Textos.GetInstance().GetNomeMapa(nomesNiveis[indiceSelecao]);
				HUDHelperMenu.GetInstance().lbNomeMapa.gameObject.SetActive(true);
				
				// If the player can't afford the unlock, it is disabled and the green store button
				// shown; gamepad focus goes to btSelecaoProxy, on which Update still lets left and
				// right move the carousel.
				if(playerStatus.GetMoedas()< custoNovoNivel)
				{					
					HUDHelperMenu.GetInstance().btLojaVerde.gameObject.SetActive(true);
					HUDHelperMenu.GetInstance().abrirLoja.interactable = false;

					HUDHelperMenu.GetInstance().desbloquear.interactable = false;
					if(GameInfo.UsandoGamepad()){
						btSelecaoProxy.SetActive(true);
						EventSystem.current.SetSelectedGameObject(btSelecaoProxy);
					}
				}else{
					HUDHelperMenu.GetInstance().btLojaVerde.gameObject.SetActive(false);
					HUDHelperMenu.GetInstance().abrirLoja.interactable = true;
					HUDHelperMenu.GetInstance().desbloquear.interactable = true;

					if(GameInfo.UsandoGamepad()){
						EventSystem.current.SetSelectedGameObject(HUDHelperMenu.GetInstance().desbloquear.gameObject);					
					}

				}
				
				// -1 clears the stars for a level not yet unlocked.
				HUDHelperMenu.GetInstance().AtualizarEstrelas(-1);
			}
			
		}
		
	}

	public GameObject btSelecaoProxy;
	
	/// <summary>
	/// Loads only when the entry has a NivelInfo marked desbloqueado; the click sound plays either
	/// way. The scene name comes from NivelInfo.nome.
	/// </summary>
	private void ConfirmarSelecao()
	{
		if(carregandoNivel) return;

		UIAudioHelper.TocarClipe(selecionarNivelAc);

		NivelInfo n = playerStatus.GetNivel(nomesNiveis[indiceSelecao]);	

		
		if(n!=null){
			
			if(n.desbloqueado){	
				carregandoNivel = true;
				HUDHelperMenu.GetInstance().FecharFade();
				StartCoroutine(DelayCarregarCena(n.nome));
			}
		}
	}
		
	/// <summary>
	/// The one-second wait lets the fade started by FecharFade finish before the scene switch.
	/// </summary>
	IEnumerator DelayCarregarCena(string cena)
	{
		yield return new WaitForSeconds(1.0f);
		SceneManager.LoadScene(cena);
	}
	
	/// <summary>
	/// Order matters: coins are removed and the level unlocked before saving, and the price is
	/// recomputed after the unlock, so the next level costs more. Example: at 250 per level,
	/// unlocking a second level raises the next price from 1250 to 1500.
	/// </summary>
	private void DesbloquearNivel()
	{
		if(playerStatus.GetMoedas()>=custoNovoNivel)
		{
			AnalyticsHelper.DesbloquearCenario(nomesNiveis[indiceSelecao],custoNovoNivel);
			
			playerStatus.RemoverMoedas(custoNovoNivel);
			
			playerStatus.DesbloquearNivel(nomesNiveis[indiceSelecao]);

			playerStatus.SalvarSomenteInventario();
			
			HUDHelperMenu.GetInstance().desbloquear.gameObject.SetActive(false);
			HUDHelperMenu.GetInstance().selecionarNivel.gameObject.SetActive(true);
			
			UIAudioHelper.TocarClipeAtPoint(desbloquearNivelAc);
			
			AtualizarCustoDeNovoNivel();
			
			if(GameInfo.UsandoGamepad()){
				EventSystem.current.SetSelectedGameObject(HUDHelperMenu.GetInstance().selecionarNivel.gameObject);
			}
			
		}
	}
	
	#region HUD

	/// <summary>
	/// Picks a store search link for Google Play or Amazon and falls back to the web page on other
	/// platforms.
	/// </summary>
	public void VerMaisJogos()
	{
		string url = "http://www.studio.example/";
		
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY)
		{
			url = "market://search?q=pub:Example Studio";
		}else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON)
		{
			url = "amzn://apps/android?p=com.ExampleStudio.BlockyGate&showAll=1";
		}
		
		AnalyticsHelper.VerMaisJogos();
		UIAudioHelper.ClickBotao();
		if(url != string.Empty)
		{
			
			Application.OpenURL(url);
		}
	}
	
	/// <summary>
	/// Opens the platform's store page, then marks the game as rated so the button stays hidden on
	/// later visits. With a gamepad, focus moves to whichever of the unlock and play buttons can be
	/// used.
	/// </summary>
	public void AvaliarJogo()
	{
		string url = "http://www.studio.example/";
		
		if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY)
		{
			url = "market://details?id=com.ExampleStudio.BlockyGate";
		}else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON)
		{
			url = "amzn://apps/android?p=com.ExampleStudio.BlockyGate";
		}else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG)
		{
			url = "samsungapps://ProductDetail/com.ExampleStudio.BlockyGate";
		}
		
		if(url != string.Empty)
		{
			Application.OpenURL(url);
		}
		
		UIAudioHelper.ClickBotao();
		AnalyticsHelper.AvaliarJogo();
		
		HUDHelperMenu.GetInstance().OcultarBotaoAvaliarJogo();
		PlayerPrefs.SetInt("AvaliouJogo",1);


		
		if(GameInfo.UsandoGamepad()){
			if(HUDHelperMenu.GetInstance().desbloquear.gameObject.activeInHierarchy)
			{
				if(HUDHelperMenu.GetInstance().desbloquear.interactable){
					EventSystem.current.SetSelectedGameObject(HUDHelperMenu.GetInstance().desbloquear.gameObject);
				}else{
					EventSystem.current.SetSelectedGameObject(HUDHelperMenu.GetInstance().selecionarNivel.gameObject);
				}
			}else{
				EventSystem.current.SetSelectedGameObject(HUDHelperMenu.GetInstance().selecionarNivel.gameObject);
			}
		}
		
		// On the slot itself the questionnaire is dismissed; elsewhere the slot is just dropped
		// from the carousel.
		if(temAvaliar && indiceSelecao == selecaoMax)
		{
			DispensarQuestionarioDeAvaliacao();
		}else{
			
			if(temAvaliar)
			{
				temAvaliar = false;
				
				// selecaoMax still counts the removed slot, so one is subtracted here; the next
				// TrocarSelecao recomputes it.
				HUDHelperMenu.GetInstance().AtualizarUI(indiceSelecao,selecaoMax-1,temAvaliar);
			}
			
		}

	}
	
	/// <summary>
	/// Marks the social prompt answered, starts the login and returns to the main screen;
	/// AguardouSocial refreshes the menu once the connecting panel reports the wait is over.
	/// </summary>
	public void LogarSocial()
	{
		PlayerPrefs.SetInt("Social",1);
		HUDHelperMenu.GetInstance().MostrarPanelConectandoSocial();
		UIAudioHelper.ClickBotao();
		SocialHelper.Logar();
		AbrirTela(TelaMenu.PRINCIPAL);
		HUDHelperMenu.GetInstance().AguardouSocial += AguardouSocial;
		AnalyticsHelper.ConectouAoSocial(AuthorizationNetwork.Google);
	}
	
	/// <summary>
	/// Stores 0, so the key exists and Start won't show the social prompt again.
	/// </summary>
	public void FecharMsgSocial()
	{
		PlayerPrefs.SetInt("Social",0);
		UIAudioHelper.ClickBotao();
		AbrirTela(TelaMenu.PRINCIPAL);
	}
	
	public void AguardouSocial()
	{
		// Removes itself so each subscription triggers one refresh; every login path subscribes
		// again.
		HUDHelperMenu.GetInstance().AguardouSocial -= AguardouSocial;
		AtualizarCustoDeNovoNivel();
		TrocarSelecao(0);	
	}

	public void SeguirNoTwitter()
	{
		UIAudioHelper.ClickBotao();
		Application.OpenURL("https://twitter.com/ExampleStudio");
		AnalyticsHelper.SeguirNoTwitter();
	}

	/// <summary>
	/// Static so it survives reloading the menu scene.
	/// </summary>
	static bool jaVerificouData = false;

	/// <summary>
	/// The flag is set before the first yield, so a menu reload during the request won't start a
	/// second check.
	/// </summary>
	IEnumerator ChecarData()
	{
		jaVerificouData = true;

		yield return new WaitForSeconds(0.2f);
		
		string ultimoDiaJogado = playerStatus.GetUltimoDiaJogado();

		// dataAtual defaults to the saved day, so an empty reply compares equal and gives no gift.
		dataAtual = ultimoDiaJogado;
		
		string url = "http://www.studio.example/time.php";
		
		WWW www = new WWW (url);
		
		yield return www;
		timeData = www.text;
		
		// The text before the first '/' is taken as today's day; Split always returns at least one
		// element.
		string[] words= timeData.Split(new char[1]{'/'});
		
		if(words[0]!=null && !words[0].Equals(string.Empty))
		{
			dataAtual = words[0];
		}
		
		// With no saved day, today is stored and no gift is given; a differing saved day marks a
		// gift pending.
		if(ultimoDiaJogado != null)
		{
			if(!ultimoDiaJogado.Equals(dataAtual))
			{
				PresentearJogador();
				HUDHelperMenu.GetInstance().MostrarBotaoPresente();
			}
		}else{
			playerStatus.SetUltimoDiaJogado(dataAtual);
		}		
	}

	/// <summary>
	/// dataAtual is kept for ObterPresente, which saves it when the gift is collected.
	/// </summary>
	static string timeData,dataAtual;

	/// <summary>
	/// The last gift amount, added again if the player doubles it with a rewarded ad.
	/// </summary>
	int quantidadePresenteada;
	/// <summary>
	/// An instance field, so it resets when the menu scene reloads; within one menu it allows only
	/// one doubling.
	/// </summary>
	bool dobrouPresentes;
	/// <summary>
	/// Static so a pending gift survives scene reloads until collected.
	/// </summary>
	static bool temPresente = false;
	/// <summary>
	/// True while the gift window is open; AssistirVideo requires it.
	/// </summary>
	bool recuperouPresente;

	void PresentearJogador()
	{
		temPresente = true;
	}
	
	public void AbrirJanelaDePresente()
	{
		AbrirTela(TelaMenu.PRESENTE);
	}
	
	/// <summary>
	/// Saving dataAtual as the last day played stops the gift from repeating until the day changes.
	/// </summary>
	private void ObterPresente()
	{
		temPresente = false;
		
		recuperouPresente = true;
		playerStatus.SetUltimoDiaJogado(dataAtual);
		
		HUDHelperMenu.GetInstance().OcultarBotaoPresente();
		
		// The integer Random.Range excludes the upper bound, so the gift is 25, 50 or 75 coins.
		quantidadePresenteada = 25 * Random.Range(1,4);
		
		playerStatus.AddMoedas(quantidadePresenteada,true);
		
		playerStatus.SalvarSomenteInventario();
		
		// The window is told whether a rewarded ad is available, presumably to offer doubling.
		HUDHelperMenu.GetInstance().AbrirJanelaDePresente(quantidadePresenteada,AnunciosHelper.GetInstance().TemRewardedAd());
		
		UIAudioHelper.TocarClipe(ganharPresente);
	}
	
	public void FecharJanelaDePresente()
	{
		HUDHelperMenu.GetInstance().FecharJanelaDePresente();
		AbrirTela(TelaMenu.PRINCIPAL);
		
		recuperouPresente = false;
		
		UIAudioHelper.ClickBotao();
	}
	
	public void AssistirVideo()
	{
		// Runs only once per menu instance and only while the gift window is open.
		if(!dobrouPresentes && recuperouPresente){
			if(AnunciosHelper.GetInstance().TemRewardedAd())
			{
				AnunciosHelper.GetInstance().AoRetornarRewarded += HandleShowResult;
				AnunciosHelper.GetInstance().MostrarRewardedAd();
				
				AnalyticsHelper.AnuncioFoiIniciado(true,AdvertisingNetwork.Google,"Presente");
				
			}
		}
		
	}	

	void HandleShowResult(ResultadoRewarded result) {
		// Unsubscribes first so one ad result is handled only once.
		AnunciosHelper.GetInstance().AoRetornarRewarded -= HandleShowResult;
		
		switch (result) {
		case ResultadoRewarded.CONCLUIDO :
			// Adding quantidadePresenteada a second time doubles the gift; results other than
			// these two cases are ignored.
			playerStatus.AddMoedas(quantidadePresenteada,true);
			playerStatus.SalvarSomenteInventario();
			HUDHelperMenu.GetInstance().DobrouPresente(quantidadePresenteada);
			dobrouPresentes = true;
			
			AnalyticsHelper.TerminouDeVerAnuncio(true,AdvertisingNetwork.Google,"Presente");
			break;
		case ResultadoRewarded.CANCELADO :
			AnalyticsHelper.CancelouAnuncio(true,AdvertisingNetwork.Google,"Presente");
			break;
		}
	}

	#endregion

	#region Opções
		
	/// <summary>
	/// Listeners are added only after AtualizarUIdeOpcoes sets the checkboxes, so the initial
	/// values don't fire the sounds, analytics or social login in the handlers.
	/// </summary>
	public void AbrirMenuOpcoes()
	{

		HUDHelperMenu.GetInstance().AtualizarUIdeOpcoes(playerStatus.GetSom(),playerStatus.vibrar,playerStatus.modoEconomico,playerStatus.idioma);
		HUDHelperMenu.GetInstance().checkboxSom.onValueChanged.AddListener(CheckboxSom);
		HUDHelperMenu.GetInstance().checkboxVibrar.onValueChanged.AddListener(CheckboxVibrar);
		HUDHelperMenu.GetInstance().checkboxModoEconomico.onValueChanged.AddListener(CheckboxModoEconomico);
		HUDHelperMenu.GetInstance().checkboxSocial.onValueChanged.AddListener(CheckboxSocial);
		HUDHelperMenu.GetInstance().checkboxSombras.onValueChanged.AddListener(CheckboxSombras);
		SelecionarIdiomaCorreto();

		UIAudioHelper.ClickBotao();
		
		AbrirTela(TelaMenu.OPCOES);

	}
	
	public void FecharMenuOpcoes()
	{
		UIAudioHelper.ClickBotao();

		// With the About screen open, this only closes it; a second call saves the options,
		// removes the listeners added in AbrirMenuOpcoes and returns to the main screen.
		if(HUDHelperMenu.GetInstance().GetTelaSobreAberta())
		{
			HUDHelperMenu.GetInstance().FecharTelaSobre();

			if(GameInfo.UsandoGamepad()){
				EventSystem.current.SetSelectedGameObject(hud.btEsqIdioma.gameObject);
			}

		}else{

			playerStatus.SalvarSomenteOpcoes();
			HUDHelperMenu.GetInstance().checkboxSom.onValueChanged.RemoveListener(CheckboxSom);
			HUDHelperMenu.GetInstance().checkboxVibrar.onValueChanged.RemoveListener(CheckboxVibrar);
			HUDHelperMenu.GetInstance().checkboxModoEconomico.onValueChanged.RemoveListener(CheckboxModoEconomico);
			HUDHelperMenu.GetInstance().checkboxSocial.onValueChanged.RemoveListener(CheckboxSocial);
			HUDHelperMenu.GetInstance().checkboxSombras.onValueChanged.RemoveListener(CheckboxSombras);
			AbrirTela(TelaMenu.PRINCIPAL);
		}
	}

	/// <summary>
	/// Clears selection so no options control keeps gamepad focus behind the About screen.
	/// </summary>
	public void AbrirTelaSobre()
	{
		UIAudioHelper.ClickBotao();
		HUDHelperMenu.GetInstance().AbrirTelaSobre();
		EventSystem.current.SetSelectedGameObject(null);
	}

	public void CheckboxSombras(bool vl)
	{
		if(vl)
		{
			UIAudioHelper.TocarClipe(checkboxTrueAc);
			SombrasHelper.LigarSombras();
		}else{
			UIAudioHelper.TocarClipe(checkboxFalseAc);
			SombrasHelper.DesligarSombras();
		}

		AnalyticsHelper.ToggleOpcaoEvent("Opções","Sombras",vl);
	
	}

	/// <summary>
	/// Turning the box on repeats the LogarSocial login flow; turning it off stores 0 and logs out.
	/// </summary>
	public void CheckboxSocial(bool vl)
	{
		if(vl)
		{
			UIAudioHelper.TocarClipe(checkboxTrueAc);
			
			PlayerPrefs.SetInt("Social",1);
			HUDHelperMenu.GetInstance().MostrarPanelConectandoSocial();
			SocialHelper.Logar();
			
			HUDHelperMenu.GetInstance().AguardouSocial += AguardouSocial;

			AnalyticsHelper.ConectouAoSocial(AuthorizationNetwork.Google);
		}else{
			UIAudioHelper.TocarClipe(checkboxFalseAc);
			PlayerPrefs.SetInt("Social",0);
			SocialHelper.Deslogar();
		}

		AnalyticsHelper.ToggleOpcaoEvent("Opções","Social",vl);
	}
	
	public void CheckboxSom(bool vl)
	{
		playerStatus.SetSom(vl);
		if(vl)
		{
			// AudioListener.volume mutes or restores all game audio, so no confirm sound can play
			// when muting.
			AudioListener.volume = 1;
			UIAudioHelper.TocarClipe(checkboxTrueAc);
		}else{
			AudioListener.volume = 0;
		}

		AnalyticsHelper.ToggleOpcaoEvent("Opções","Som",vl);

	}
	
	public void CheckboxModoEconomico(bool vl)
	{
		playerStatus.SetupModoEconomico(vl);
		if(vl){
			UIAudioHelper.TocarClipe(checkboxTrueAc);
		}else{
			UIAudioHelper.TocarClipe(checkboxFalseAc);
		}			

		AnalyticsHelper.ToggleOpcaoEvent("Opções","Poupar Bateria",vl);
	}
	
	public void CheckboxVibrar(bool vl)
	{
		// Set directly on playerStatus and written to storage when FecharMenuOpcoes calls
		// SalvarSomenteOpcoes.
		playerStatus.vibrar = vl;
		if(vl){
			Handheld.Vibrate();
			UIAudioHelper.TocarClipe(checkboxTrueAc);
		}else{
			UIAudioHelper.TocarClipe(checkboxFalseAc);
		}
		AnalyticsHelper.ToggleOpcaoEvent("Opções","Vibrar",vl);
	}
	
	/// <summary>
	/// Position in idiomasDisponiveis; synced from the saved language when options open.
	/// </summary>
	int indiceIdioma = 0;
	
	/// <summary>
	/// Only Portuguese and Spanish are looked up by name; any other saved language selects index 0
	/// and shows English.
	/// </summary>
	void SelecionarIdiomaCorreto()
	{
		switch(playerStatus.GetIdioma())
		{
		case SystemLanguage.Portuguese:
			indiceIdioma = System.Array.IndexOf(idiomasDisponiveis,"Português");
			textosMenuOpcoes.AlterouIdioma("Português");
			break;
		case SystemLanguage.Spanish:
			indiceIdioma = System.Array.IndexOf(idiomasDisponiveis,"Español");
			textosMenuOpcoes.AlterouIdioma("Español");
			break;
		default:
			indiceIdioma = 0;
			textosMenuOpcoes.AlterouIdioma("English");
			break;
		}
	}
	
	/// <summary>
	/// Wraps at both ends. Example: with 3 languages, index 2 plus 1 becomes 0, and index 0 minus 1
	/// becomes 2. Names other than the two known ones save English.
	/// </summary>
	public void AlternarIdioma(int sentido)
	{		
		indiceIdioma+=sentido;
		
		if(indiceIdioma<0){
			indiceIdioma = idiomasDisponiveis.Length-1;
		}
		
		if(indiceIdioma>idiomasDisponiveis.Length-1){
			indiceIdioma = 0;
		}
		
		alterarTema.Play();
		
		string novoIdioma = idiomasDisponiveis[indiceIdioma];
		
		switch(novoIdioma)
		{
		case "Português":
			playerStatus.SetIdioma(SystemLanguage.Portuguese);
			textosMenuOpcoes.AlterouIdioma(novoIdioma);
			break;
		case "Español":
			playerStatus.SetIdioma(SystemLanguage.Spanish);
			textosMenuOpcoes.AlterouIdioma(novoIdioma);
			break;
		default:
			playerStatus.SetIdioma(SystemLanguage.English);
			textosMenuOpcoes.AlterouIdioma(novoIdioma);
			break;
		}
		
	}
	
	/// <summary>
	/// The first question answered yes moves the rating panel on to asking for a store rating.
	/// </summary>
	public void GostouDoJogo()
	{
		textosUIAvaliar.ConcluirPrimeiraQuestao(true);
		textosUIAvaliar.MostrarPerguntaParaAvaliar();
		
		textosUIAvaliar.lbAvaliarPanel.text = Textos.GetInstance().msg11;
		
		UIAudioHelper.ClickBotao();
	}
	
	public void AvaliarAgora()
	{
		AvaliarJogo();
	}
	
	/// <summary>
	/// Stores 0; the rating button stays available, but a later Start won't re-offer the slot
	/// because the key now exists.
	/// </summary>
	public void NaoAvaliarAgora()
	{
		PlayerPrefs.SetInt("AvaliouJogo",0);
		DispensarQuestionarioDeAvaliacao();
	}
	
	/// <summary>
	/// Stores 1 so the player is not asked again. temAvaliar is cleared while the panel stays on
	/// screen to show the feedback message.
	/// </summary>
	public void NaoGostouDoJogo()
	{
		PlayerPrefs.SetInt("AvaliouJogo",1);
		HUDHelperMenu.GetInstance().OcultarBotaoAvaliarJogo();
		
		textosUIAvaliar.ConcluirPrimeiraQuestao(false);
		textosUIAvaliar.MostrarRecadoFeedback();
		
		textosUIAvaliar.lbAvaliarPanel.text = Textos.GetInstance().msg12;
		
		temAvaliar = false;

		UIAudioHelper.ClickBotao();
	}
	
	public void DispensarQuestionarioDeAvaliacao()
	{
		temAvaliar = false;
		
		// Moves off the removed rating slot. This assumes the index was on that slot.
		indiceSelecao--;
		// Redraws with dir 0 so the shorter carousel takes effect and the camera moves to the
		// entry now selected.
		TrocarSelecao(0);
	}
	
	#endregion
}
