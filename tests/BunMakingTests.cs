/*
 * Tests the bun-making sequence stage by stage on a BunMakingScene, driving it with simulated
 * drags, taps, keys and Engine.Run time steps and checking positions, activity, sounds and engine
 * logs. Most tests start from Started and jump to a stage with a manager call such as
 * SaltTransfered, BowlDoughMade or NowBakeInOven, or with ToTray, instead of playing the earlier
 * stages. The Run durations bound when each move must have started and finished.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static BunMakingScene;

public class BunMakingTests
{
    [Fact]
    public void IngredientsPourOneAfterAnother()
    {
        var s = Started();
        Assert.Equal(new[] { s.ings[0] }, s.ings.Where(g => g.activeSelf));
        Vector3 rest = s.ings[0].transform.position, bowl = s.bowl.transform.position;
        // A drop short of the bowl: after 1 s the jug is back at rest and the next ingredient is
        // still hidden.
        Kit.Drag(rest, V(0, -0.226f));
        Engine.Run(1);
        Assert.Equal(rest, s.ings[0].transform.position);
        Assert.False(s.ings[1].activeSelf);
        for (int i = 0; i < 8; i++)
        {
            GameObject g = s.ings[i];
            // Index 4 is the Eggs group: each egg is held in place, then tapped, and is gone 2.1 s
            // later.
            if (i == 4)
                foreach (Burger_Egg e in s.eggs)
                {
                    Kit.Drag(e.transform.position, e.transform.position, 2);
                    Engine.Run(2);
                    Kit.Tap(e.transform.position);
                    Engine.Run(2.1f);
                    Assert.False(e.gameObject.activeSelf);
                }
            else
            {
                Kit.Drag(rest, bowl);
                Engine.Run(3);
                // Three seconds into a pour the ingredient is by the bowl, tilted between 45 and
                // 136 degrees; seven seconds later it has moved off to x 1.7.
                Assert.InRange(g.transform.localPosition.x, 1, 1.2f);
                Assert.InRange(g.transform.localEulerAngles.z, 45, 136);
                Engine.Run(7);
                Assert.Equal(1.7f, g.transform.localPosition.x, 3);
            }
            Assert.False(g.activeSelf);
            // Either this was the salt, or the next ingredient is now shown, which keeps the
            // strict order.
            Assert.True(i == 7 || s.ings[i + 1].activeSelf);
        }
        Assert.Contains("All ingridients done", Engine.logs);
    }

    [Fact]
    public void BlenderMixesForFiveSecondsThenGivesTheDough()
    {
        var s = Started();
        // Skips the pouring; the camera is at the blender view 2.1 s later.
        s.m.SaltTransfered();
        Engine.Run(2.1f);
        Assert.Equal(s.m.camBlender.localPosition, Camera.main.transform.position);
        Vector3 arm = s.blender.transform.position, up = arm + V(0, 0.5f, 0), down = arm - V(0, 0.5f, 0), btn = s.button.transform.position;
        Kit.Drag(arm, up);
        Engine.Run(1.1f);
        // An upward swipe on the arm moves the bowl to this point within 1.1 s, and a downward one
        // lowers the arm for mixing.
        Assert.Equal(V(-1.747f, -0.3177f, 0.3395f), s.bowl.transform.localPosition);
        Kit.Drag(arm, down);
        Engine.Run(1.1f);
        Kit.Tap(btn);
        Engine.Run(4.5f);
        // The mixer still plays after 4.5 s and a second tap, and is silent once 5 s have passed
        // since the start.
        Kit.Tap(btn);
        Assert.True(s.sound.flourMixer.isPlaying);
        Engine.Run(0.5f);
        Kit.Tap(btn);
        Assert.False(s.sound.flourMixer.isPlaying);
        Engine.Run(0.4f);
        Kit.Drag(arm, up);
        Engine.Run(1.6f);
        Assert.Equal(V(-1.747f, -0.33f, 0.191f), s.bowl.transform.localPosition);
        // BowlDoughMade is logged by the last downward swipe within the drag itself, as no time is
        // run before the check.
        Assert.DoesNotContain("BowlDoughMade", Engine.logs);
        Kit.Drag(arm, down);
        Assert.Contains("BowlDoughMade", Engine.logs);
    }

    [Fact]
    public void DoughRisesThenTheBowlGivesPortions()
    {
        var s = Started();
        s.m.BowlDoughMade();
        // Timers show at 4.2 s; the dough's y scale is between 8 and 16 at 7.2 s and at full size
        // at 10.2 s, yet the bowl becomes usable only with the tray view at 12.7 s.
        Engine.Run(4.2f);
        Assert.True(s.m.timerBase.activeSelf && s.m.timer.activeSelf);
        Engine.Run(3);
        Assert.InRange(s.m.bowlDough.transform.localScale.y, 8, 16);
        Engine.Run(3);
        Assert.Equal(V(17, 23, 17), s.m.bowlDough.transform.localScale);
        Assert.False(s.source.canInteract);
        Engine.Run(2.5f);
        Assert.Equal(s.m.camDoughToTray.localPosition, Camera.main.transform.position);
        Assert.True(s.source.canInteract && s.tray.activeSelf && s.m.hintSmallDough.activeSelf);
    }

    [Fact]
    public void PortionsFillTheFourTraySlots()
    {
        var s = Started();
        s.ToTray();
        Vector3 from = s.bowl.transform.position;
        // Held, not released, so the new portion is seen following the pointer to x 0.6; released
        // there, away from any slot, it is gone next frame.
        Kit.Drag(from, V(0.6f, -0.3f), 10, false);
        Assert.Equal(0.6f, GameObject.Find("SmallDough(Clone)").transform.position.x, 3);
        Engine.SetMouseButton(false);
        Engine.Frame();
        Assert.Null(GameObject.Find("SmallDough(Clone)"));
        foreach (Burger_SmallDough d in s.slots)
        {
            Assert.False(d.uncookedBun.activeSelf);
            Kit.Drag(from, d.transform.position);
            // A portion dropped on a slot shows the slot's bun and turns off the slot's collider.
            Assert.True(d.uncookedBun.activeSelf);
            Assert.False(d._boxCollider.enabled);
        }
        // With four placed, a fifth drag from the bowl makes no portion.
        Kit.Drag(from, from, 1, false);
        Assert.Null(GameObject.Find("SmallDough(Clone)"));
        Engine.SetMouseButton(false);
        Engine.Run(2);
        Assert.Equal(4, s.source.smalldoughCount);
        Assert.Equal(s.m.camOilSpray.localPosition, Camera.main.transform.position);
        Assert.True(s.spray.gameObject.activeSelf);
        Assert.False(s.bowl.activeSelf);
    }

    [Fact]
    public void OilSprayCoatsEachPortionThenTheOvenViewComes()
    {
        var s = Started();
        s.ToTray();
        foreach (Burger_SmallDough d in s.slots) Kit.Drag(s.bowl.transform.position, d.transform.position);
        Engine.Run(3);
        Vector3 rest = s.spray.transform.position;
        int bursts = 0;
        foreach (Burger_SmallDough d in s.slots)
        {
            Assert.True(d._boxCollider.enabled);
            Kit.Drag(rest, d.transform.position);
            // A burst counts when the oil particle goes from stopped to playing across one frame;
            // 200 frames per portion.
            for (int f = 0; f < 200; f++)
            {
                bool was = s.spray.oilParticle.isPlaying;
                Engine.Frame();
                if (!was && s.spray.oilParticle.isPlaying) bursts++;
            }
            Assert.False(d._boxCollider.enabled);
        }
        // Twelve bursts in all over the four portions.
        Assert.Equal(12, bursts);
        Engine.Run(4);
        // Four seconds after the last coat the spray is back at rest and the tray, scaled to 2, is
        // ready for the oven.
        Assert.Equal(V(1.7f, -0.3f), s.spray.transform.localPosition);
        Assert.Equal(s.m.camOvenBake.localPosition, Camera.main.transform.position);
        Assert.Equal(V(2, 2, 2), s.tray.transform.localScale);
        Assert.True(s.tray.GetComponent<BoxCollider>().enabled && s.door.canOperate);
    }

    [Fact]
    public void OvenBakesAndOnlyAnUpwardSwipeClosesTheDoor()
    {
        var s = Started();
        s.tray.SetActive(true);
        s.m.NowBakeInOven();
        Vector3 d = s.door.transform.position, up = d + V(0, 0.5f, 0), down = d - V(0, 0.5f, 0);
        // The button is tapped before the door opens; after the downward swipe opens it to 85
        // degrees the light is off and the button shows no texture.
        Kit.Tap(s.oven.transform.position);
        Kit.Drag(d, down);
        Engine.Run(2.1f);
        Assert.False(s.door.ovenLight.enabled || s.oven.mat.mainTexture != null);
        Assert.Equal(85, s.door.transform.localEulerAngles.x, 1);
        Assert.Equal(V(-3, -0.5f), s.tray.transform.position);
        // Tapping the tray moves it from in front of the oven (z 1) to inside (z 3).
        Kit.Tap(s.tray.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(V(-3, -0.5f, 3), s.tray.transform.position);
        // A drag with no movement leaves the door at 85 degrees; only the upward swipe closes it.
        Kit.Drag(d, d);
        Engine.Run(1.3f);
        Assert.Equal(85, s.door.transform.localEulerAngles.x, 1);
        Kit.Drag(d, up);
        Engine.Run(1.3f);
        Assert.Equal(0, s.door.transform.localEulerAngles.x, 1);

        // Baking: light, fan tween and sound on by 3.3 s, slider animator by 5.3 s, slot 0 risen
        // to y scale 2 by 12.3 s, and all off with the light dimmed to about 0 by 13.3 s.
        Kit.Tap(s.oven.transform.position);
        Engine.Run(3.3f);
        Assert.True(s.door.ovenLight.enabled && s.door.tweenRotFan.enabled && s.sound.baking.isPlaying);
        Engine.Run(2);
        Assert.True(s.m._slider.GetComponent<Animator>().enabled);
        Engine.Run(7);
        Assert.Equal(V(1, 2, 1), s.slots[0].transform.localScale);
        Engine.Run(1);
        Assert.False(s.door.ovenLight.enabled || s.sound.baking.isPlaying);
        Assert.InRange(s.door.ovenLight.intensity, -0.01f, 0.01f);
        Engine.Run(3.5f);

        // Opening the door and tapping the tray takes it out; the camera is back at the start view
        // within 4.1 s and the popup shows between 3.1 and 3.3 s after that.
        Kit.Tap(s.oven.transform.position);
        Kit.Drag(d, down);
        Engine.Run(1.1f);
        Kit.Tap(s.tray.transform.position);
        Engine.Run(4.1f);
        Assert.Equal(s.m.camInitial.localPosition, Camera.main.transform.position);
        Engine.Run(3.1f);
        Assert.False(s.m.finalPopup.activeSelf);
        Engine.Run(0.2f);
        Assert.True(s.m.finalPopup.activeSelf);
    }

    [Fact]
    public void BakeSliderSetsTheCookedBunAlpha()
    {
        var s = Started();
        // The listener wired in BunMakingScene sets the cooked bun's alpha straight to the slider
        // value: 0 at start, 0.6 after.
        Assert.Equal(0, s.m.matCookedBun.GetColor("_Color").a);
        s.m._slider.value = 0.6f;
        Assert.Equal(0.6f, s.m.matCookedBun.GetColor("_Color").a);
    }

    [Fact]
    public void NextUnloadsTheSceneAndTellsBurgerMaking()
    {
        // A bare BurgerMaking level is built by hand, and the BunMaking builder is registered so
        // the additive load makes a BunMakingScene and keeps it in s.
        Engine.Reset("BurgerMaking");
        GameObject level = Kit.Root("Level");
        var bm = Kit.Obj("BurgerMakingMANAGER").AddComponent<BurgerMakingMANAGER>();
        bm.thisLevelParent = level;
        bm.cameraGO = Kit.Obj("Camera", level, typeof(Camera), typeof(AudioListener));
        bm.bunMakerItems = Kit.Obj("BunMakerItems", level);
        bm.bunMade = Kit.Obj("Bun", level);
        bm.bunMade.SetActive(false);
        bm._fade = Kit.Obj("Fade", null, typeof(RectTransform), typeof(Image)).AddComponent<Fade>();
        BunMakingScene s = null;
        Engine.sceneBuilders["BunMaking"] = () => s = new BunMakingScene();
        SceneManager.LoadScene("BunMaking", LoadSceneMode.Additive);
        Engine.Run(2.1f);

        s.m.NextButton();
        Engine.Run(0.5f);
        Assert.True(s.sound.weldoneButtonTap.isPlaying);
        // Half a second after Next the tap sound plays and the fade is about half way; the bun is
        // not yet shown.
        Assert.InRange(Fade._instance.GetComponent<Image>().canvasRenderer.GetAlpha(), 0.4f, 0.6f);
        Assert.False(bm.bunMade.activeSelf);
        Engine.Run(0.6f);
        // By 1.1 s only BurgerMaking is loaded, its bun and level are shown and its camera is
        // Camera.main again.
        Assert.Equal(new[] { "BurgerMaking" }, Engine.loadedScenes);
        Assert.True(bm.bunMade.activeSelf && level.activeSelf);
        Assert.Same(bm.cameraGO.GetComponent<Camera>(), Camera.main);
    }

    [Fact]
    public void KeysShowThePopupAndPlayTheStar()
    {
        var s = Started();
        // S plays the star and the done sound on the next frame; A shows the popup and done
        // particle between 2.9 and 3.1 s later.
        Engine.PressKey(KeyCode.S);
        Engine.Frame();
        Assert.True(s.ps.particle.gameObject.activeSelf && s.sound.doneEffect.isPlaying);
        Engine.PressKey(KeyCode.A);
        Engine.Run(2.9f);
        Assert.False(s.m.finalPopup.activeSelf);
        Engine.Run(0.2f);
        Assert.True(s.m.finalPopup.activeSelf && s.ps.doneParticle.activeSelf);
    }
}
