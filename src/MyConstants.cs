/*
 * Holds shared string constants, some of them used as PlayerPrefs keys such as KEY_SOUND, and
 * PATTY_NUMBER, the only mutable one, which starts at 1 and is shared by every reader because it
 * is static.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MyConstants
{
	public static readonly string KEY_SOUND = "keysound";
	public static readonly string SFX_KEY_SOUND = "SfxKeySound";
	public static readonly string KEY_IS_APP_LAUNCHED_FIRST_TIME = "isapplaunchedfirsttime";
	public static readonly string KEY_NO_ADS = "NoAds";
	public static readonly string SIMPLE_CAKE = "SimpleCake";
	public static readonly string CUP_CAKE = "CupCake";
	public static readonly string PAN_CAKE = "PanCake";

	public static int PATTY_NUMBER = 1;

	public static readonly string RATE_CLICKED = "RateClicked";
	public static readonly string RATE_URL = "https://play.google.com/store/apps/details?id=com.syrinia.burger.maker";
}
