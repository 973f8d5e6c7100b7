/*
 * Plays the patty and steak stages with pointer taps and drags at world positions, advancing game
 * time and checking state at set moments. Start resets the engine to the scene, clears
 * PATTY_NUMBER, builds the scene and runs 0.1 s. Given a choice, it taps that item and waits 1.1
 * s. SwitchOffLate is shared by both frying tests. The last tests build BurgerMaking underneath to
 * check the hand-back, and use key A as a shortcut to the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PattyTests
{
    /// <summary>
    /// choice indexes the items in order: 0 beef, 1 chicken, 2 steak. -1 taps nothing.
    /// </summary>
    static PattyScene Start(int choice = -1)
    {
        Engine.Reset("PattyOrSteakMaking");
        // PATTY_NUMBER is static, so it is cleared here to keep one test's choice out of the next.
        MyConstants.PATTY_NUMBER = 0;
        var s = new PattyScene();
        Engine.Run(.1f);
        if (choice >= 0) { Tap(s.items[choice].transform); Engine.Run(1.1f); }
        return s;
    }

    /// <summary>
    /// Taps at the component's world position, which Kit turns into a screen point through the main
    /// camera.
    /// </summary>
    static void Tap(Component c) => Kit.Tap(c.transform.position);

    /// <summary>An early stove press is ignored; one a second later switches the stove off.</summary>
    static void SwitchOffLate(PattyScene s)
    {
        Tap(s.m._stoveBtn);
        // This first press is the early one, so the stove must still be running after it.
        Assert.True(s.sound.stoveOn.isPlaying);
        Engine.Run(1f);
        Tap(s.m._stoveBtn);
        Assert.False(s.m._stoveBtn.potSteamParticle.activeSelf || s.sound.stoveOn.isPlaying);
    }

    [Fact]
    public void ChoiceSetsThePattyOnceAndBringsItsTools()
    {
        // Each pass taps item i and then the next one, and only the first tap may count. For i = 2
        // that is steak then beef, and the test expects PATTY_NUMBER 3 and the steak tools.
        for (int i = 0; i < 3; i++)
        {
            var s = Start();
            var m = s.m;
            Tap(s.items[i].transform);
            Tap(s.items[(i + 1) % 3].transform);
            Engine.Run(1f);
            Assert.Equal(i + 1, MyConstants.PATTY_NUMBER);
            Assert.Equal((Burger_PattyManager.PattyType)i, m._pattyType);
            Assert.Equal(i < 2, m.mincer.activeSelf && m.plate.activeSelf);
            Assert.Equal(i == 2, m.steakPan.activeSelf && m.steakPlate.activeSelf && m.steakRaw.activeSelf);
            if (i < 2) Assert.Equal(new[] { i == 0, i == 1 }, new[] { s.meat.beef.activeSelf, s.meat.chicken.activeSelf });
        }
    }

    [Fact]
    public void MincerMincesTheMeatAndPoursItIntoTheBowl()
    {
        var s = Start(0);
        var blade = s.button._tweenRotation;
        // A button press with the cap still on does nothing: the blade stays off and the button
        // gets no texture.
        Tap(s.button);
        Engine.Run(.6f);
        Assert.False(blade.enabled || s.button.mat.mainTexture != null);
        // Opens the cap, drags the meat into the hopper, and closes the cap again.
        Tap(s.cap);
        Engine.Run(1.1f);
        Kit.Drag(s.meat.transform.position, s.hopper.transform.position);
        Engine.Run(1.6f);
        Tap(s.cap);
        Engine.Run(1.9f);
        // The blade is expected to turn right after this second press, five seconds after the
        // first.
        Tap(s.button);
        Engine.Run(5f);
        Tap(s.button);
        Assert.True(blade.enabled);
        Engine.Run(1.5f);
        // 1.5 s of mincing brings the minced meat to full size. A further press stops the blade.
        Assert.Equal(Vector3.one, s.minced.transform.localScale);
        Tap(s.button);
        Assert.False(blade.enabled);
        Engine.Run(1.3f);
        // 1.3 s later the raw meat is gone, the plate is hidden and the mincer bowl is back under
        // the head.
        Assert.Equal(Vector3.zero, s.raw.transform.localScale);
        Assert.False(s.m.plate.activeSelf);
        Assert.Equal(s.mincerBowl.returningPos, s.mincerBowl.transform.localPosition);
        Tap(s.cap);
        Engine.Run(1.1f);
        Kit.Drag(s.mincerBowl.transform.position, s.target.transform.position);
        Engine.Run(2.6f);
        // After the pour, the minced meat's grandparent is BowlMeat, so it has moved into the
        // target bowl.
        Assert.Same(s.bowlMeat.transform, s.minced.transform.parent.parent);
        Tap(s.cap);
        Engine.Run(2.8f);
        Assert.False(s.m.mincer.activeSelf);
        Assert.True(s.m.fryigPan.activeSelf && s.m.pattyBowl.activeSelf);
    }

    [Fact]
    public void TwoPortionsOnTheSlotsStartTheStoveStage()
    {
        // Starts with no choice and shows the pan and patty bowl by hand, which skips the mincer
        // stage.
        var s = Start();
        var m = s.m;
        m.fryigPan.SetActive(true);
        m.pattyBowl.SetActive(true);
        Vector3 b = s.bowl.transform.position;
        foreach (var slot in s.slots)
        {
            Kit.Drag(b, slot.transform.position);
            Assert.True(slot.uncooked.activeSelf);
        }
        // A third press held for one frame must spawn no copy once both slots are full. The button
        // is then released by hand.
        Kit.Drag(b, b, 1, false);
        Assert.Null(GameObject.Find("Portion(Clone)"));
        Engine.SetMouseButton(false);
        // 3.4 s later the pan has replaced the bowl and the camera sits at the frying spot. 0.5 s
        // after that the stove hint shows.
        Engine.Run(3.4f);
        Assert.True(!m.pattyBowl.activeSelf && m.stoveFryingPan.activeSelf);
        Assert.Equal(m.fryingCamPos.position, m.cameraGO.transform.position);
        Engine.Run(.5f);
        Assert.True(m._stoveBtn.hintGO.activeSelf);
    }

    [Fact]
    public void StoveFriesThePattyAndShowsThePopup()
    {
        var s = Start();
        var m = s.m;
        var st = m._stoveBtn;
        Tap(st);
        // A stove press before the patty stage must not start the stove.
        Assert.False(s.sound.stoveOn.isPlaying || st.mat.mainTexture != null);
        // Sends the message the manager gets when the portions are placed, which skips the drags.
        m.SendMessage("SmallPattyTransferedE");
        Engine.Run(3.9f);
        Tap(st);
        Engine.Run(1f);
        Assert.Equal(m.zoomFryingCamPos.position, m.cameraGO.transform.position);
        Assert.True(m._burgerPatty.borders.activeSelf);
        // Tapping the patty gives its Rigidbody positive x and z velocity.
        Tap(m._burgerPatty);
        Vector3 v = m._burgerPatty.rb.velocity;
        Assert.True(v.x > 0 && v.z > 0);
        Engine.Run(4f);
        Assert.True(st.potSteamParticle.activeSelf && m.sliderForFry.GetComponent<Animator>().enabled);
        Engine.Run(9f);
        // By now 13 s have passed since the tap, with steam and the fry slider started at 4 s.
        SwitchOffLate(s);
        Engine.Run(3.1f);
        Assert.True(m.finalPlatePatty.activeSelf && !m.stoveFryingPan.activeSelf);
        Engine.Run(4.3f);
        Assert.True(m.finalPopup.activeSelf);
    }

    [Fact]
    public void SteakGoesOnThePanAndFriesOnTheCoal()
    {
        var s = Start(2);
        var m = s.m;
        Engine.Run(1f);
        // Drags the steak onto its pan target. 2.8 s later it sits under SteakParent, the plate is
        // gone and the pan has moved to its frying spot.
        Kit.Drag(s.steak.transform.position, s.steakParent.transform.position);
        Engine.Run(2.8f);
        Assert.Same(s.steakParent.transform, s.steak.transform.parent);
        Assert.False(m.steakPlate.activeSelf);
        Assert.Equal(m.steakFryingPanPos.localPosition, m.steakPan.transform.localPosition);
        Engine.Run(1f);
        Tap(m._stoveBtn);
        Engine.Run(5f);
        // Five seconds after the stove press, the coal slider, the steam and the steak slider are
        // all running.
        Assert.True(m.sliderCoal.GetComponent<Animator>().enabled && m._stoveBtn.potSteamParticle.activeSelf);
        Assert.True(m.sliderForSteak.GetComponent<Animator>().enabled);
        Engine.Run(6f);
        SwitchOffLate(s);
        Assert.False(m.sliderCoal.GetComponent<Animator>().enabled);
        // Once the stove is off, the coal material's alpha is 0.3.
        Assert.Equal(.3f, m.matCoalBurning.GetColor("_Color").a);
        Engine.Run(2.1f);
        Assert.True(m.finalSteakPlate.activeSelf && !m.steakPan.activeSelf);
        Engine.Run(4.3f);
        Assert.True(m.finalPopup.activeSelf);
    }

    [Fact]
    public void SlidersSetTheirMaterialsAlpha()
    {
        var m = Start().m;
        // Fry alpha starts at 0. Each slider then sets its own material's alpha to its value: 0.4,
        // 0.5, 0.6.
        Assert.Equal(0f, m.matFried.GetColor("_Color").a);
        m.sliderForFry.value = .4f;
        m.sliderCoal.value = .5f;
        m.sliderForSteak.value = .6f;
        Assert.Equal(.4f, m.matFried.GetColor("_Color").a);
        Assert.Equal(.5f, m.matCoalBurning.GetColor("_Color").a);
        Assert.Equal(.6f, m.matSteakFryig.GetColor("_Color").a);
    }

    [Fact]
    public void NextUnloadsTheSceneAndTellsBurgerMaking()
    {
        Engine.Reset("BurgerMaking");
        // 2 is the number the chicken choice sets, which BurgerMaking should show as the chicken
        // patty.
        MyConstants.PATTY_NUMBER = 2;
        // BurgerMaking as its SwitchScene left it: camera untagged, level hidden.
        GameObject bm = Kit.Root("BurgerMaking"), level = Kit.Obj("Level", bm), made = Kit.Obj("PattyMade", level);
        var b = Kit.Obj("BurgerMakingMANAGER", bm).AddComponent<BurgerMakingMANAGER>();
        b.cameraGO = Kit.Obj("Camera", bm, typeof(Camera), typeof(AudioListener));
        b.thisLevelParent = level;
        b.pattyMade = made;
        b.chicken = Kit.Obj("Chicken", made);
        foreach (var g in new[] { level, made, b.chicken }) g.SetActive(false);
        b.pattyMakerItems = Kit.Obj("Items", level);
        var ps = b._particleSimulate = Kit.Obj("Particles", bm).AddComponent<ParticleSimulate>();
        ps.particle = ps.gameObject.AddComponent<ParticleSystem>();
        bm.SetActive(true);
        PattyScene s = null;
        // The builder stores the additively loaded PattyScene in s, so the test can reach it.
        Engine.sceneBuilders["PattyOrSteakMaking"] = () => s = new PattyScene();
        SceneManager.LoadScene("PattyOrSteakMaking", LoadSceneMode.Additive);
        Engine.Run(.1f);

        // The fade is almost opaque at 0.98 s and the scene is still loaded. By 1.02 s it has been
        // unloaded and BurgerMaking is back, with the chicken shown, the items hidden and the
        // camera tagged MainCamera.
        s.m.NexButton();
        Assert.True(s.sound.weldoneButtonTap.isPlaying);
        Engine.Run(.98f);
        Assert.True(Fade._instance.GetComponent<Image>().canvasRenderer.GetAlpha() > .95f && s.m != null);
        Engine.Run(.04f);
        Assert.DoesNotContain("PattyOrSteakMaking", Engine.loadedScenes);
        Assert.True(s.m == null);
        Assert.True(made.activeInHierarchy && b.chicken.activeSelf);
        Assert.False(b.pattyMakerItems.activeSelf);
        Assert.Equal("MainCamera", b.cameraGO.tag);
    }

    [Fact]
    public void KeyAShowsThePopupThreeSecondsLater()
    {
        var s = Start();
        // Pressing A brings up the popup after 3 s: not by 2.9 s, but by 3.1 s, together with the
        // done particle.
        Engine.PressKey(KeyCode.A);
        Engine.Run(2.9f);
        Assert.False(s.m.finalPopup.activeSelf);
        Engine.Run(.2f);
        Assert.True(s.m.finalPopup.activeSelf && ParticleSimulate._instance.doneParticle.activeSelf);
    }
}
