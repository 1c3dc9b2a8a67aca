/*
 * Runs one match of a left-or-right reaction game. Start builds a queue of vehicle slots ahead of
 * the player, each placed on a random side. Every input is judged against the slot at the front of
 * the queue: a match scores, refills time and moves that slot to a trail of passed slots, while a
 * mismatch ends the game. A reaction bar drains each frame at a rate that rises every 100 points,
 * and running out also ends the game. Trail slots are recycled to the back of the queue, sometimes
 * swapped for a bonus item. Game over settles stars, achievements and records, then exit buttons
 * fade out, may show an ad and load the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

/*
	Descricao: Esta classe gerencia o jogo em si.
	Contendo metodos capazes de posicionar os veiculos, iniciar partida, 
	controlar o tempo de reacao e a sua taxa de reducao tambem.
	Possui a peculeadaridade de ser singleton.
*/

public class GameManager : MonoBehaviour
{

    //Vars que serao definidas atraves da inspector
    public GameObject prefabHUD = null;
    /// <summary>
    /// Must carry PlayerControls and PlayerStatusGame components, and its position anchors where
    /// Start places the first vehicles.
    /// </summary>
    public GameObject jogador = null;

    //Quantidade de veiculos pre-instanciados
    public int qtdVeiculos;

    /// <summary>
    /// Distance along x between neighbouring slots, and also the step every slot moves on each
    /// correct answer.
    /// </summary>
    public float espacamentoVeiculos;
    public float tempoInicialDeReacao;
    /// <summary>
    /// Cap for tempoDeReacao and divisor for the HUD bar fraction; 2.5 seconds left with a cap of 5
    /// shows 0.5.
    /// </summary>
    public float maxTempoDeReacao = 5.0f;

    /// <summary>
    /// A recycled slot becomes an item when Random.Range(0, probabilidadeItens) returns 0, so 10
    /// gives a 1 in 10 chance.
    /// </summary>
    public int probabilidadeItens = 10;
    /// <summary>
    /// Seconds added per correct answer, only while the timer is draining, clamped to
    /// maxTempoDeReacao.
    /// </summary>
    public float incrementoDeTempoAoAcertar = 0.25f;

    /// <summary>
    /// Item prefabs, one picked at random; each needs a Slot component that is an Item, because
    /// ReordenarPool casts it.
    /// </summary>
    public Item[] itens;

    public AudioClip voltarAoMenuAc;
    public AudioClip pegarMoedaAc;
    public AudioClip ladoErradoAc;
    public AudioClip acabouTempoAc;

    //a classe eh um singleton por isso temos apenas uma var do tipo gameManager que eh a de instancia.
    private static GameManager gmInstance = null;
    /// <summary>
    /// Static so only one item is in play at a time; ReordenarPool spawns none while it is set, and
    /// AddSlotVencido destroys it and clears it.
    /// </summary>
    private static Item itemInstanciado = null;
    /// <summary>
    /// Static so JogoEmPausa can be read without an instance.
    /// </summary>
    private static bool jogoEmPausa = false;

    //Vars privadas que serao utilizadas pelo proprio gamemanger
    private ArrayList slots = null;
    /// <summary>
    /// Passed slots still shown behind the player; created on the first correct answer.
    /// </summary>
    private ArrayList slotsVencidos = null;
    private GameObject prefabVeiculo;

    private bool gameOver = false;
    private bool efetivouGameOver = false;
    /// <summary>
    /// Spawn position read by ReordenarPool; advanced per vehicle in Start and shifted back once
    /// afterwards.
    /// </summary>
    private Vector3 posVeiculo;

    private float tempoDeReacao;
    /// <summary>
    /// False while a freeze item is active, which stops both the draining and the refill on each
    /// hit.
    /// </summary>
    private bool reduzirTempo = false;

    /// <summary>
    /// Drain multiplier and the score that raises it next; at 100 points the rate becomes 1.2 and
    /// the threshold 200.
    /// </summary>
    private float taxaDeReducaoDoTempo = 1.0f;
    private int ptsParaAumentoDaTaxaRedTmp = 100;

    /// <summary>
    /// Input is ignored until Start has filled the queue.
    /// </summary>
    private bool setupCompleto = false;
    /// <summary>
    /// Set by the first input; the timer only drains after that.
    /// </summary>
    private bool partidaIniciada = false;
    /// <summary>
    /// True while the autoplay item drives the inputs; it also blocks new items from spawning.
    /// </summary>
    private bool automatico = false;

    private PlayerControls playerControls;
    private PlayerStatusGame playerStatus;
    /// <summary>
    /// Vehicle hidden while an item takes its place in the queue; it rejoins the rotation when the
    /// item is collected.
    /// </summary>
    private Veiculo veiculoInativoParaItem;

