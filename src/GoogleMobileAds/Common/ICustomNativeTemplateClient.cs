/*
 * Contract for a loaded custom native template ad: reads its template id and its image and text
 * assets by key, lists the asset names, and reports clicks and impressions.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;


namespace GoogleMobileAds.Common
{ 
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<String> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
