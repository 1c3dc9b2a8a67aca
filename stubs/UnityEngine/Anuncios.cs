// Substituto do plug-in AdMob (GoogleMobileAds.Api): intersticial e video recompensado carregam
// (com rede), aparecem e fecham; o video recompensado, visto ate o fim, paga a recompensa.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("[AdMob] iniciado " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class InterstitialAd
    {
        readonly string unidade;
        bool carregado;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

        /// <summary>So ao tocar no anuncio, o que aqui nao acontece.</summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public InterstitialAd(string unidade) { this.unidade = unidade; }

        public void LoadAd(AdRequest pedido)
        {
            carregado = Application.internetReachability != NetworkReachability.NotReachable;
            if (carregado) OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => carregado;

        /// <summary>Libera o anuncio: ele nao aparece mais.</summary>
        public void Destroy() => carregado = false;

        public void Show()
        {
            if (!carregado) return;
            carregado = false;
            Console.WriteLine("[AdMob] intersticial " + unidade + " na tela, fechado");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instancia;
        public static RewardBasedVideoAd Instance => instancia ??= new RewardBasedVideoAd();
        string unidade;
        bool carregado;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest pedido, string unidade)
        {
            this.unidade = unidade;
            carregado = Application.internetReachability != NetworkReachability.NotReachable;
        }

        public bool IsLoaded() => carregado;

        /// <summary>O video e visto ate o fim: paga a recompensa e fecha.</summary>
        public void Show()
        {
            if (!carregado) return;
            carregado = false;
            Console.WriteLine("[AdMob] video recompensado " + unidade + " visto ate o fim");
            OnAdRewarded?.Invoke(this, new Reward { Type = "recompensa", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