    /// <summary>
    /// Z offset of the two lanes: left-side slots sit at minus this value, right-side ones at plus
    /// it.
    /// </summary>
    public float espacamentoEntreColunas = 4;

    /// <summary>
    /// Makes the one-time shift of posVeiculo in ReordenarPool happen only once.
    /// </summary>
    private bool atualizouPosVeiculo = false;
    /// <summary>
    /// Stops a second rewarded ad from being offered after coins were doubled.
    /// </summary>
    private bool dobrouMoedas = false;

    private MotivoGameOver motivoGameOver;
    private AcaoPosGameOver acaoPosGameOver;
    /// <summary>
    /// Once set, Update stops and the exit buttons ignore further clicks.
    /// </summary>
    private bool saindoDoGameOver = false;

    private ConquistasManager conquistasManager;
    private PlacaresManager placaresManager;

    /// <summary>
    /// The hand hint loop keeps running while this is true.
    /// </summary>
    private bool oscilarInstrucoes = false;

    public delegate void AcaoPausar(bool emPausa);
    /// <summary>
    /// Raised by PauseToggle with the new pause state on every toggle.
    /// </summary>
    public event AcaoPausar EventoPauseToggle;

    /// <summary>
    /// Options are saved on resume only when a toggle was pressed during this pause.
    /// </summary>
    private bool alterouOpcoesDeJogo = false;

    //Metodo simples que retorna se estah em pause
    public static bool JogoEmPausa()
    {
        return jogoEmPausa;
    }

    //Retorna a instancia do gameManager
    public static GameManager GetInstance()
    {
        return gmInstance;
    }

    /// <summary>
    /// Called from outside; ReordenarPool checks the stored item before spawning another.
    /// </summary>
    public static void SetItemInstanciado(Item itIns)
    {
        itemInstanciado = itIns;
    }

    /*
		Define a instancia, obtem os gerenciadores de conquistas e placares e instancia o HUD.
	*/
    void Awake()
    {
        // Set in Awake so other objects can reach the instance from their own Start.
        gmInstance = this;
        conquistasManager = ConquistasManager.GetInstance();
        placaresManager = PlacaresManager.GetInstance();
        // The HUD is created here, ahead of Start, which looks up HUDHelperGame and its buttons.
        Instantiate(prefabHUD, Vector3.zero, Quaternion.identity);
    }
    void Start()
    {
        AnalyticsHelper.VisitouTela("In Game");


        if (jogador)
        {
            playerControls = jogador.GetComponent<PlayerControls>();
            // playerStatus is later used without a null check in scoring, game over and options.
            playerStatus = jogador.GetComponent<PlayerStatusGame>();
        }
        if (LevelManager.GetInstance())
        {
            // The vehicle prefab and level name come from LevelManager.
            prefabVeiculo = LevelManager.GetPrefabDoVeiculo();
            AnalyticsHelper.IniciouNivel(LevelManager.GetNomeDoNivel());
        }

        //Listeners dos botoes do hud do GameManager
        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().GetBotaoJogarDeNovo().onClick.AddListener(JogarDeNovo);
            HUDHelperGame.GetInstance().GetBotaoMenu().onClick.AddListener(VoltarAoMenu);
			HUDHelperGame.GetInstance().GetBotaoAssistirVideo().onClick.AddListener(AssistirVideo);
            HUDHelperGame.GetInstance().btTwitter.onClick.AddListener(Tweetar);
        }

        // Must exist before the loop below, because ReordenarPool appends each new slot to it.
        slots = new ArrayList();

        // The bar starts at tempoInicialDeReacao but does not drain until partidaIniciada is set.
        tempoDeReacao = tempoInicialDeReacao;
        reduzirTempo = true;

        //Instancia a quantidade de veiculos inimigos prooposta pelo usuario e adiciona ao a lista de slots.
        for (int count = 0; count < qtdVeiculos; count++)
        {
            // Each vehicle is one spacing further along x; with spacing 2 and the player at x 0,
            // the vehicles get x 2, 4, 6 and so on.
            posVeiculo = jogador.transform.position + new Vector3(espacamentoVeiculos * (count + 1), 0, 0);
            // Score is 0 here, so no item can be spawned, and slotsVencidos is still null, so
            // posVeiculo is used as set.
            InstanciarInimigo();
        }

        HUDHelperGame.GetInstance().AtualizarTempoDeReacao(tempoDeReacao / maxTempoDeReacao);
        setupCompleto = true;

