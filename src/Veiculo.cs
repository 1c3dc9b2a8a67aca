/*
 * Vehicle slot that, on every enable, randomly decides whether it carries a coin drop and shows or
 * hides the drop icon. On deactivation, a carried drop plays its coin animation and the icon hides
 * a quarter second later.
 */
using System.Collections;
using UnityEngine;

public class Veiculo : Slot
{
	public GameObject icoDrop;
	
	protected bool temDrop;
	protected int moedas;
	
	protected Animation dropAnim;
	
	public int probalidadeDeDrop = 10;
	public int minMoedas = 5;
	public int maxMoedas = 20;
	
	public bool TemDrop ()
	{
		return temDrop;
	}
	
	public int GetMoedas ()
	{
		return moedas;
	}
	
	protected virtual void Start ()
	{
		if (icoDrop) {
			dropAnim = icoDrop.GetComponent<Animation> ();
		}
	}
	
	protected virtual void OnEnable ()
	{
		Reiniciar ();
	}
	
	public virtual void Reiniciar ()
	{
		// Integer Random.Range excludes its maximum, so the default 10 gives a 1 in 11 drop chance
		// and 5 to 19 coins.
		if (Random.Range (0, (probalidadeDeDrop + 1)) == probalidadeDeDrop) {
			temDrop = true;
			moedas = Random.Range (minMoedas, maxMoedas);
			icoDrop.SetActive (true);
			if (dropAnim) {
				dropAnim.Play ("Moeda_idle");
			}
		} else {
			temDrop = false;
			moedas = 0;	
			icoDrop.SetActive (false);
		}
	}
	
	public virtual void Desativar ()
	{
		if (temDrop && this.gameObject.activeInHierarchy && dropAnim) {
			dropAnim.Play ("Moeda");
			StartCoroutine (DelayDesativarMoeda ());
		}
	}
	
	IEnumerator DelayDesativarMoeda ()
	{
		yield return new WaitForSeconds (0.25f);
		icoDrop.SetActive (false);
	}
}
