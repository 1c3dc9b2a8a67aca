// Substituto de AndroidJavaClass e AndroidJavaObject: as poucas classes Java que o jogo nomeia
// (o registro e o intersticial de anuncios da Amazon e a atividade do player), o bastante para
// carregar, ver se esta pronto, mostrar e saber se esta sendo mostrado.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string classe;
        bool pronto;
        float mostrandoAte = -1;

        public AndroidJavaObject(string classe, params object[] args)
        {
            this.classe = classe;
        }

        public T Call<T>(string metodo, params object[] args) => (T)Executar(metodo, args);

        public void Call(string metodo, params object[] args) => Executar(metodo, args);

        public void CallStatic(string metodo, params object[] args) => Executar(metodo, args);

        public T GetStatic<T>(string campo) => (T)Executar(campo);

        object Executar(string membro, params object[] args)
        {
            switch (classe + "." + membro)
            {
                case "com.amazon.device.ads.AdRegistration.setAppKey":
                    Console.WriteLine("[anuncios Amazon] chave " + args[0]);
                    return null;
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("android.app.Activity");
                case "com.amazon.device.ads.InterstitialAd.loadAd":
                    pronto = Application.internetReachability != NetworkReachability.NotReachable;
                    return pronto;
                case "com.amazon.device.ads.InterstitialAd.isReady":
                    return pronto;
                case "com.amazon.device.ads.InterstitialAd.showAd":
                    if (!pronto) return false;
                    pronto = false;
                    mostrandoAte = Time.time + 3;
                    Console.WriteLine("[anuncios Amazon] intersticial na tela");
                    return true;
                case "com.amazon.device.ads.InterstitialAd.isShowing":
                    return Time.time < mostrandoAte;
                default:
                    throw new InvalidOperationException("java: " + classe + "." + membro + " nao existe");
            }
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string classe) : base(classe) { }
    }
}
