/*
 * Holds one shop slot's name label, price label and buy button, which LojaManager fills in after
 * store initialization.
 */
using UnityEngine.UI;
using UnityEngine;

public class ExpositorLoja : MonoBehaviour
{

    public Text textoNomeProduto;
    public Text textoPrecoProduto;
    public Button botaoComprar;
    public TipoItemInventario tipo;

    public ExpositorLoja GetInstance()
    {
      return this;
    }

}
