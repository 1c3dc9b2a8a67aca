/*
 * Moves its object toward a destination set from outside, easing in each LateUpdate and snapping
 * once close, and also stores a direction for callers to read back.
 */
using UnityEngine;

public class Slot : MonoBehaviour {

	public float velocidade = 20;
	Direcao direcao;
	Vector3 posicaoDestino;
	bool movimentar = false;

	public void SetDirecao(Direcao dir)
	{
		direcao = dir;
	}

	public Direcao GetDirecao()
	{
		return direcao;
	}

    public void SetPosicaoDestino(Vector3 pos)
    {
	    posicaoDestino = pos;
        movimentar = true;
    }

	public Vector3 GetPosicaoDestino()
	{
		return posicaoDestino;
	}
    
    void LateUpdate()
    {
        if (movimentar)
        {
            // Each frame covers the fraction deltaTime*velocidade of the remaining gap. At 20 and
            // 0.016 s that is 32%; products of 1 or more reach the target at once because Lerp
            // clamps t.
            transform.position = Vector3.Lerp(transform.position, posicaoDestino, Time.deltaTime * velocidade);
            // Easing alone never quite arrives, so within 0.1 units the position snaps exactly and
            // movement stops until the next SetPosicaoDestino.
            if(Vector3.Distance(transform.position, posicaoDestino) < 0.1f)
            {
                movimentar = false;
                transform.position = posicaoDestino;
            }
        }
    }
}
