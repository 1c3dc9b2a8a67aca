/*
 * Component holding a music AudioSource reference; its Update does nothing.
 */
using UnityEngine;

public class DevHelper : MonoBehaviour {


    public AudioSource musica;

    void Update()
    {
        
    }

}
