/*
 * Ad loader contract: LoadAd takes an AdRequest, and the outcome arrives through either the
 * failure event or the custom-template-loaded event.
 */
using System;
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
