/*
 * Ad network choices, numbered 0 to 5 in declaration order.
 */
using UnityEngine;

public enum SuportedAdvertisers
{
    Admob,
    Vungle,
    AdColony,
    Chartboost,
    UnityAds,
    Heyzap
}
