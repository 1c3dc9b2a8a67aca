using UnityEngine;
using UnityEngine.Purchasing;

public class GameInfo
{

    //Este metodo retorna qual eh a plataforma utilizada pelo usuario atual (Google Play, Amazon ou Samsung),
    //novamente a plataforma eh importantisimo pois define qual conjunto de in apps (das respectivas plataformas)
    //serah utilizado.
    public static PlataformaAndroid GetPlataformaAndroid()
    {
        PlataformaAndroid p = PlataformaAndroid.GOOGLE_PLAY;

        // The store comes from the Unity IAP module, so the result depends on how the build was
        // configured; any store other than Amazon or Samsung counts as Google Play.
        if (StandardPurchasingModule.Instance().appStore == AppStore.AmazonAppStore)
        {
            p = PlataformaAndroid.AMAZON;
        }
        else if (StandardPurchasingModule.Instance().appStore == AppStore.SamsungApps)
        {
            p = PlataformaAndroid.SAMSUNG;
        }

        return p;
    }

    //Este metodo serve para retornar se estah sendo usado um gamepad ou algo que nao seja um toque na tela em geral.
    public static bool UsandoGamepad()
    {
        bool isGamepad = false;

        //Pega o nome de todos os joysticks no jogo
        string[] gamepads = Input.GetJoystickNames();

        //Se possuir mais do que 0, entao eh um gamepad qualquer
        if (gamepads.Length > 0)
        {
            isGamepad = true;
        }

        return isGamepad;
    }
}
