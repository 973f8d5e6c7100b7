/*
 * Checks the shared scene helpers against the simulated engine: the fade overlay, the particle
 * trigger, additive level switching, the screen-fitting scalers, scroll item stacking and the
 * saved-value utility. Each test resets the engine, builds a small object tree with Kit and the
 * local Add and Sprite helpers, and activates it. It then steps time or toggles activation to fire
 * lifecycle callbacks, and checks the transforms, alphas, flags and loaded scenes that result.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SharedPartsTests
{
    /// <summary>
    /// Creates an object with the listed components and returns the existing T if one of them is T;
    /// otherwise T is added. For example, Fade is added after RectTransform and Image, and a
    /// ParticleSystem is added to a bare object.
    /// </summary>
    static T Add<T>(GameObject root, string name, params System.Type[] types) where T : Component
    {
        var go = Kit.Obj(name, root, types);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Builds an object named after the fitter type, carrying a w by h sprite and the fitter; the
    /// tests use 4 by 2 so the expected scales divide the view width by 4 and the view height by 2.
    /// </summary>
    static Transform Sprite(GameObject root, System.Type fit, float w, float h)
    {
        var go = Kit.Obj(fit.Name, root, typeof(SpriteRenderer), fit);
        go.GetComponent<SpriteRenderer>().sprite = new Sprite(w, h);
        return go.transform;
    }

    [Fact]
    public void FadeClearsAtStartAndOnEachCall()
    {
        Engine.Reset();
        GameObject root = Kit.Root("Canvas");
        Fade fade = Add<Fade>(root, "Fade", typeof(RectTransform), typeof(Image));
        // With the start delayed, alpha is still 1 after one second, about 0.5 at two seconds, and
        // 0 with the image disabled by 3.1 s.
        fade.delayFadeInStart = true;
        Image img = fade.GetComponent<Image>();
        root.SetActive(true);
        Engine.Run(1f);
        Assert.Same(fade, Fade._instance);
        Assert.Equal(1f, img.canvasRenderer.GetAlpha());
        Engine.Run(1f);
        Assert.InRange(img.canvasRenderer.GetAlpha(), .45f, .55f);
        Assert.True(img.enabled);
        Engine.Run(1.1f);
        Assert.Equal(0f, img.canvasRenderer.GetAlpha());
        Assert.False(img.enabled);

        // The image is enabled at once; alpha rises to about 0.5 at 0.5 s and 1 by 1.1 s, then
        // falls back to 0 and the image is disabled by 2.3 s. The wider 0.45 to 0.65 range allows
        // for timing on the way down.
        fade.FadeInFadeOut();
        Assert.True(img.enabled);
        Engine.Run(.5f);
        Assert.InRange(img.canvasRenderer.GetAlpha(), .45f, .55f);
        Engine.Run(.6f);
        Assert.Equal(1f, img.canvasRenderer.GetAlpha());
        Engine.Run(.6f);
        Assert.InRange(img.canvasRenderer.GetAlpha(), .45f, .65f);
        Assert.True(img.enabled);
        Engine.Run(.6f);
        Assert.Equal(0f, img.canvasRenderer.GetAlpha());
        Assert.False(img.enabled);

        // FadeIn leaves the image enabled at full alpha; FadeOut then reaches about half at 0.5 s
        // and zero with the image disabled by 1.1 s.
        fade.FadeIn();
        Engine.Run(1.1f);
        Assert.True(img.enabled);
        Assert.Equal(1f, img.canvasRenderer.GetAlpha());
        fade.FadeOut();
        Engine.Run(.5f);
        Assert.InRange(img.canvasRenderer.GetAlpha(), .45f, .55f);
        Assert.True(img.enabled);
        Engine.Run(.6f);
        Assert.Equal(0f, img.canvasRenderer.GetAlpha());
        Assert.False(img.enabled);
    }

    [Fact]
    public void ParticleSimulateRestartsStarAndShowsDone()
    {
        Engine.Reset();
        SoundController sound = Kit.Sound();
        GameObject first = Kit.Root("A"), root = Kit.Root("B");
        Add<ParticleSimulate>(first, "PS");
        var ps = Add<ParticleSimulate>(root, "PS");
        ps.particle = Add<ParticleSystem>(root, "Star");
        ps.doneParticle = Kit.Obj("Done", root);
        ps.doneParticle.SetActive(false);
        // Both components wake, and the later-activated one in B replaces the static instance.
        first.SetActive(true);
        root.SetActive(true);
        Engine.Frame();
        Assert.Same(ps, ParticleSimulate._instance);

        // Stopping the particle first means isPlaying can only be true if SimulateStar restarted
        // it.
        ps.particle.Stop();
        ParticleSimulate._instance.SimulateStar();
        Assert.True(ps.particle.isPlaying);
        Assert.True(sound.doneEffect.isPlaying);
        ParticleSimulate._instance.DoneParticle();
        Assert.True(ps.doneParticle.activeSelf);
    }

    [Fact]
    public void LevelSwitchLoadsAdditivelyAndUnloadWakesTheBaseLevel()
    {
        Engine.Reset("BurgerMaking");
        Camera baseCam = Kit.MainCamera(Vector3.zero);
        baseCam.name = "Burger Main Camera";
        var main = baseCam.gameObject.AddComponent<LevelSwitchAdditive>();
        main.loadAdditive = true;
        main.cameraGO = baseCam.gameObject;
        main.thisLevelParent = Kit.Obj("Level");
        LevelSwitchAdditive sub = null;
        Camera subCam = null;
        // Loading "BunMaking" runs this builder, which adds a second main camera and a switch that
        // names its own level.
        Engine.sceneBuilders["BunMaking"] = () =>
        {
            subCam = Kit.MainCamera(Vector3.zero);
            sub = Add<LevelSwitchAdditive>(null, "Switch");
            sub.thisLevelName = "BunMaking";
        };
        Engine.Frame();

        main.LevelSwitch("BunMaking");
        Engine.Frame();
        // After the switch, the base camera loses its tag and audio listener and its level parent
        // is hidden, so Camera.main resolves to the loaded scene's camera.
        Assert.Equal("Untagged", baseCam.tag);
        Assert.False(baseCam.GetComponent<AudioListener>().enabled);
        Assert.False(main.thisLevelParent.activeSelf);
        Assert.Contains("BunMaking", Engine.loadedScenes);
        Assert.Same(subCam, Camera.main);

        // An empty name from the sub-level unloads it; its camera is destroyed, so the overloaded
        // null check is true, and the base camera, listener and level parent come back.
        sub.LevelSwitch("");
        Engine.Frame();
        Assert.DoesNotContain("BunMaking", Engine.loadedScenes);
        Assert.True(subCam == null);
        Assert.Same(baseCam, Camera.main);
        Assert.True(baseCam.GetComponent<AudioListener>().enabled);
        Assert.True(main.thisLevelParent.activeSelf);
    }

    [Fact]
    public void ScreenFittingScalesSpritesToTheOrthographicView()
    {
        Engine.Reset();
        GameObject root = Kit.Root("Scene");
        Camera cam = Kit.MainCamera(new Vector3(0, 0, -10), root);
        cam.orthographic = true;
        Transform bg = Sprite(root, typeof(BgScaleToScreenSize), 4, 2);
        bg.GetComponent<BgScaleToScreenSize>().cam = cam;
        Transform h = Sprite(root, typeof(ScaleHeightToScreenHeight), 4, 2);
        Transform w = Sprite(root, typeof(ScaleWidthToScreenWidth), 4, 2);
        root.SetActive(true);
        // Runs with sizes 5 and 2.5; halving again to 1.25 ends the loop.
        for (float size = 5; size > 2; size /= 2)
        {
            cam.orthographicSize = size;
            Engine.PressKey(KeyCode.R);
            Engine.Frame();
            // View height is twice the orthographic size and width follows a fixed 1280:720
            // aspect; at size 5, vh is 10 and vw is about 17.78. That gives the background (4.44,
            // 5), the height fitter a uniform 5 and the width fitter a uniform 4.44, each with z
            // 0.
            float vh = size * 2, vw = vh * 1280 / 720;
            Assert.Equal(vw / 4, bg.localScale.x, 4);
            Assert.Equal(vh / 2, bg.localScale.y, 4);
            Assert.Equal(new Vector3(vh / 2, vh / 2, 0), h.localScale);
            Assert.Equal(new Vector3(vw / 4, vw / 4, 0), w.localScale);
        }
    }

    [Fact]
    public void ScrollingItemReposStacksItemsOnEnableAndStart()
    {
        Engine.Reset();
        GameObject root = Kit.Root("Content");
        var repos = root.AddComponent<ScrollingItemRepos>();
        repos.spacing = 120;
        repos.rect = new RectTransform[3];
        for (int i = 0; i < 3; i++)
            repos.rect[i] = (RectTransform)Kit.Obj("Item" + i, root, typeof(RectTransform)).transform;
        repos.rect[0].localPosition = new Vector3(30, 200, 0);
        repos.rect[2].localPosition = new Vector3(99, 99, 0);
        // Activation alone stacks each item 120 below the previous from rect[0]: from (30, 200),
        // rect[2] lands at (30, -40), overwriting its (99, 99).
        root.SetActive(true);
        Assert.Equal(new Vector3(30, -40, 0), repos.rect[2].localPosition);
        repos.rect[0].localPosition = new Vector3(10, 0, 0);
        // The first frame stacks again from the new (10, 0), which gives -120 and -240.
        Engine.Frame();
        Assert.Equal(new Vector3(10, -120, 0), repos.rect[1].localPosition);
        Assert.Equal(new Vector3(10, -240, 0), repos.rect[2].localPosition);
        repos.rect[0].localPosition = new Vector3(0, 50, 0);
        root.SetActive(false);
        // Re-enabling stacks once more: from (0, 50), rect[2] goes to 50 - 240 = -190.
        root.SetActive(true);
        Assert.Equal(new Vector3(0, -190, 0), repos.rect[2].localPosition);
    }

    [Fact]
    public void MyUtilsKeepsSavedValues()
    {
        Engine.Reset();
        MyUtils.SetInt("coins", 7);
        MyUtils.SetString("name", "Ali");
        MyUtils.SetBool(MyConstants.KEY_SOUND, true);
        MyUtils.SetBool("cheese", false);
        // An int of 2 written under a key does not read back as true from GetBool.
        MyUtils.SetInt("odd", 2);
        Assert.Equal(7, MyUtils.GetInt("coins"));
        Assert.Equal("Ali", MyUtils.GetString("name"));
        Assert.True(MyUtils.GetBool(MyConstants.KEY_SOUND));
        Assert.False(MyUtils.GetBool("cheese"));
        Assert.False(MyUtils.GetBool("odd"));
        // Missing keys read as false, 0 and an empty string.
        Assert.False(MyUtils.GetBool("never"));
        Assert.Equal(0, MyUtils.GetInt("never"));
        Assert.Equal("", MyUtils.GetString("never"));
    }
}
