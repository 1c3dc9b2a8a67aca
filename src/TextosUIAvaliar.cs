/*
 * Drives a rating prompt in steps: a first yes/no question, then either a rate-now/later question
 * or a feedback note. Button labels come from Textos, and the panel message follows
 * respostaAvaliacao. On a gamepad, a button is selected for the player at each step. The panel
 * message is set only inside DelaySelecionarUI, which runs through AtualiarTextos. After
 * ConcluirPrimeiraQuestao changes the answer, AtualiarTextos must run again, for example on
 * re-enable, before the message changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using UnityEngine.EventSystems;

public class TextosUIAvaliar : MonoBehaviour {	
	public Button btPreAvaliarSim;
	public Text lbBtPreAvaliarSim;
    
	public Button btPreAvaliarNao;
	public Text lbBtPreAvaliarNao;
    
	public Button btAvaliarSim;
	public Text lbBtAvaliarSim;
    
	public Button btAvaliarMaisTarde;
	public Text lbBtAvaliarMaisTarde;
	
	public Button btDispensarAvaliacao;
	public Text lbBtDispensarAvaliacao;
    
	public Text lbAvaliarPanel;
    
    //ao pressionar seta no controle
    private bool podeIrParaEsquerda;
    /// <summary>
    /// True while either "yes" button (first question or rate-now) has focus; recomputed each
    /// LateUpdate.
    /// </summary>
    public bool GetPodeIrParaEsquerda() { return podeIrParaEsquerda; }
    
    /// <summary>
    /// Starts at SEM_RESPOSTA as the enum default; only ConcluirPrimeiraQuestao changes it, and
    /// nothing here resets it.
    /// </summary>
    private RespostaAvaliacao respostaAvaliacao;
    private enum RespostaAvaliacao { SEM_RESPOSTA, CURTINDO, NAO_CURTINDO }
    
	private void OnEnable() {
		AtualiarTextos();
	}
    
    private void LateUpdate() {
        // Runs after every Update, so it sees selection changes made earlier in the same frame.
        var go = EventSystem.current.currentSelectedGameObject;
        if(go == btPreAvaliarSim.gameObject || go == btAvaliarSim.gameObject) {
            if(!podeIrParaEsquerda) {
                podeIrParaEsquerda = true;
            }
        } else {
            if(podeIrParaEsquerda) {
                podeIrParaEsquerda = false;
            }
        }
    }
    
	public void AtualiarTextos() {
		this.lbBtPreAvaliarSim.text = Textos.GetInstance().sim;
        this.lbBtPreAvaliarNao.text = Textos.GetInstance().nao;        
        this.lbBtAvaliarSim.text = Textos.GetInstance().claro+"!";
        this.lbBtAvaliarMaisTarde.text = Textos.GetInstance().depois;
        this.lbBtDispensarAvaliacao.text = Textos.GetInstance().entendi;
        
        // Unity cannot start a coroutine on an inactive object, so the step is skipped while
        // hidden; OnEnable calls this method again.
        if(gameObject.activeInHierarchy) {
            StartCoroutine(DelaySelecionarUI());
        }
	}
    
    private IEnumerator DelaySelecionarUI() {
        // Deferred until the end of the current frame, after that frame has rendered.
        yield return new WaitForEndOfFrame();
        if(respostaAvaliacao == RespostaAvaliacao.SEM_RESPOSTA) {
            if(GameInfo.UsandoGamepad()) {
                EventSystem.current.SetSelectedGameObject(btPreAvaliarSim.gameObject);
            }
            lbAvaliarPanel.text = Textos.GetInstance().msg10;
        } else if(respostaAvaliacao == RespostaAvaliacao.CURTINDO) {
            if(GameInfo.UsandoGamepad()) {
                EventSystem.current.SetSelectedGameObject(btAvaliarSim.gameObject);
            }
            lbAvaliarPanel.text = Textos.GetInstance().msg11;
        } else {
            if(GameInfo.UsandoGamepad()) {
                EventSystem.current.SetSelectedGameObject(btDispensarAvaliacao.gameObject);
            }
            lbAvaliarPanel.text = Textos.GetInstance().msg12;
        }
    }
    
    /// <summary>
    /// Hides the first question's buttons and records the answer; it neither shows the next step
    /// nor changes the panel text.
    /// </summary>
    public void ConcluirPrimeiraQuestao(bool curtiu) {
        this.btPreAvaliarSim.gameObject.SetActive(false);
        this.btPreAvaliarNao.gameObject.SetActive(false);
        if(curtiu) {
            this.respostaAvaliacao = RespostaAvaliacao.CURTINDO;
        } else {
            this.respostaAvaliacao = RespostaAvaliacao.NAO_CURTINDO;
        }
    }
    
    /// <summary>
    /// Activates the rate-now and later buttons; focus moves only on a gamepad, so touch input gets
    /// no selection.
    /// </summary>
    public void MostrarPerguntaParaAvaliar() {
        this.btAvaliarSim.gameObject.SetActive(true);
        this.btAvaliarMaisTarde.gameObject.SetActive(true);
        if(GameInfo.UsandoGamepad()) {
            EventSystem.current.SetSelectedGameObject(btAvaliarSim.gameObject);
        }
    }
    
    /// <summary>
    /// Activates the dismiss button and, on a gamepad only, gives it focus.
    /// </summary>
    public void MostrarRecadoFeedback() {
        this.btDispensarAvaliacao.gameObject.SetActive(true);
        if(GameInfo.UsandoGamepad()) {
            EventSystem.current.SetSelectedGameObject(btDispensarAvaliacao.gameObject);
        }
    }
}
