/*
 * Turns gamepad, keyboard and on-screen button input into left/right gate moves and pause toggles
 * for the GameManager. Button listeners and the pause event are wired in Start, so the HUD
 * singleton and GameManager must exist by then. Every move goes through EfetivarInput, which
 * ignores input while paused, applies the direction swap, animates the matching gate, then passes
 * the direction on. The HUD's control group is shown, hidden and destroyed together with this
 * component.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class PlayerControls : MonoBehaviour {

	public static bool controlesInvertidos;
	public Animator cancelaDireitaAnim;
	public Animator cancelaEsquerdaAnim;
	public GameObject eixoCancela;
	GameManager gm;
	public bool inverterControles = false;

	public AudioSource audioSrc;

	// Use this for initialization
	void Awake () {
		// The static flag is the inverse of the inspector setting, which is exactly the case in
		// which EfetivarInput swaps directions.
		controlesInvertidos = !inverterControles;
	}

	void OnEnable()
	{
		if(HUDHelperGame.GetInstance())
		{
			HUDHelperGame.GetInstance().grupoControles.SetActive(true);
		}
	}

	void OnDisable()
	{
		if(HUDHelperGame.GetInstance())
		{
			HUDHelperGame.GetInstance().grupoControles.SetActive(false);
		}
	}

	void OnDestroy()
	{
		if(HUDHelperGame.GetInstance())
		{
			Destroy(HUDHelperGame.GetInstance().grupoControles);
		}
	}
	

	void EfetivarInput(Direcao dir)
	{
		if (GameManager.JogoEmPausa())
			return;
		
		// With inverterControles false, a DIREITA press becomes ESQUERDA and any other direction
		// becomes DIREITA; both the gate animation and the GameManager receive the swapped value.
		if(!inverterControles)
		{
			if(dir == Direcao.DIREITA)
			{
				dir = Direcao.ESQUERDA;
			}
			else
			{
				dir = Direcao.DIREITA;
			}
		}
		
		AtualizarCancelas (dir);
		gm.ProcessarInput(dir);
	}

	public void SomAbrirCancela()
	{
		if(audioSrc)
		{
			audioSrc.Play();
		}
	}

	public void AtualizarCancelas(Direcao dir)
	{
		switch (dir) {
		case Direcao.DIREITA:
			cancelaDireitaAnim.SetTrigger ("Abrir");
			break;
		case Direcao.ESQUERDA:
			cancelaEsquerdaAnim.SetTrigger ("Abrir");
			break;		
		}
		SomAbrirCancela();
	}

	// Use this for initialization
	void Start () {
		gm = GameManager.GetInstance ();
		if(HUDHelperGame.GetInstance())
		{
			HUDHelperGame.GetInstance().btEsquerda.onClick.AddListener(BtGUIEsquerda);
			HUDHelperGame.GetInstance().btDireita.onClick.AddListener(BtGUIDireita);
			HUDHelperGame.GetInstance().btPause.onClick.AddListener(BtGUIPause);
			if(gm)
			{
				gm.EventoPauseToggle += HUDHelperGame.GetInstance().AtualizarHUDemPausa;
				HUDHelperGame.GetInstance().menuDoEmPausa.onClick.AddListener(gm.VoltarAoMenu);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameInfo.UsandoGamepad ()) {
			// GetButtonDown fires once per press and the axis sign picks the side, so holding the
			// stick does not repeat moves.
			if (Input.GetButtonDown ("Horizontal") && Input.GetAxis("Horizontal") < 0) {
				EfetivarInput (Direcao.ESQUERDA);
			}
			if (Input.GetButtonDown ("Horizontal") && Input.GetAxis("Horizontal") > 0) {
				EfetivarInput (Direcao.DIREITA);
			}
		}

		if (Input.GetKeyDown (KeyCode.Pause) || Input.GetKeyDown(KeyCode.Escape)) {
			BtPause ();
		}
	}

	void InputViaGUI(Direcao dir)
	{
		EfetivarInput (dir);
	}
	
	public void BtGUIDireita()
	{
		InputViaGUI (Direcao.DIREITA);
	}
	
	public void BtGUIEsquerda()
	{
		InputViaGUI (Direcao.ESQUERDA);
	}

	void BtGUIPause()
	{
		BtPause ();
	}

	void BtPause()
	{
		gm.PauseToggle ();
	}
}
