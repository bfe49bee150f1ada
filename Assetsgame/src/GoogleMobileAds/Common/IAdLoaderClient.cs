/*
 * Ad loader contract pairing LoadAd with two events: one carries custom native template results
 * and one carries load failures.
 */
using System;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
