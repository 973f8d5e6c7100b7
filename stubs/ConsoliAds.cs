// Stand-in for the ConsoliAds SDK: records and logs each placement shown; no ad network here, so a
// rewarded video completes only when a test reports it watched (RewardedVideoWatched).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum Placement
{
    MAIN_MENU,
    PLAY_SCREEN1,
    PLAY_SCREEN2,
    GAME_SCREEN_PAUSE,
    GAME_SCREEN_SUCCESS,
    GAME_SCREEN_FAIL,
    GAME_SCREEN_BONUS,
    GAME_SCREEN_EXIT
}

public class ConsoliAds
{
    static ConsoliAds instance;
    public static ConsoliAds Instance => instance ?? (instance = new ConsoliAds());
    public static event Action onRewardedVideoAdCompletedEvent;

    public readonly List<Placement> interstitialsShown = new List<Placement>();
    public readonly List<Placement> rewardedVideosShown = new List<Placement>();

    public void ShowInterstitial(int placement)
    {
        interstitialsShown.Add((Placement)placement);
        Debug.Log("ConsoliAds interstitial " + (Placement)placement);
    }

    public void ShowRewardedVideo(int placement)
    {
        rewardedVideosShown.Add((Placement)placement);
        Debug.Log("ConsoliAds rewarded video " + (Placement)placement);
    }

    /// <summary>Test hook: the player watched the rewarded video to the end.</summary>
    public static void RewardedVideoWatched() => onRewardedVideoAdCompletedEvent?.Invoke();

    internal static void Reset()
    {
        instance = null;
        onRewardedVideoAdCompletedEvent = null;
    }
}
