/*
 * Routes the game's ad requests to the ConsoliAds singleton: each placement method passes one
 * Placement value to show either an interstitial or the rewarded video, and the other public
 * methods just forward to those. The instance publishes itself through a static field and is kept
 * across scene loads. A completed rewarded video sets the shared static videoResult to "Shown".
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour {
	public static AdsController _adsController;
	/// <summary>
	/// Starts empty, and nothing in this class clears it, so after the first completed rewarded
	/// video it stays "Shown".
	/// </summary>
	public static string videoResult = string.Empty;

	// Unity Ads
	private string gameID = "YOUR_UNITY_ADS_GAME_ID";

	//HeyZap
	private string HeyZapID = "YOUR_HEYZAP_PUBLISHER_ID";

	void Start ()
	{
		_adsController = this;
		ConsoliAds.onRewardedVideoAdCompletedEvent += () => videoResult = "Shown";
	}

	void Update ()
	{
		
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void RequestInterstitial()
	{
	}

	public void ShowInterstitial()
	{
		MAIN_MENU();
	}

	/// <summary>
	/// Shows the success-screen interstitial placement, not a Unity Ads one.
	/// </summary>
	public void SHOW_UNITY()
	{
		Debug.Log("HOGAYE MUKAAMAL");
		ON_SUCCESS();
	}

	public void SHOW_ADMOB_INTERSTITIAL()
	{
		ShowInterstitial();
	}

	public void SHOW_REWARDED_UNITY()
	{
		Debug.Log("RewardedUnity Called");
		ShowRewardedAd();
	}

	void ShowRewardedAd()
	{
		REWARDED_VIDEO();
	}

	public void MAIN_MENU()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.MAIN_MENU);
	}

	public void LOADING_1()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.PLAY_SCREEN1);
	}

	public void LOADING_2()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.PLAY_SCREEN2);
	}

	public void ON_PAUSE()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.GAME_SCREEN_PAUSE);
	}

	public void ON_SUCCESS()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.GAME_SCREEN_SUCCESS);
	}

	public void ON_FAIL()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.GAME_SCREEN_FAIL);
	}

	public void REWARDED_VIDEO()
	{
		ConsoliAds.Instance.ShowRewardedVideo((int)Placement.GAME_SCREEN_BONUS);
	}

	public void ON_EXIT()
	{
		ConsoliAds.Instance.ShowInterstitial((int)Placement.GAME_SCREEN_EXIT);
	}
}
