/*
 * Public methods that forward straight to ad, analytics, feedback, rating, in-app purchase and
 * game-services wrappers, plus handlers that log the callbacks those services make. It implements
 * IGSSInAppPurchases so it can pass itself as the listener to the purchase call and receive
 * PurchaseSuccessful or PurchaseFailed. It also listens for rewarded-video completion while the
 * object exists.
 */
using UnityEngine;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases {
    bool purchaseSuccess =false;
    void Start() {

        // Subscribed once in Start and removed in OnDestroy, so a destroyed instance leaves the
        // static event's invocation list.
        ConsoliAds.onRewardedVideoAdCompletedEvent +=
                                new System.Action(onRewardedVideoAdCompleted);

    }

    void OnDestroy() {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
    }

    public void purchaseIAppItem(){
         // Passes this instance as the listener, so the result returns through PurchaseSuccessful
         // or PurchaseFailed below.
         PELDERIXInAppPurchases.PurchaseItem("com.pelderix.head.shooter.american.city.sniper.coin_pack1",this);
     }

     public void showBanner() {
         Debug.Log("Showing Banner.");
         ConsoliPELDERIXUtills.showBanner();
     }

     public void hideBanner() {
         Debug.Log("Hiding Banner.");
         ConsoliPELDERIXUtills.hideBanner();
     }

     public void showExitAd() {
        ConsoliPELDERIXUtills.showExitAd();
        ConsoliPELDERIXUtills.logScreen("showExitAd");
     }

     public void showRewardedVideo() {
         ConsoliPELDERIXUtills.showRewardedVideo();
     }

    public void showPauseAd() {
        // The three show*Ad methods differ only in the index passed to showAd: 3 here, 2 for
        // gameplay, 1 for the main menu.
        ConsoliPELDERIXUtills.showAd(3);
    }

    public void showGamePlayAd() {
        ConsoliPELDERIXUtills.showAd(2);
    }

    public void showMainMenu() {
        ConsoliPELDERIXUtills.showAd(1);
    }

    public void logEvent() {
        ConsoliPELDERIXUtills.logScreen("testScene");
    }

    public void sendFeedbackEmail() {
        ConsoliPELDERIXUtills.sendFeedbackEmail();
    }

    public void rateApp() {
        ConsoliPELDERIXUtills.openRateApp();
    }

    public void showAcievements() {
        GooglePlayCenterWrapper.showAcievements();
    }

    public void showLeaderboard() {
        GooglePlayCenterWrapper.showLeaderboard(string.Empty);
    }

    /// <summary>
    /// Only records and logs the outcome; the SKU is whatever the purchase wrapper reports.
    /// </summary>
    public void PurchaseSuccessful(string sku){
       purchaseSuccess =true;
        Debug.Log("Purchase Success with SKU::"+ sku);
    }

    public void PurchaseFailed(string sku){
        Debug.Log("Purchase Cancelled with SKU::"+ sku);
    }

    /// <summary>
    /// Runs once for each completion event raised while this object is subscribed.
    /// </summary>
    public void onRewardedVideoAdCompleted() {
        Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
    }

    public void signinSuccess() {
        Debug.Log("Google Game Center SIgned in Success Client.");
    }

    public void signinFail() {
        Debug.Log("Google Game Center SIgned in FAIL Client.");
    }
}
