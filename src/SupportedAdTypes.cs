/*
 * Three ad formats, matching the banner, interstitial and rewarded calls of ICustomAds.
 */
using UnityEngine;

public enum SupportedAdTypes
{
    Banner,
    Interstitial,
    Rewarded
}
