/*
 * Per-scene level settings reached through a static instance that Awake sets, so other code can
 * read the level name, vehicle prefab, camera and night flag. At Start, when night is allowed, it
 * rolls a random night and, on a hit, recolors the main light, removes its shadows, changes the
 * ambient sky color and enables the night-only objects and animations. It then shows or hides each
 * entry in objetosQueVariam on its own coin flip.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{

    public string nomeDoNivel;
    public GameObject prefabDoVeiculo;

    public Camera mCamera;
    public Light luzPrincipal;
    public bool temNoturno;
    public Color corDaLuzNoite;
    public float intensidadeDaLuz;
    public Color corAmbienteNoite;
    public GameObject[] listaDeObjetosNoturnos;
    public Animation[] animacoesObjsNoturnos;
    public GameObject[] objetosQueVariam;
    public int probablidadeNoite = 5;

    private bool estaNoite = false;

    private static LevelManager instance;

    public static LevelManager GetInstance()
    {
        return instance;
    }

    public static string GetNomeDoNivel()
    {
        return instance.nomeDoNivel;
    }

    public static GameObject GetPrefabDoVeiculo()
    {
        return instance.prefabDoVeiculo;
    }

    public static Camera GetMainCamera()
    {
        return instance.mCamera;
    }

    /// <summary>
    /// Returns false when no LevelManager has run Awake yet, instead of dereferencing a null
    /// instance.
    /// </summary>
    public static bool EstaNoite()
    {
        if(instance)
          return instance.estaNoite;
        return false;
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if(temNoturno)
        {
            // Integer Random.Range excludes the upper bound, so night happens with chance
            // 1/probablidadeNoite: with the default 5 the roll is 0 to 4 and only 0 gives night.
            int proxNoite = Random.Range(0, probablidadeNoite);

            if (proxNoite == 0)
            {
                estaNoite = true;
                luzPrincipal.color = corDaLuzNoite;
                luzPrincipal.intensity = intensidadeDaLuz;
                luzPrincipal.shadows = LightShadows.None;

                RenderSettings.ambientSkyColor = corAmbienteNoite;

                if (listaDeObjetosNoturnos != null)
                {
                    foreach (GameObject o in listaDeObjetosNoturnos)
                      o.SetActive(true);
                }

                if (animacoesObjsNoturnos != null)
                {
                    foreach (Animation a in animacoesObjsNoturnos)
                        a.enabled = true;
                }

            }
        }

        if(objetosQueVariam.Length > 0)
        {
            foreach(GameObject o in objetosQueVariam)
            {
                // Range(0, 2) yields 0 or 1, so each object is active about half the time.
                int decisao = Random.Range(0, 2);

                if(decisao == 1)
                {
                    o.SetActive(true);
                }
                else
                {
                    o.SetActive(false);
                }
            }
        }
    }

}
