/*
 * Drives the settings menu, the ad placement hooks, the back-key exit flow and the sample
 * integration script inside a simulated engine whose clock, key presses, opened URLs and logs the
 * tests control. Most tests reset the engine, build objects through the Kit helpers, then step
 * time with Engine.Frame or Engine.Run before checking positions, sprites, saved flags and the
 * shared ConsoliAds.Instance lists of shown placements. The static import of Placement lets the
 * expected lists name placements without a prefix.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Placement;

/// <summary>The settings menu: four buttons at one spot, each wired to its handler; one frame run.</summary>
public class SettingsScene
{
    /// <summary>
    /// The field initializer runs before the constructor body, so the sound controller exists
    /// before the menu component is added; tests read buttonTap, bgMusic and mainmenuMusic from it.
    /// </summary>
    public SoundController sound = Kit.Sound();
    public SettingButtonsScript2 menu;
    public Button setting, home, music, rate;

    public SettingsScene()
    {
        GameObject root = Kit.Root("Canvas");
        menu = Kit.Obj("Settings", root).AddComponent<SettingButtonsScript2>();
        // Tests compare the music button's sprite name against these two strings to tell its on
        // and off states apart.
        menu.musicOnLocation = "musicOn";
        menu.musicOffLocation = "musicOff";
        // Every button starts at (20, 200, 0), so the fan-out test can check each destination
        // against one shared origin.
        Button Btn(string name, UnityEngine.Events.UnityAction click)
        {
            GameObject go = Kit.Obj(name, root, typeof(RectTransform), typeof(Image), typeof(Button));
            go.transform.localPosition = new Vector3(20, 200, 0);
            go.GetComponent<Button>().onClick.AddListener(click);
            return go.GetComponent<Button>();
        }
        // Each assignment stores the Button for the assertions and also hands its GameObject to
        // the menu.
        menu.settingBtn = (setting = Btn("Setting", menu.settingBtnClick)).gameObject;
        // The lambda supplies the target scene name; the home test expects "Mainmenu" to become
        // the active scene.
        menu.homeBtn = (home = Btn("Home", () => menu.HomeButtonClick("Mainmenu"))).gameObject;
        menu.musicBtn = (music = Btn("Music", menu.MusicBtnClick)).gameObject;
        menu.rateBtn = (rate = Btn("Rate", menu.RateButtonClick)).gameObject;
        // The root is activated only after all four buttons are wired, so the lifecycle callbacks
        // see every field set; the following frame lets Start run.
        root.SetActive(true);
        Engine.Frame();
    }
}

public class SettingsAdsExitTests
{
    /// <summary>
    /// Compares to three decimal places because the tweened positions are floats.
    /// </summary>
    static void At(Button b, float x, float y)
    {
        Assert.Equal(x, b.transform.localPosition.x, 3);
        Assert.Equal(y, b.transform.localPosition.y, 3);
    }

    [Fact]
    public void SettingsButtonFansTheButtonsOutAndFoldsThemBack()
    {
        Engine.Reset("BurgerMaking");
        // Sound is saved as on before the scene is built, so the music button starts with the
        // "musicOn" sprite; the next test leaves it unset and sees "musicOff".
        MyUtils.SetBool(MyConstants.KEY_SOUND, true);
        var s = new SettingsScene();
        Assert.Equal("musicOn", s.music.GetComponent<Image>().sprite.name);

        s.setting.onClick.Invoke();
        // At 0.1 s the fan-out is still running: the setting button is locked and the tap sound
        // has not started.
        Engine.Run(0.1f);
        Assert.False(s.setting.interactable);
        Assert.False(s.sound.buttonTap.isPlaying);
        Engine.Run(0.12f);
        // By 0.22 s the fan-out is done: home drops 70 units to (20, 130), music moves to (80,
        // 140), rate moves 70 right to (90, 200), the tween components are gone and the tap sound
        // plays.
        At(s.home, 20, 130); At(s.music, 80, 140); At(s.rate, 90, 200);
        Assert.True(s.setting.interactable);
        Assert.All(new[] { s.home, s.music, s.rate }, b => Assert.Null(b.GetComponent<TweenPosition>()));
        Assert.True(s.sound.buttonTap.isPlaying);

        // The second click folds the buttons back; the button locks at once and unlocks once the
        // 0.22 s run is over.
        s.setting.onClick.Invoke();
        Assert.False(s.setting.interactable);
        Engine.Run(0.22f);
        At(s.home, -6, 200); At(s.music, 20, 200); At(s.rate, 20, 200);
        Assert.True(s.setting.interactable);
    }

    [Fact]
    public void SettingsMusicRateAndHomeButtons()
    {
        Engine.Reset("BurgerMaking");
        var s = new SettingsScene();
        Image img = s.music.GetComponent<Image>();
        // With no saved sound key, GetBool reads false, so the button starts in its off state.
        Assert.Equal("musicOff", img.sprite.name);
        s.music.onClick.Invoke();
        Assert.Equal("musicOn", img.sprite.name);
        Assert.True(MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.True(s.sound.bgMusic.isPlaying);
        // Main-menu music is started by hand so the next toggle can be shown to stop both tracks.
        s.sound.mainmenuMusic.Play();
        s.music.onClick.Invoke();
        Assert.Equal("musicOff", img.sprite.name);
        Assert.False(MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.False(s.sound.bgMusic.isPlaying || s.sound.mainmenuMusic.isPlaying);

        s.rate.onClick.Invoke();
        Assert.Equal(new[] { MyConstants.RATE_URL }, Engine.openedUrls);
        s.home.onClick.Invoke();
        // The active scene is checked only after a frame has run.
        Engine.Frame();
        Assert.Equal("Mainmenu", Engine.activeScene);
    }

    [Fact]
    public void EachAdsControllerMomentShowsItsOwnPlacement()
    {
        Engine.Reset();
        GameObject go = Kit.Root("AdsController");
        var ads = go.AddComponent<AdsController>();
        go.SetActive(true);
        // The call order matches the expected array; REWARDED_VIDEO goes to the rewarded list, so
        // eight calls leave seven interstitial entries.
        ads.MAIN_MENU(); ads.LOADING_1(); ads.LOADING_2(); ads.ON_PAUSE();
        ads.ON_SUCCESS(); ads.ON_FAIL(); ads.REWARDED_VIDEO(); ads.ON_EXIT();
        Assert.Equal(new[] { MAIN_MENU, PLAY_SCREEN1, PLAY_SCREEN2, GAME_SCREEN_PAUSE, GAME_SCREEN_SUCCESS, GAME_SCREEN_FAIL, GAME_SCREEN_EXIT },
            ConsoliAds.Instance.interstitialsShown);
        Assert.Equal(new[] { GAME_SCREEN_BONUS }, ConsoliAds.Instance.rewardedVideosShown);
    }

    /// <summary>
    /// Clears the quit flag, presses Escape and runs one frame, reporting whether quitting was
    /// requested in that frame.
    /// </summary>
    static bool Back()
    {
        Engine.quitCalled = false;
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        return Engine.quitCalled;
    }

    [Fact]
    public void BackKeyShowsTheExitAdAndQuitsUnlessBlocked()
    {
        Exit exit = MainMenuScene.Started().exit;
        Assert.True(Back());
        // After StopIEnum the back key is blocked until the static stopAtLoading flag is cleared.
        exit.StopIEnum();
        Assert.False(Back());
        Exit.stopAtLoading = false;
        Assert.True(Back());
        exit.StopIEnum();
        // EnableExitClick keeps the key blocked for more than 0.4 s but at most 0.5 s.
        exit.StartCoroutine(exit.EnableExitClick());
        Engine.Run(0.4f);
        Assert.False(Back());
        Engine.Run(0.1f);
        Assert.True(Back());
        // Three presses quit and three exit ads were counted, so the blocked presses show no exit
        // ad.
        Assert.Equal(3, ConsoliAds.Instance.interstitialsShown.Count(p => p == GAME_SCREEN_EXIT));
    }

    [Fact]
    public void SampleHookupReachesBillingAdsAndServices()
    {
        Engine.Reset();
        GameObject go = Kit.Root("example");
        var ex = go.AddComponent<exampleScript>();
        go.SetActive(true);
        Engine.Frame();
        // Purchasing in this setup ends in a cancellation that is written to the log.
        ex.purchaseIAppItem();
        Assert.Contains("Purchase Cancelled with SKU::com.pelderix.head.shooter.american.city.sniper.coin_pack1", Engine.logs);
        ConsoliAds.RewardedVideoWatched();
        Assert.Contains("Rewarded Video Ad Shown...User shall be reawarded Here.", Engine.logs);
        ex.showBanner();
        Assert.True(ConsoliPELDERIXUtills.bannerShown);
        ex.hideBanner();
        Assert.False(ConsoliPELDERIXUtills.bannerShown);
        // Interstitials are recorded in call order: the exit ad first, then raw placement values
        // 3, 2 and 1 from the pause, gameplay and main-menu calls.
        ex.showExitAd(); ex.showRewardedVideo(); ex.showPauseAd(); ex.showGamePlayAd(); ex.showMainMenu();
        ex.logEvent(); ex.sendFeedbackEmail(); ex.rateApp(); ex.showAcievements(); ex.showLeaderboard();
        Assert.Equal(new[] { GAME_SCREEN_EXIT, (Placement)3, (Placement)2, (Placement)1 }, ConsoliAds.Instance.interstitialsShown);
        Assert.Equal(new[] { GAME_SCREEN_BONUS }, ConsoliAds.Instance.rewardedVideosShown);
        // The request strings must match exactly, including the trailing space; showExitAd and
        // logEvent each add a screen-log entry.
        Assert.Equal(new[] { "logScreen showExitAd", "logScreen testScene", "sendFeedbackEmail", "openRateApp", "showAcievements", "showLeaderboard " },
            ConsoliPELDERIXUtills.requests);
    }
}
