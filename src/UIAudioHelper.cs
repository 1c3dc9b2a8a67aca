/*
 * Plays UI sound effects through one persistent instance, created on first use from the
 * "Misc/UIAudioHelper" resource prefab. Button clicks, generic clips and UI toggles reuse the
 * instance's AudioSource, so a new sound cuts off the previous one. Star, coin, hint and pause
 * sounds play as separate one-shots at the main camera's position.
 */
using UnityEngine;

public class UIAudioHelper : MonoBehaviour {
	public AudioClip clickBotao;
	public AudioClip ganharEstrela;
	public AudioClip sequenciaMoedas;
	public AudioClip maosInstrutivas;
	public AudioClip pausar;
	public AudioClip retomar;

	public AudioSource audioSrc;

	public AudioClip alternarBotoesUI;

	private static UIAudioHelper instance = null;

	private static UIAudioHelper GetInstance()
	{
		if(instance == null)
		{
			GameObject go = Resources.Load ("Misc/UIAudioHelper") as GameObject;
			if(go)
			{
				// For an active prefab, Instantiate runs the clone's Awake at once, which sets
				// instance, so the return below already sees it; a missing prefab returns null.
				Instantiate(go, Vector3.zero, Quaternion.identity);
			}
			else
			{
				return null;
			}
		}
		return instance;
	}

	void Awake ()
	{
		// Any later copy, such as one placed in a scene loaded after the first was kept, destroys
		// itself so only the first instance plays sounds.
		if (instance) 
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public static void TocarClipe(AudioClip clip)
	{
		GetInstance ().audioSrc.clip = clip;
		GetInstance ().audioSrc.volume = 1;
		GetInstance ().audioSrc.Play ();
	}

	public static void TocarClipeAtPoint(AudioClip clip)
	{
		if(clip)
		{
			AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
		}
	}

	public static void ClickBotao()
	{
		GetInstance().audioSrc.clip = GetInstance().clickBotao;
		GetInstance().audioSrc.volume = 1;
		GetInstance().audioSrc.Play ();
	}

	public static void GanharEstrela()
	{
		if(GetInstance().ganharEstrela)
		{
			AudioSource.PlayClipAtPoint(GetInstance().ganharEstrela, Camera.main.transform.position);
		}
	}

	public static void SequenciaMoedas()
	{
		if(GetInstance().sequenciaMoedas)
		{
			AudioSource.PlayClipAtPoint(GetInstance().sequenciaMoedas, Camera.main.transform.position);
		}
	}

	public static void MaosInstrutivas()
	{
		if(GetInstance().maosInstrutivas)
		{
			AudioSource.PlayClipAtPoint(GetInstance().maosInstrutivas, Camera.main.transform.position, 0.5f);
		}
	}

	public static void Pausar()
	{
		if(GetInstance().pausar)
		{
			AudioSource.PlayClipAtPoint(GetInstance().pausar, Camera.main.transform.position, 0.5f);
		}
	}
	
	public static void Retomar()
	{
		if(GetInstance().retomar)
		{
			AudioSource.PlayClipAtPoint(GetInstance().retomar, Camera.main.transform.position, 0.5f);
		}
	}

	public static void AlternarBotoesUI()
	{
		if(GetInstance().alternarBotoesUI)
		{
			GetInstance().audioSrc.clip = GetInstance().alternarBotoesUI;
			// UI toggles play at 0.7 volume; every other use of the AudioSource sets the volume
			// back to 1 first, so this lower value never carries over.
			GetInstance().audioSrc.volume = 0.7f;
			GetInstance().audioSrc.Play();
		}
	}
}