        oscilarInstrucoes = true;
        StartCoroutine(OscilarMaosInstrutivas());
    }

    /// <summary>
    /// Blinks the hand that matches the front slot's side every 0.3 seconds, then hides both hands
    /// until the next cycle; removes the hints when the loop ends.
    /// </summary>
    IEnumerator OscilarMaosInstrutivas()
    {
        while (oscilarInstrucoes && !gameOver)
        {
            Slot sl = (Slot)slots[0];
            Direcao dir = sl.GetDirecao();
            // With inverted controls the hint shows the opposite hand to the slot's side.
            if (PlayerControls.controlesInvertidos)
            {
                if (dir == Direcao.ESQUERDA)
                {
                    dir = Direcao.DIREITA;
                }
                else
                {
                    dir = Direcao.ESQUERDA;
                }
            }

            if (dir == Direcao.ESQUERDA)
            {
                HUDHelperGame.GetInstance().maoEsquerda.gameObject.SetActive(true);
                HUDHelperGame.GetInstance().maoDireita.gameObject.SetActive(false);
            }
            else
            {
                HUDHelperGame.GetInstance().maoEsquerda.gameObject.SetActive(false);
                HUDHelperGame.GetInstance().maoDireita.gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(0.3f);
            UIAudioHelper.MaosInstrutivas();
            //Se tiver mais que 3 pontos ou o jogo tiver acabado, encerra as instrucoes

            if (playerStatus.GetPontuacao() > 3 || gameOver)
            {
                oscilarInstrucoes = false;
            }

            if (!oscilarInstrucoes)
            {
                break;
            }

            HUDHelperGame.GetInstance().maoEsquerda.gameObject.SetActive(false);
            HUDHelperGame.GetInstance().maoDireita.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            UIAudioHelper.MaosInstrutivas();
        }

        HUDHelperGame.GetInstance().RemoverInstrucoes();
    }

    /// <summary>
    /// On the Porto level hints keep running for players whose best score is 20 or less; on any
    /// other level the first input stops them.
    /// </summary>
    private void IniciarPartida()
    {
        partidaIniciada = true;
        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().PartidaIniciada();
        }

		if (LevelManager.GetNomeDoNivel().Equals("Porto"))
        {
            if (playerStatus.GetPontuacaoMaxima() > 20)
            {
                oscilarInstrucoes = false;
            }
        }
        else
        {
            oscilarInstrucoes = false;
        }
    }

    /*
		Processa a direcao escolhida pelo jogador, iniciando a partida caso ainda nao tenha
		sido iniciada, e atualiza as posicoes dos veiculos.
	*/
    public void ProcessarInput(Direcao dir)
    {
        // Input is dropped before setup finishes and after game over; the first accepted input
        // starts the match.
        if (!gameOver && setupCompleto)
        {
            if (!partidaIniciada)
            {
                IniciarPartida();
            }
            AtualizarPosicoes(dir);
        }
    }


    /*
		Instancia um veiculo inimigo e o adiciona aa pool de slots.
	*/
    private void InstanciarInimigo()
    {
        // The prefab must have a Slot component; ReordenarPool then positions it, picks its side
        // and queues it.
        GameObject sl = (GameObject)Instantiate(prefabVeiculo, posVeiculo, Quaternion.identity);

        Slot slot = sl.GetComponent<Slot>();
        ReordenarPool(slot);
    }

    /*
		Faz um incremento no tempo de reacao, limitado ao tempo maximo de reacao.
	*/
    private void IncrementarTempoDeReacao(float valor)
    {
        // Clamped to the cap: 4.9 plus 0.25 with a cap of 5 gives 5. The INC_TEMPO item passes the
        // cap itself, so the bar always fills.
        if (!gameOver)
        {
            tempoDeReacao += valor;
            if (tempoDeReacao > maxTempoDeReacao)
            {
                tempoDeReacao = maxTempoDeReacao;
            }
        }
    }

    //Metodo responsavel por atualizar o tempo de reacao a cada frame
    void Update()
    {
        if (gameOver || saindoDoGameOver)
        {
            return;
        }
        if (partidaIniciada)
        {
            // Reaching zero ends the game once, since Errou sets gameOver and the next frame
            // returns early.
            if (tempoDeReacao <= 0)
            {
                Errou(MotivoGameOver.FIM_DO_TEMPO);
                tempoDeReacao = 0;
                if (acabouTempoAc)
                {
                    AudioSource.PlayClipAtPoint(acabouTempoAc, Camera.main.transform.position);
                }
            }
            else if (reduzirTempo)
            {
                // deltaTime is scaled, so a pause (timeScale 0) stops the drain; at rate 1.4, one
                // second of play removes 1.4 seconds.
                tempoDeReacao -= Time.deltaTime * taxaDeReducaoDoTempo;
            }
            HUDHelperGame.GetInstance().AtualizarTempoDeReacao(tempoDeReacao / maxTempoDeReacao);
        }
    }

    /// <summary>
    /// Judges the front slot against the chosen side and advances every other slot one step:
    /// left-side slots sit at negated x and move by plus the spacing, right-side ones by minus it.
    /// </summary>
    private void AtualizarPosicoes(Direcao dirEscolhida)
    {
        Slot slotAFrente = null;
        bool acertou = true;

        //Percorre a pool dos veiculos da rua
        foreach (Slot slot in slots)
        {
            //Verifica se o veiculo em questao estah na superficie do pedestre (mainstreet no caso)
            //Caso estah verifica com a direcao escolhida dentro do objeto GameUI
            if (slots.IndexOf(slot) == 0)
            {
                //No caso eh alteradda a posicao do veiculo mas especifico.
                slotAFrente = slot;
                if (dirEscolhida != slotAFrente.GetDirecao())
                {
                    acertou = false;
                }
            }
            else
            {
                switch (slot.GetDirecao())
                {
                    //Caso contrario atualiza os demais objetos para frente.
                    case Direcao.ESQUERDA:
                        slot.SetPosicaoDestino(new Vector3(slot.GetPosicaoDestino().x + espacamentoVeiculos, slot.transform.position.y, -espacamentoEntreColunas));
                        break;
                    case Direcao.DIREITA:
                        slot.SetPosicaoDestino(new Vector3(slot.GetPosicaoDestino().x - espacamentoVeiculos, slot.transform.position.y, espacamentoEntreColunas));
                        break;
                }
            }
        }

        // Null only when the queue is empty, in which case the input has no effect.
        if (slotAFrente)
        {
            if (!acertou)
            {
                if (playerStatus.vibrar)
                {
                    Handheld.Vibrate();
                }

                // A wrong side ends the game at once, even with revives in the inventory.
                Errou(MotivoGameOver.LADO_ERRADO);
                if (ladoErradoAc)
                {
                    AudioSource.PlayClipAtPoint(ladoErradoAc, Camera.main.transform.position);
                }
            }
            else
            {
                playerStatus.AddPonto(1);
                // Every 100 points the drain speeds up by 0.2: at 100 the rate is 1.2, at 200 it
                // is 1.4.
                if (playerStatus.GetPontuacao() >= ptsParaAumentoDaTaxaRedTmp)
                {
                    ptsParaAumentoDaTaxaRedTmp += 100;
                    taxaDeReducaoDoTempo += 0.2f;
                }

                //Incrementa o tempo de reacao caso o tempo esteja sendo reduzido
                if (reduzirTempo)
                {
                    IncrementarTempoDeReacao(incrementoDeTempoAoAcertar);
                }


                // IsSubclassOf is true only for types derived from Veiculo, not for Veiculo
                // itself; a slot of neither kind is simply moved to the trail.
                if (slotAFrente.GetType().IsSubclassOf(typeof(Veiculo)))
                {
                    Veiculo v = (Veiculo)slotAFrente;
                    if (v.TemDrop() && acertou)
                    {
                        playerStatus.AddMoedas(v.GetMoedas(), false);
                        UIAudioHelper.TocarClipe(pegarMoedaAc);
                    }

                    v.Desativar();
                }
                else if (slotAFrente.GetType() == typeof(Item))
                {
                    // A collected item leaves the queue; if it hid a vehicle, that vehicle takes
                    // the item's destination and goes to the trail in its place.
                    slots.Remove(slotAFrente);
                    Item i = (Item)slotAFrente;
                    i.Coletou();
                    ProcessarItem(i.tipoDoItem);

                    if (veiculoInativoParaItem)
                    {
                        veiculoInativoParaItem.SetPosicaoDestino(i.GetPosicaoDestino());
                        slotAFrente = veiculoInativoParaItem;
                    }
                }

                // The passed slot moves from the active queue to the trail.
                slots.Remove(slotAFrente);
                AddSlotVencido(slotAFrente);
            }
        }
    }

    /// <summary>
    /// Appends to the trail and shifts every trail slot one step further. Once the trail holds more
    /// than four, the oldest one is recycled to the back of the queue, so the fifth correct answer
    /// is the first to recycle.
    /// </summary>
    private void AddSlotVencido(Slot slotVencido)
    {
        if (slotsVencidos == null)
        {
            slotsVencidos = new ArrayList();
        }

        slotsVencidos.Add(slotVencido);

        Slot slotAFrente = null;
        foreach (Slot slot in slotsVencidos)
        {
            if (slotsVencidos.IndexOf(slot) == 0)
            {
                slotAFrente = slot;
            }

            switch (slot.GetDirecao())
            {
                //Atualiza os objetos vencidos para frente.
                case Direcao.ESQUERDA:
                    slot.SetPosicaoDestino(new Vector3(slot.GetPosicaoDestino().x + espacamentoVeiculos, slot.transform.position.y, -espacamentoEntreColunas));
                    break;
                case Direcao.DIREITA:
                    slot.SetPosicaoDestino(new Vector3(slot.GetPosicaoDestino().x - espacamentoVeiculos, slot.transform.position.y, espacamentoEntreColunas));
                    break;
            }
        }

        if (slotAFrente && slotsVencidos.Count > 4)
        {
            slotsVencidos.Remove(slotAFrente);

            if (slotAFrente.GetType().IsSubclassOf(typeof(Veiculo)))
            {
                // Recycling the vehicle an item borrowed also destroys that item and clears it,
                // freeing the way for a new one.
                if (slotAFrente == veiculoInativoParaItem)
                {
                    veiculoInativoParaItem = null;
                    Destroy(itemInstanciado.gameObject);
                    itemInstanciado = null;
                }

                Veiculo slf = (Veiculo)slotAFrente;
                // Vehicles are reset before reuse; items are not.
                slf.Reiniciar();
            }

            ReordenarPool(slotAFrente);
        }
    }

    /// <summary>
    /// Puts a slot at posVeiculo on a random side, shows it, may swap it for an item and appends it
    /// to the queue.
    /// </summary>
    private void ReordenarPool(Slot slot)
    {
        // Runs only on the first recycle. With 10 vehicles, spacing 2, the player at x 0 and no
        // items, Start leaves x at 20; the shift gives 12, while the last queued slot has moved
        // five steps to 10, so recycled slots land one spacing behind it.
        if (!(slotsVencidos == null) && !atualizouPosVeiculo)
        {
            posVeiculo = posVeiculo - new Vector3(espacamentoVeiculos * 4, 0, 0);
            atualizouPosVeiculo = true;
        }
        slot.transform.position = posVeiculo;

        // The int overload returns 0 or 1, cast to Direcao; the switch below sets the lane, facing
        // and direction for ESQUERDA and DIREITA.
        Direcao dirAleatoria = (Direcao)Random.Range(0, 2);
        switch (dirAleatoria)
        {
            case Direcao.ESQUERDA:
                // Left side mirrors x, sits on the negative-z lane and faces -90 degrees.
                slot.transform.position = new Vector3(slot.transform.position.x * -1, slot.transform.position.y, -espacamentoEntreColunas);
                slot.transform.eulerAngles = new Vector3(0, -90, 0);
                slot.SetDirecao(Direcao.ESQUERDA);
                break;
            case Direcao.DIREITA:
                slot.transform.position = new Vector3(slot.transform.position.x, slot.transform.position.y, espacamentoEntreColunas);
                slot.transform.eulerAngles = new Vector3(0, 90, 0);
                slot.SetDirecao(Direcao.DIREITA);
                break;
        }

        slot.gameObject.SetActive(true);

        // Items appear only after 10 points, while the timer drains, outside autoplay and when no
        // other item exists.
        if (!automatico && !itemInstanciado && reduzirTempo && playerStatus.GetPontuacao() > 10)
        {
            int ocasiao = Random.Range(0, probabilidadeItens);

            //K = 1 chance de produzir um item no jogo a cada N carros (definido na var probabilidadeItens atraves da inspector)
            if (ocasiao == 0)
            {
                slots.Remove(slot);

                //Altera o veiculo em questao pra tornar inativo e permitir a instanciacao do item
                veiculoInativoParaItem = (Veiculo)slot;
                veiculoInativoParaItem.gameObject.SetActive(false);

                //Adquire o objeto correspondente ao filho de itens
                GameObject itIn = itens[Random.Range(0, itens.Length)].gameObject;
                GameObject item = (GameObject)Instantiate(itIn, Vector3.zero, Quaternion.identity);

                Slot s = item.GetComponent<Slot>();
                Item it = (Item)s;

                it.SetSlotQueOcupou(veiculoInativoParaItem);
                s.SetDirecao(slot.GetDirecao());
                s.transform.position = slot.transform.position;
                s.transform.eulerAngles = slot.transform.eulerAngles;

                slot = s;
            }
        }

        slots.Add(slot);
        // The destination starts at the current position, so the slot stays put until the next
        // advance.
        slot.SetPosicaoDestino(slot.transform.position);
    }

    //Metodo simples que define uma tela de gameOver
    private void Errou(MotivoGameOver motivo)
    {
        gameOver = true;
        motivoGameOver = motivo;
        EfetivarGameOver();
    }

    /// <summary>
    /// Order matters: controls go first, then stars are saved on the level, achievements are
    /// checked with this match's stars, and the best score is compared before FinalizarPartida
    /// runs.
    /// </summary>
    private void EfetivarGameOver()
    {
        efetivouGameOver = true;

        if (playerControls)
        {
            Destroy(playerControls);
        }

        //Confere a quantidade de estrelas que o jogador deve ganhar nesta partida
        int estrelasConquistadas = 0;
        // One star per 100 points, capped at 5: 345 gives 3, 99 gives 0, 620 gives 5.
        if (playerStatus.GetPontuacao() >= 500)
        {
            estrelasConquistadas = 5;
        }
        else if (playerStatus.GetPontuacao() >= 400)
        {
            estrelasConquistadas = 4;
        }
        else if (playerStatus.GetPontuacao() >= 300)
        {
            estrelasConquistadas = 3;
        }
        else if (playerStatus.GetPontuacao() >= 200)
        {
            estrelasConquistadas = 2;
        }
        else if (playerStatus.GetPontuacao() >= 100)
        {
            estrelasConquistadas = 1;
        }

        //Verifica se o numero de estrelas adquiridos na atual sessao supera as do nivel em questao.
        int estrelasNovas = 0;
        // Level stars only go up: a level with 1 star and a match worth 3 stores 3 and reports 2
        // new.
        if (playerStatus.GetNivelAtivo() != null && playerStatus.GetNivelAtivo().estrelas < estrelasConquistadas)
        {
            //Caso supere se salva o numero de estrelas a mais.
            estrelasNovas = estrelasConquistadas - playerStatus.GetNivelAtivo().estrelas;
            playerStatus.GetNivelAtivo().estrelas = estrelasConquistadas;
            AnalyticsHelper.ConquistouEstrela(LevelManager.GetNomeDoNivel(), estrelasConquistadas);
        }

        //Verifica a possibilidade de ganho de alguma conquista com esta partida.
        conquistasManager.VerificarDesempenho(LevelManager.GetNomeDoNivel(), LevelManager.EstaNoite(),
                                                    playerStatus.GetPontuacao(), estrelasConquistadas);

        bool novoRecord = false;
        // A record must be strictly higher than the stored best; an equal score does not update
        // the leaderboard.
        if (playerStatus.GetPontuacao() > playerStatus.GetPontuacaoMaxima())
        {
            placaresManager.AtualizarPlacar(LevelManager.GetNomeDoNivel(), playerStatus.GetPontuacao());
            novoRecord = true;
        }

        if (novoRecord)
        {
            HUDHelperGame.GetInstance().TemNovoRecorde();
        }

        //Fim da analiticos especificos sobre desenvolvimento do nivel
        if (playerStatus.GetPontuacao() == 0)
        {
            // A match ending with zero points is reported as a failed level rather than a finished
            // one.
            AnalyticsHelper.FalhouNivel(LevelManager.GetNomeDoNivel());
        }
        else
        {
            AnalyticsHelper.TerminouNivel(LevelManager.GetNomeDoNivel());
        }

        //Finaliza a partida com o nivel, as estrelas novas e o motivo do game over.
        playerStatus.FinalizarPartida(LevelManager.GetNomeDoNivel(), estrelasNovas, motivoGameOver);
    }

    #region Botoes de Pause/Game Over e Metodos de Clique

    public void JogarDeNovo()
    {
        // Ignored once an exit is already in progress.
        if (!saindoDoGameOver)
        {
            UIAudioHelper.ClickBotao();
            StartCoroutine(IniciarSaidaDoGameOver(AcaoPosGameOver.JOGAR_DE_NOVO));
        }
    }

    /// <summary>
    /// During play it unpauses first, restoring timeScale so the exit coroutine's wait can finish,
    /// and removes the controls.
    /// </summary>
    public void VoltarAoMenu()
    {
        if (saindoDoGameOver)
        {
            return;
        }
        UIAudioHelper.ClickBotao();
        AnalyticsHelper.SaiuDoNivel(LevelManager.GetNomeDoNivel());
        if (!gameOver)
        {
            if (jogoEmPausa)
            {
                PauseToggle();
            }
            if (playerControls != null)
            {
                Destroy(playerControls);
            }
        }
        StartCoroutine(IniciarSaidaDoGameOver(AcaoPosGameOver.VOLTAR_AO_MENU));
    }

    private void Tweetar()
    {
        AnalyticsHelper.CompartilharNoTwitter();

        // The score message is URL-escaped into the share link's text parameter.
        var finalURL = "https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(Textos.GetInstance().GetMsgTwitter(playerStatus.GetPontuacao()));
        UIAudioHelper.ClickBotao();
        Application.OpenURL(finalURL);
    }
    #endregion

    /// <summary>
    /// Waits half a second for the fade. If an interstitial ad is ready and ads were not removed,
    /// the scene load waits for the ad's close callback; otherwise it happens at once.
    /// </summary>
    IEnumerator IniciarSaidaDoGameOver(AcaoPosGameOver destino)
    {
        saindoDoGameOver = true;
        acaoPosGameOver = destino;
        HUDHelperGame.GetInstance().FadeOut();

        yield return new WaitForSeconds(0.5f);

        bool temAnuncio = false;

        if (!AnunciosHelper.RemoveuAds())
        {
            AnunciosHelper anuncioHelper = AnunciosHelper.GetInstance();
            if (anuncioHelper != null && anuncioHelper.TemAnuncio())
            {
                temAnuncio = true;
                anuncioHelper.AoFechar += CarregarCena;
                anuncioHelper.MostrarAnuncio();
            }
        }

        if (!temAnuncio)
        {
            CarregarCena();
        }
    }

    /// <summary>
    /// Unsubscribes from the close callback, requests a new ad if none is ready or loading, then
    /// reloads this scene or loads Menu according to acaoPosGameOver.
    /// </summary>
    void CarregarCena()
    {
        AnunciosHelper anuncioHelper = AnunciosHelper.GetInstance();
        if (anuncioHelper != null)
        {
            anuncioHelper.AoFechar -= CarregarCena;
            if (!anuncioHelper.TemAnuncio() && !AnunciosHelper.CarregandoAnuncio())
            {
                anuncioHelper.RequisitarAnuncio();
            }
        }

        switch (acaoPosGameOver)
        {
            case AcaoPosGameOver.JOGAR_DE_NOVO:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case AcaoPosGameOver.VOLTAR_AO_MENU:
                SceneManager.LoadScene("Menu");
                break;
        }
    }

    /// <summary>
    /// Subscribes HandleShowResult before showing the rewarded ad; does nothing if no ad is ready
    /// or coins were already doubled.
    /// </summary>
    public void AssistirVideo()
    {
        if (dobrouMoedas)
        {
            return;
        }

        UIAudioHelper.ClickBotao();
        if (AnunciosHelper.GetInstance().TemRewardedAd())
        {
            AnunciosHelper.GetInstance().AoRetornarRewarded += HandleShowResult;
            AnunciosHelper.GetInstance().MostrarRewardedAd();
            AnalyticsHelper.AnuncioFoiIniciado(true, AdvertisingNetwork.Google, "Tela de Pontos");
        }
    }

    void HandleShowResult(ResultadoRewarded result)
    {
        // Unsubscribes first so a later rewarded ad does not trigger this handler again.
        AnunciosHelper.GetInstance().AoRetornarRewarded -= HandleShowResult;
        switch (result)
        {
            case ResultadoRewarded.CONCLUIDO:
                // Adding the coins collected this match again doubles them; only the inventory is
                // saved.
                playerStatus.AddMoedas(playerStatus.GetMoedasColetadas(), true);
                playerStatus.SalvarSomenteInventario();
                if (HUDHelperGame.GetInstance())
                {
                    HUDHelperGame.GetInstance().DobrouMoedas();
                }
                dobrouMoedas = true;
                AnalyticsHelper.TerminouDeVerAnuncio(true, AdvertisingNetwork.Google, "Tela de Pontos");
                break;
            case ResultadoRewarded.CANCELADO:
                if (HUDHelperGame.GetInstance())
                {
                    HUDHelperGame.GetInstance().OcultarDobrarMoedas();
                }
                AnalyticsHelper.CancelouAnuncio(true, AdvertisingNetwork.Google, "Tela de Pontos");
                break;
        }
    }

    /*
		Metodo responsavel por processar algum item que o usuario tenha encontrado pelo caminho.
	*/
    public void ProcessarItem(TipoItem tipoItem)
    {
        // Items collected after game over have no effect.
        if (gameOver)
        {
            return;
        }

        switch (tipoItem)
        {
            //Função de congelar o tempo temporariamente
            case TipoItem.CONGELAR:
                StartCoroutine(CongelarTempo());
                break;

            //Função de incrementar o tempo de reacao ateh o maximo
            case TipoItem.INC_TEMPO:
                // Passing the cap as the increment always fills the bar.
                IncrementarTempoDeReacao(maxTempoDeReacao);
                break;

            //Função de setar o devido jogo pra jogar sem o toque de comando do usuario
            case TipoItem.ACELERAR:
                // A second autoplay item during autoplay is ignored rather than extending it.
                if (!automatico) IniciarModoAutomatico(5f);
                break;

            //Função de reviver o jogador no jogo atual
            case TipoItem.REVIVE:
                playerStatus.AddRevive(1);
                break;
        }
    }

    /*
		Congela a reducao do tempo de reacao por 5 segundos.
	*/
    IEnumerator CongelarTempo()
    {
        // Stops the drain and the refill on correct answers for 5 seconds; the wait uses scaled
        // time, so a pause lengthens it.
        reduzirTempo = false;
        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().CongelarBarraDeTempo();
        }
        yield return new WaitForSeconds(5.0f);
        if (HUDHelperGame.GetInstance())
        {
            HUDHelperGame.GetInstance().DescongelarBarraDeTempo();
        }
        reduzirTempo = true;
    }

    /*
		Aqui inicia-se a brincadeira da reprodução do jogo com o "auto player"
	*/
    private void IniciarModoAutomatico(float duracao)
    {
        if (playerControls)
        {
            playerControls.enabled = false;
        }
        automatico = true;
        StartCoroutine(Automatizar(duracao));
    }

    /*
		Joga automaticamente a cada 0.2 segundos enquanto durar o modo automatico.
	*/
    IEnumerator Automatizar(float duracao)
    {
        StartCoroutine(IniciarContagemDaAutomatizacao(duracao));
        while (automatico)
        {
            yield return new WaitForSeconds(0.2f);
            foreach (Slot slot in slots)
            {
                if (slots.IndexOf(slot) == 0)
                {
                    // The cancelas are updated with the same side so the scene matches the
                    // automatic answer.
                    playerControls.AtualizarCancelas(slot.GetDirecao());
                    ProcessarInput(slot.GetDirecao());
					break;
                }
            }
        }

        if (playerControls)
        {
            playerControls.enabled = true;
        }
    }

    /*
		Retorna um waitForSeconds para poder zerar automatico no final do item.
	*/
    IEnumerator IniciarContagemDaAutomatizacao(float duracao)
    {
        yield return new WaitForSeconds(duracao);
        // Ends the autoplay loop at its next check.
        automatico = false;
    }

    //Pausa o jogo quando a aplicacao eh pausada durante a partida
    public void OnApplicationPause(bool pauseStatus)
    {
        // Unity calls this when the app is backgrounded; it pauses only a running, unpaused,
        // unfinished match.
        if (pauseStatus && !jogoEmPausa && !gameOver)
        {
            PauseToggle();
        }
    }

    /*
		Este metodo inverte a situacao atual do jogo (Se estiver pausado = roda, caso contrario pausa)
	*/
    public void PauseToggle()
    {
        // There is nothing to pause before the first input.
        if (!partidaIniciada)
        {
            return;
        }
        jogoEmPausa = !jogoEmPausa;


        if (jogoEmPausa)
        {
            UIAudioHelper.Pausar();
            // timeScale 0 also stops the timer drain and every WaitForSeconds coroutine until
            // resume.
            Time.timeScale = 0;
            AnalyticsHelper.PausouJogo();
            alterouOpcoesDeJogo = false;

            if (HUDHelperGame.GetInstance())
            {
                // Toggle listeners are added on each pause and removed on resume, so they never
                // stack.
                HUDHelperGame.GetInstance().toggleVibrate.onClick.AddListener(ToggleVibrar);
                HUDHelperGame.GetInstance().toggleAudio.onClick.AddListener(ToggleAudio);
                HUDHelperGame.GetInstance().AtualizaBotoesOpcoes(playerStatus.GetSom(), playerStatus.vibrar);
            }
        }
        else
        {
            AnalyticsHelper.RetomouJogo();

            if (alterouOpcoesDeJogo)
            {
                playerStatus.SalvarSomenteOpcoes();
            }

            if (HUDHelperGame.GetInstance())
            {
                HUDHelperGame.GetInstance().toggleVibrate.onClick.RemoveListener(ToggleVibrar);
                HUDHelperGame.GetInstance().toggleAudio.onClick.RemoveListener(ToggleAudio);
            }
            Time.timeScale = 1f;
            UIAudioHelper.Retomar();
        }

        EventoPauseToggle(jogoEmPausa);
    }

    /// <summary>
    /// The HUD returns the new sound state; without a HUD sound is turned off. Volume is set
    /// globally and the choice is kept for saving on resume.
    /// </summary>
    private void ToggleAudio()
    {
        bool som = false;

        if (HUDHelperGame.GetInstance())
        {
            som = HUDHelperGame.GetInstance().ToggleAudio();
        }

        if (som)
        {
            AudioListener.volume = 1;
            UIAudioHelper.ClickBotao(); //redundante mas certo
        }
        else
        {
            AudioListener.volume = 0;
        }

        AnalyticsHelper.ToggleOpcaoEvent("Pausa", "Som", som);
        playerStatus.SetSom(som);
        alterouOpcoesDeJogo = true;
    }

    /// <summary>
    /// The HUD returns the new vibration state, and turning it on vibrates once as feedback.
    /// </summary>
    private void ToggleVibrar()
    {
        bool vibrar = false;

        if (HUDHelperGame.GetInstance())
        {
            vibrar = HUDHelperGame.GetInstance().ToggleVibrate();
        }

        UIAudioHelper.ClickBotao(); //redundante mas certo
        playerStatus.vibrar = vibrar;
        AnalyticsHelper.ToggleOpcaoEvent("Pausa", "Vibrar", vibrar);
        if (vibrar)
        {
            Handheld.Vibrate();
        }
        alterouOpcoesDeJogo = true;
    }
}
