// Substituto de UnityEngine.Analytics: cada evento e impresso com o que recebeu.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum StoreType { Soft }
    public enum AdvertisingNetwork { AdMob, Google, UnityAds }
    public enum AuthorizationNetwork { Google }
    public enum ShareType { TextOnly }
    public enum SocialNetwork { Twitter }

    public static class AnalyticsEvent
    {
        /// <summary>
        /// Events only go to the console and return nothing, unlike Unity's AnalyticsEvent methods,
        /// which send them and return an AnalyticsResult.
        /// </summary>
        static void Enviar(string evento, params object[] dados) =>
            Console.WriteLine("[Unity Analytics] " + evento + ": " + string.Join(", ", dados.Select(Texto)));

        static string Texto(object o) => o is IDictionary<string, object> d
            ? "{" + string.Join(", ", d.Select(p => p.Key + "=" + p.Value)) + "}" : o?.ToString();

        public static void ScreenVisit(string tela) => Enviar("ScreenVisit", tela);
        public static void StoreOpened(StoreType loja) => Enviar("StoreOpened", loja);
        public static void StoreItemClick(StoreType loja, string item) => Enviar("StoreItemClick", loja, item);
        public static void AdOffer(bool recompensado, AdvertisingNetwork rede, string local) => Enviar("AdOffer", recompensado, rede, local);
        public static void AdStart(bool recompensado, AdvertisingNetwork rede, string local) => Enviar("AdStart", recompensado, rede, local);
        public static void AdComplete(bool recompensado, AdvertisingNetwork rede, string local) => Enviar("AdComplete", recompensado, rede, local);
        public static void AdSkip(bool recompensado, AdvertisingNetwork rede, string local) => Enviar("AdSkip", recompensado, rede, local);
        public static void UserSignup(AuthorizationNetwork rede) => Enviar("UserSignup", rede);
        public static void LevelStart(string nivel) => Enviar("LevelStart", nivel);
        public static void LevelFail(string nivel) => Enviar("LevelFail", nivel);
        public static void LevelComplete(string nivel) => Enviar("LevelComplete", nivel);
        public static void LevelQuit(string nivel) => Enviar("LevelQuit", nivel);
        public static void SocialShare(ShareType tipo, SocialNetwork rede) => Enviar("SocialShare", tipo, rede);
        public static void Custom(string nome, IDictionary<string, object> dados = null) => Enviar(nome, dados);
        public static void AchievementUnlocked(string id, IDictionary<string, object> dados = null) => Enviar("AchievementUnlocked", id, dados);
    }
}
