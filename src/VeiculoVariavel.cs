/*
 * Vehicle holding several model variants: each reset enables one at random, disables the rest, and
 * moves the drop icon to the chosen variant's coin position. At night every variant's headlights
 * turn on at start, and deactivation is forwarded to the active variant.
 */
using UnityEngine;

public class VeiculoVariavel : Veiculo
{
	public VeiculoVariavelHelper[] veiculos;
	private VeiculoVariavelHelper veiculoAtivo;
	
	protected override void Start ()
	{
		base.Start ();
		
		if (LevelManager.EstaNoite ()) {
			foreach (VeiculoVariavelHelper v in veiculos) {
				v.AtivarFarois ();
			}
		}
	}
	
	public override void Reiniciar ()
	{
		base.Reiniciar ();
		if (veiculos.Length > 0) {
			veiculoAtivo = veiculos [Random.Range (0, veiculos.Length)];
			foreach (VeiculoVariavelHelper v in veiculos) {
				if (v == veiculoAtivo) {
					v.gameObject.SetActive (true);
					v.Ativar ();
				} else {
					v.gameObject.SetActive (false);
				}
			}
		}
		if (veiculoAtivo && icoDrop) {
			icoDrop.transform.position = veiculoAtivo.GetPosMoeda ();
		}
	}
	
	public override void Desativar ()
	{
        if(veiculoAtivo){
		  veiculoAtivo.Desativar ();
        }
		base.Desativar ();
	}
}
