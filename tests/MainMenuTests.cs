/*
 * Drives the main menu through its buttons and timers, then checks what the engine recorded: shown
 * ads, opened addresses, the active scene, and the sound setting with its sprite and music. Every
 * test begins from Engine.Reset, so no state carries over except statics that a test clears
 * itself. Most timings bracket a delay: a check just before it is due and another just after.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Placement;

public class MainMenuTests
{
    [Fact]
    public void PlayFillsTheLoadingBarAndLoadsBurgerMaking()
    {
        Engine.Reset("Mainmenu");
        var scene = new MainMenuScene();
        Engine.Run(1f);

        // At 3.4 s after the press the loading panel is up, only the start-up menu ad has shown,
        // and the scene has not changed yet.
        scene.playBtn.GetComponent<Button>().onClick.Invoke();
        Engine.Run(3.4f);
        Assert.True(scene.loading.activeSelf);
        Assert.Equal(new[] { Placement.MAIN_MENU }, ConsoliAds.Instance.interstitialsShown);
        Assert.Equal("Mainmenu", Engine.activeScene);

        // By 5.4 s after the press the play-screen ad has shown, the bar reads about 0.999
        // (checked to three places) and BurgerMaking is active.
        Engine.Run(2f);
        Assert.Contains(Placement.PLAY_SCREEN1, ConsoliAds.Instance.interstitialsShown);
        Assert.Equal(0.999f, scene.liquid.fillAmount, 3);
        Assert.Equal("BurgerMaking", Engine.activeScene);
    }

    /// <summary>
    /// Checks the three places the setting shows up: the saved bool, the sound button's sprite, and
    /// whether the background music plays.
    /// </summary>
    static void SoundIs(MainMenuScene s, bool on)
    {
        Assert.Equal(on, MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.Same(on ? s.menu.soundOn : s.menu.soundOff, s.soundImage.sprite);
        Assert.Equal(on, s.sound.bgMusic.isPlaying);
    }

    [Fact]
    public void StartShowsTheMenuAdAndTheSavedSoundThenPulsesPlay()
    {
        MainMenuScene s = null;
        // Only a saved true counts as on, so a setting that was never saved behaves like off. Each
        // pass builds a fresh scene, and s keeps the last one, the unsaved case.
        foreach (bool? saved in new bool?[] { true, false, null })
        {
            s = MainMenuScene.Started(saved);
            Assert.Equal(new[] { MAIN_MENU }, ConsoliAds.Instance.interstitialsShown);
            SoundIs(s, saved == true);
        }
        Transform play = s.playBtn.transform;
        // Play stays at scale 1 until 1.9 s. Over the next 35 frames its peak falls between 1.25
        // and 1.3, and it is back at 1 when they end.
        Engine.Run(1.9f);
        Assert.Equal(1f, play.localScale.x);
        float max = 0;
        for (int i = 0; i < 35; i++) { Engine.Frame(); max = Math.Max(max, play.localScale.x); }
        Assert.InRange(max, 1.25f, 1.3f);
        Assert.Equal(1f, play.localScale.x);
    }

    [Fact]
    public void RateAndMoreGamesOpenAfterASecondPrivacyAtOnce()
    {
        var s = MainMenuScene.Started();
        s.menu.RateUsButtonMethod();
        s.menu.MoreGamesButtonMethod();
        s.menu.PrivacyPolicy();
        string privacy = "http://kidsstudio.example/privacy.html";
        // At 0.9 s only the privacy page has opened. By 1.0 s the rate page and then the
        // more-games page follow, in call order.
        Engine.Run(0.9f);
        Assert.Equal(new[] { privacy }, Engine.openedUrls);
        Engine.Run(0.1f);
        Assert.Equal(new[] { privacy, MyConstants.RATE_URL, "https://play.google.com/store/apps/developer?id=Example+Kids+Studio" }, Engine.openedUrls);
    }

    [Fact]
    public void SoundButtonSwitchesSettingImageAndMusic()
    {
        var s = MainMenuScene.Started();
        s.menu.SoundButton();
        SoundIs(s, true);
        s.menu.SoundButton();
        SoundIs(s, false);
    }

    [Fact]
    public void AdTestButtonsShowTheirAdsAndTheWatchedVideoSetsShown()
    {
        // videoResult is static and survives between tests, so it is cleared before the scene
        // starts.
        AdsController.videoResult = string.Empty;
        var s = MainMenuScene.Started();
        s.menu.UnitySimple();
        s.menu.Admob();
        s.menu.UnityRewarded();
        Assert.Equal(new[] { MAIN_MENU, GAME_SCREEN_SUCCESS, MAIN_MENU }, ConsoliAds.Instance.interstitialsShown);
        Assert.Equal(new[] { GAME_SCREEN_BONUS }, ConsoliAds.Instance.rewardedVideosShown);
        // A second later there is still no result. Only the watched callback sets it to "Shown".
        Engine.Run(1f);
        Assert.Equal(string.Empty, AdsController.videoResult);
        ConsoliAds.RewardedVideoWatched();
        Assert.Equal("Shown", AdsController.videoResult);
    }

    [Fact]
    public void MenuMusicPlaysOnInBurgerMakingAndAMenuLoadedAgainAddsNoSecondPlayer()
    {
        var s = MainMenuScene.Started(true);
        // Registers a builder, so a later load of Mainmenu rebuilds the scene through
        // MainMenuScene.
        Engine.sceneBuilders["Mainmenu"] = () => new MainMenuScene();
        SceneManager.LoadScene("BurgerMaking");
        Engine.Frame();
        // Unity's overloaded == treats a destroyed component as null, so this proves the menu went
        // away with its scene.
        Assert.True(s.menu == null);
        Assert.Same(s.sound, SoundController._instance);
        Assert.True(s.sound.bgMusic.isPlaying);

        Application.LoadLevel("Mainmenu");
        Engine.Run(0.1f);
        Assert.Equal("Mainmenu", Engine.activeScene);
        // The reloaded scene builds a second SoundController. Only one may remain, and it must be
        // the original, still playing.
        Assert.Single(Engine.objects, o => o.GetComponent<SoundController>() != null);
        Assert.Same(s.sound, SoundController._instance);
        Assert.True(s.sound.bgMusic.isPlaying);
    }
}
