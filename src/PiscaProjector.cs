/*
 * Blinks two pairs of projector objects in turn for as long as the coroutine runs. A and B are on
 * while C and D are off for two end-of-frame waits, then the pairs swap, so each pair is lit two
 * frames out of every four.
 */
using UnityEngine;
using System.Collections;

public class PiscaProjector : MonoBehaviour {

	public GameObject projectorA;
	public GameObject projectorB;

	public GameObject projectorC;
	public GameObject projectorD;


	void Start () {
		StartCoroutine (Piscar ());
	}

	IEnumerator Piscar()
	{
		while(true)
		{
			projectorA.SetActive(true);
			projectorB.SetActive(true);
			projectorC.SetActive(false);
			projectorD.SetActive(false);
			
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			
			projectorA.SetActive(false);
			projectorB.SetActive(false);
			projectorC.SetActive(true);
			projectorD.SetActive(true);

			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
		}
	}
}
