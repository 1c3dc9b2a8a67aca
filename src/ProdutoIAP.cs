/*
 * Describes one store product: its internal code, per-store IDs, product type, the inventory item
 * and amount it grants, and the localized name, price and description filled in after store
 * initialization.
 */
using UnityEngine.Purchasing;

public class ProdutoIAP 
{
    public string codigo = string.Empty;
    public string codGooglePlay = string.Empty;
    public string codAppStore = string.Empty;
    public string codWindowsStore = string.Empty;
    public string codAmazonStore = string.Empty;
    public string codSamsungApps = string.Empty;
    public int quantidade;
    public string custo;
    public string nome;
    public string descricao;
    public ProductType tipoDeProduto;
    public TipoItemInventario tipoNoInventario;

    /// <summary>
    /// Returns the ID for the current Android store, and the internal codigo on any other platform.
    /// </summary>
    public string GetCodigoLoja()
    {
        string c = codigo;

        if (GameInfo.GetPlataformaAndroid() == PlataformaAndroid.GOOGLE_PLAY)
        {
            c = codGooglePlay;
        }
        else if (GameInfo.GetPlataformaAndroid() == PlataformaAndroid.AMAZON)
        {
            c = codAmazonStore;
        }
        else if(GameInfo.GetPlataformaAndroid() == PlataformaAndroid.SAMSUNG)
        {
            c = codSamsungApps;
        }

        return c;
    }
}
