/*
 * Single-model vehicle that picks a random active material on reset and turns its headlights on at
 * night at start. On deactivation it swaps to the inactive material and, with a 1 in 10 chance,
 * honks at a slightly randomized pitch.
 */
using UnityEngine;

public class VeiculoSimples : Veiculo {
	public Material[] matAtivo;
	public Material matDesativado;
	public GameObject farois;
	public Renderer veiculoMesh;
	public AudioSource audioSrc;
	public float pitchBuzina = 1;
	
	protected override void Start(){
		base.Start();
		if(LevelManager.EstaNoite() && farois != null){
			farois.SetActive(true);
		}
	}
	
	public override void Reiniciar(){
		base.Reiniciar();
		veiculoMesh.material = matAtivo[Random.Range(0,matAtivo.Length)];
	}
	
	public override void Desativar(){
		veiculoMesh.material = matDesativado;
		if(audioSrc){
			int ch = Random.Range(0, 10);
			if(ch == 0){
				audioSrc.pitch = Random.Range(pitchBuzina - 0.05f, pitchBuzina + 0.05f);
				audioSrc.Play();
			}
		}
		base.Desativar();
	}
}
