/*
 * Holds three settable ad unit ID strings, one each for banner, interstitial and rewarded ads.
 */
using UnityEngine;

namespace DraneTro.Ads.AdMob
{
    public class AdMobAdUnitIDs
    {
        public AdMobAdUnitIDs()
        {
        }

        public string banner { get; set; }
        public string interstitial { get; set; }
        public string rewarded { get; set; }

    }
}
