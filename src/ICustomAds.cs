using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Each Is...Available check pairs with a Show method for one SupportedAdTypes kind.
/// ShowRewardVideo reports its outcome through the bool passed to CompleteMethod, not a return
/// value; ShowBanner picks TOP or BOTTOM from BannerPosition.
/// </summary>
public interface ICustomAds
{
    /// <summary>
    /// Initialize this instance.
    /// </summary>
    void InitializeAds();

    /// <summary>
    /// Determines whether this instance is rewarded it available.
    /// </summary>
    /// <returns><c>true</c> if this instance is rewarded it available; otherwise, <c>false</c>.</returns>
    bool IsRewardVideoAvailable();

    /// <summary>
    /// Shows the reward video.
    /// </summary>
    /// <param name="CompleteMethod">Complete method.</param>
    void ShowRewardVideo(UnityAction<bool> CompleteMethod);

    /// <summary>
    /// Determines whether this instance is intersitial it available.
    /// </summary>
    /// <returns><c>true</c> if this instance is intersitial it available; otherwise, <c>false</c>.</returns>
    bool IsInterstitialAvailable();

    /// <summary>
    /// Shows the intersitial.
    /// </summary>
    void ShowInterstitial();

    /// <summary>
    /// Determines whether this instance is banner it available.
    /// </summary>
    /// <returns><c>true</c> if this instance is banner it available; otherwise, <c>false</c>.</returns>
    bool IsBannerAvailable();

    /// <summary>
    /// Shows the banner.
    /// </summary>
    void ShowBanner(BannerPosition position);

    /// <summary>
    /// Hides the banner.
    /// </summary>
    void HideBanner();
}
