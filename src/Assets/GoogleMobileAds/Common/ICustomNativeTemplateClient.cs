/*
 * Reads a loaded custom native template ad: its template id, its asset names, and text or image
 * bytes by asset key. It also reports clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;
    using GoogleMobileAds.Common;
    using UnityEngine;

    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
