/*
 * One visual variant of a VeiculoVariavel. Ativar gives each mesh its own random active material.
 * Desativar sets all meshes to the inactive material and honks one time in ten, with a pitch
 * within 0.05 of pitchBuzina. GetPosMoeda returns the coin anchor's world position, or the origin
 * when no anchor is set.
 */
using UnityEngine;

public class VeiculoVariavelHelper : MonoBehaviour {
	public GameObject farois;
	public Renderer[] meshesVeiculo;
	public Material[] matAtivoLista;
	public Material materialInativo;
	public Transform posicaoMoeda;
	
	public AudioSource audioSrc;
	public float pitchBuzina = 1;
	
	public void AtivarFarois(){
		if(farois){
			farois.SetActive(true);
		}
	}
	
	public void Ativar(){
        this.gameObject.SetActive(true);
		if(matAtivoLista != null && matAtivoLista.Length > 0){
			foreach(Renderer r in meshesVeiculo){
				r.material = matAtivoLista[Random.Range(0, matAtivoLista.Length)];
			}
		}
	}
	
	public void Desativar(){
		foreach(Renderer r in meshesVeiculo){
			r.material = materialInativo;
		}
		if(audioSrc){
			int ch = Random.Range(0, 10);
			if(ch == 0){
				audioSrc.pitch = Random.Range(pitchBuzina - 0.05f, pitchBuzina + 0.05f);
				audioSrc.Play();
			}
		}
	}
	
	public Vector3 GetPosMoeda(){
		Vector3 res = Vector3.zero;
		if(posicaoMoeda){
			res = posicaoMoeda.position;
		}
		return res;
	}	
}
