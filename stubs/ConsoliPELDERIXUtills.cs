// Stand-in for the maker's helper plug-in (ConsoliPELDERIXUtills, PELDERIXInAppPurchases,
// IGSSInAppPurchases) and GooglePlayCenterWrapper: banner state, ads handed on to the ConsoliAds
// stand-in, the rest recorded and logged. Billing answers unpaid unless a test marks the item paid.
using System.Collections.Generic;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseFailed(string sku);
}

public static class ConsoliPELDERIXUtills
{
    public static bool bannerShown;
    /// <summary>What the helpers were asked for, in order (logScreen, feedback, rate, achievements, leaderboard).</summary>
    public static readonly List<string> requests = new List<string>();

    public static void showBanner() => bannerShown = true;
    public static void hideBanner() => bannerShown = false;
    public static void showExitAd() => ConsoliAds.Instance.ShowInterstitial((int)Placement.GAME_SCREEN_EXIT);
    public static void showRewardedVideo() => ConsoliAds.Instance.ShowRewardedVideo((int)Placement.GAME_SCREEN_BONUS);
    public static void showAd(int placement) => ConsoliAds.Instance.ShowInterstitial(placement);
    public static void logScreen(string screen) => Record("logScreen " + screen);
    public static void sendFeedbackEmail() => Record("sendFeedbackEmail");
    public static void openRateApp() => Record("openRateApp");

    internal static void Record(string request)
    {
        requests.Add(request);
        Debug.Log(request);
    }

    internal static void Reset()
    {
        bannerShown = false;
        requests.Clear();
        PELDERIXInAppPurchases.paidForTest.Clear();
    }
}

public static class PELDERIXInAppPurchases
{
    internal static readonly HashSet<string> paidForTest = new HashSet<string>();

    /// <summary>Test hook: the store answers paid for this item.</summary>
    public static void MarkPaidForTest(string sku) => paidForTest.Add(sku);

    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        if (paidForTest.Contains(sku)) listener.PurchaseSuccessful(sku);
        else listener.PurchaseFailed(sku);
    }
}

public static class GooglePlayCenterWrapper
{
    public static void showAcievements() => ConsoliPELDERIXUtills.Record("showAcievements");
    public static void showLeaderboard(string leaderboardId) => ConsoliPELDERIXUtills.Record("showLeaderboard " + leaderboardId);
}
