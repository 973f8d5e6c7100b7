/*
 * Tests the BurgerMaking level end to end on a BurgerMakingScene: story, loading and returning
 * from the bun and patty scenes, bun top, sauce masking, patty drop, toppings, back button, final
 * camera turn, ads and the video-locked sidebar items. Each test builds a fresh scene, with saved
 * keys where an item must be unlocked, and reaches its stage through the scene's stage helpers or
 * direct manager calls. Near compares vectors within 0.001, On and Off check activity and name the
 * object that fails, and Q presses Q in that many separate frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = BurgerMakingMANAGER.GameState;

public class BurgerMakingTests
{
    static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 1e-3f, $"{want} != {got}");
    static void On(params GameObject[] g) => Assert.All(g, x => Assert.True(x.activeSelf, x.name));
    static void Off(params GameObject[] g) => Assert.All(g, x => Assert.False(x.activeSelf, x.name));
    /// <summary>
    /// One press per frame, so Q(3) is three presses seen by three frames.
    /// </summary>
    static void Q(int times) { for (int i = 0; i < times; i++) { Engine.PressKey(KeyCode.Q); Engine.Frame(); } }

    [Fact]
    public void StoryTypesEachStringThenStartsTheGame()
    {
        var s = new BurgerMakingScene();
        var box = s.bunMaker.GetComponent<BoxCollider>();
        // At 1.5 s the first string is part typed, at 2.9 s it is whole, and at 3.5 s the second
        // has begun; the bun maker stays untappable meanwhile.
        Engine.Run(1.5f);
        Assert.Equal("Hi ", s.text.text);
        Engine.Run(1.4f);
        Assert.Equal("Hi chef!", s.text.text);
        Engine.Run(.6f);
        Assert.Equal("Bur", s.text.text);
        Assert.False(box.enabled);
        // By 7 s the bubble has shrunk to nothing, the girl has moved off to x -600, the story is
        // hidden and the bun maker can be tapped.
        Engine.Run(3.5f);
        Assert.Equal(Vector3.zero, s.m.speechBubble.transform.localScale);
        Assert.Equal(new Vector3(-600, 0, 0), s.m.storyGirl.transform.localPosition);
        Off(s.m.storyParent);
        Assert.True(box.enabled);
    }

    [Fact]
    public void BunMakerTapHidesTheLevelAndLoadsBunMaking()
    {
        var s = new BurgerMakingScene();
        // The collider is turned on directly so the bun maker can be tapped before the story ends.
        s.bunMaker.GetComponent<BoxCollider>().enabled = true;
        Engine.Run(1);
        Kit.Tap(s.bunMaker.transform.position);
        Engine.Run(1.2f);
        // After the first tap and 1.2 s the done effect is not playing; the second tap plays it at
        // once, while the level is still shown.
        Assert.False(s.sound.doneEffect.isPlaying);
        Kit.Tap(s.bunMaker.transform.position);
        Assert.True(s.sound.doneEffect.isPlaying);
        On(s.level);
        // 1.1 s later the level hands over: camera untagged, listener off, level hidden, fade
        // fully opaque and the BunMaking object loaded.
        Engine.Run(1.1f);
        Assert.Equal("Untagged", s.cam.tag);
        Assert.False(s.cam.GetComponent<AudioListener>().enabled);
        Off(s.level);
        Assert.Equal(1, s.fade.GetComponent<Image>().canvasRenderer.GetAlpha());
        Assert.NotNull(GameObject.Find("BunMaking"));
        s.Send("BunMade");
        // Escape shows the exit interstitial once and quits.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(new[] { Placement.GAME_SCREEN_EXIT }, ConsoliAds.Instance.interstitialsShown);
        Assert.True(Engine.quitCalled);
    }

    [Fact]
    public void BunMadeThenPattyMadeBringTheLevelBack()
    {
        var s = new BurgerMakingScene();
        Engine.Frame();
        // SwitchScene then BunMade: the level and bun come back at once, the bun maker is gone and
        // the camera is main again.
        s.m.SwitchScene();
        s.Send("BunMade");
        On(s.level, s.bun);
        Off(s.bunMaker);
        Assert.Equal("MainCamera", s.cam.tag);
        // The star is stopped by hand so the check 3.1 s later sees it played again.
        s.star.Stop();
        Engine.Run(3.1f);
        Assert.True(s.star.isPlaying);
        Assert.Null(GameObject.Find("PattyOrSteakMaking"));
        // By 4.3 s the bun is in place, the level is hidden again and the patty scene is loaded.
        Engine.Run(1.2f);
        Assert.Equal(new Vector3(1.7864f, -.337f, .976f), s.bun.transform.localPosition);
        Off(s.level);
        Assert.NotNull(GameObject.Find("PattyOrSteakMaking"));

        // Patty number 2 is the chicken; 8.5 s after PattyMade the plate has slid to the bun's
        // spot and been hidden, the bun has moved to x 1.167 and the bun-top plate to x 1.001.
        MyConstants.PATTY_NUMBER = 2;
        s.Send("PattyMade");
        Engine.Run(8.5f);
        On(s.level, s.m.chicken);
        Off(s.m.beef, s.m.steak, s.m.pattyMakerItems, s.m.pattyMade);
        Assert.Equal(new Vector3(1.7864f, -.337f, .976f), s.m.pattyMade.transform.localPosition);
        Assert.Equal(new Vector3(1.167f, -.337f, .976f), s.bun.transform.localPosition);
        Assert.Equal(new Vector3(1.001f, -.3084f, .976f), s.plate.transform.localPosition);
        Assert.True(s.m._burgerBunTop.canTransfer);
        GameObject[] models = { s.m.beef, s.m.chicken, s.m.steak };
        // Numbers 1, 2 and 3 show beef, chicken and steak, and 4 shows none; models are hidden
        // first so each call starts from none.
        foreach (int n in new[] { 4, 3, 2, 1 })
        {
            MyConstants.PATTY_NUMBER = n;
            foreach (GameObject g in models) g.SetActive(false);
            s.m.PattyMade();
            Assert.Equal(new[] { n == 1, n == 2, n == 3 }, models.Select(g => g.activeSelf));
        }
    }

    [Fact]
    public void BunTopOnThePlateStartsTheSauceStage()
    {
        var s = new BurgerMakingScene();
        s.Made();
        Vector3 top = s.bunTop.transform.position;
        // Held without release the top follows the pointer; released away from the plate it is
        // back at its start within 0.6 s.
        Kit.Drag(top, top - new Vector3(.05f, 0, 0), release: false);
        Assert.NotEqual(top, s.bunTop.transform.position);
        Engine.SetMouseButton(false);
        Engine.Run(.6f);
        Near(top, s.bunTop.transform.position);
        s.TopOn();
        // Dropped on the plate, the top becomes its child at zero, the plate is hidden and the
        // sauce stage begins with the masking view.
        Assert.Same(s.plate.transform, s.bunTop.transform.parent);
        Assert.Equal(Vector3.zero, s.bunTop.transform.localPosition);
        Off(s.plate);
        Assert.Equal(S.KetchupMasking, s.m._gameState);
        Near(s.m.camPosMasking.position, s.cam.transform.position);
        On(s.m.maskingBar, s.m.brushCursor, s.m.rayCastToObject, s.mesh);
    }

    [Fact]
    public void SauceMasksTheMeshOnlyWhileMovingOverIt()
    {
        // "Ketchup" is saved so the sauce item is unlocked.
        var s = new BurgerMakingScene("Ketchup");
        s.Made(); s.TopOn();
        Transform mesh = s.mesh.transform, masks = s.masks.transform;
        Vector3 off = mesh.position + new Vector3(.5f, 0, 0);
        // Pressing the sauce over the mesh sets mask 2 and shows the bottle at y -0.2, under the
        // pointer on screen.
        s.Hold(s.sauce, mesh.position);
        Assert.Equal(2, s.cursor.maskNo);
        On(s.bottle);
        Assert.Equal(-.2f, s.bottle.transform.position.y, 4);
        Assert.Equal(Input.mousePosition.x, Kit.ScreenOf(s.bottle.transform.position).x, 1);
        int n = masks.childCount;
        // Five pointer steps across the mesh; after them the cursor is at (20.2, -0.1, 5) in the
        // brush space.
        for (int i = 1; i <= 5; i++) { Kit.PointAt(mesh.TransformPoint(new Vector3(.04f * i, -.02f * i, 0))); Engine.Frame(); }
        Near(new Vector3(20.2f, -.1f, 5), s.cursor.transform.position);
        Engine.Frame();
        // One frame later there are five more masks, clones of Mask2.
        Assert.Equal(n += 5, masks.childCount);
        Assert.Equal("Mask2(Clone)", masks.GetChild(0).name);
        GameObject first = masks.GetChild(n - 5).gameObject;
        Kit.PointAt(mesh.TransformPoint(new Vector3(.04f, -.02f, 0)));
        Engine.Run(.1f);
        // Pointing back at the first step's spot: within 0.1 s the oldest of the five is destroyed
        // and the count is n again.
        Assert.True(first == null);
        Assert.Equal(n, masks.childCount);
        Engine.Run(.2f);
        Kit.PointAt(off);
        Engine.Run(.2f);
        // Neither holding still nor moving off the mesh adds masks.
        Assert.Equal(n, masks.childCount);
        s.Release(s.sauce);
        Off(s.bottle);
        // Released off the mesh the lettuce base stays hidden; released on the mesh it is shown.
        s.Hold(s.lettuce, mesh.position);
        Kit.PointAt(off);
        Engine.Frame();
        s.Release(s.lettuce);
        Off(s.m.lettuceGO);
        s.Hold(s.lettuce, mesh.position);
        s.Release(s.lettuce);
        On(s.m.lettuceGO);
    }

    [Fact]
    public void PattyDroppedInTheBunOpensTheToppingStage()
    {
        var s = new BurgerMakingScene();
        s.Toppings();
        // The patty is parented to its collider at zero, its plate hidden, and the topping
        // collider, topping bar and back button shown.
        Assert.Same(s.m.pattyCollider.transform, s.patty.transform.parent);
        Assert.Equal(Vector3.zero, s.patty.transform.localPosition);
        Off(s.m.pattyMade);
        On(s.topCol, s.m.toppingBar, s.m.backBtnGO);
        Assert.Equal(S.Topping, s.m._gameState);
    }

    [Fact]
    public void ToppingsStayOnlyOverTheColliderAndRaiseTheHeight()
    {
        var s = new BurgerMakingScene("Tomato", "Cheese");
        s.Toppings();
        Transform col = s.topCol.transform, t;
        Vector3 on = col.position, off = on + new Vector3(.3f, 0, 0);
        // A held tomato is placed under Toppings at the pointer's x and at y -0.287, over the
        // collider.
        s.Hold(s.veg, on + new Vector3(.02f, .1f, 0));
        t = s.toppings.transform.GetChild(0);
        Near(new Vector3(on.x + .02f, -.287f, on.z), t.position);
        s.Release(s.veg);
        // Released over the collider it is parented to the collider.
        Assert.Same(col, t.parent);
        Transform Drop(MonoBehaviour item, Vector3 at) { s.Hold(item, at); t = s.toppings.transform.GetChild(0); s.Release(item); return t; }
        // Dropped off the collider, a tomato or a cheese is destroyed, which Unity's == null
        // reports, and does not count.
        Assert.True(Drop(s.veg, off) == null && Drop(s.cheese, off) == null);
        Assert.Equal(1, s.m.yIncreaseCount);
        // Each counted topping raises the next by 0.004: -0.287, then -0.283 for the cheese, then
        // -0.279 after it. The placed cheese shows its fixed part and hides its moving one.
        Drop(s.cheese, on);
        Near(new Vector3(on.x, -.283f, on.z), t.position);
        On(t.GetChild(1).gameObject);
        Off(t.GetChild(0).gameObject);
        Assert.Equal(2, s.m.yIncreaseCount);
        // A third topping leaves the count at 2 and the height at -0.279.
        Drop(s.veg, on);
        Assert.Equal(2, s.m.yIncreaseCount);
        Assert.Equal(-.279f, s.m.yPosTopping, 4);
        // Three Q presses end the toppings: the back button hides, and 2.3 s later the top over
        // the patty has moved to the plate's spot.
        Q(3);
        Assert.Equal(S.DoneTopping, s.m._gameState);
        Off(s.m.backBtnGO);
        Engine.Run(2.3f);
        Assert.Equal(new Vector3(1.001f, -.3084f, .976f), s.m.bunTopOverPatty.transform.localPosition);
    }

    [Fact]
    public void BackButtonClearsToppingsAndReturnsToSauce()
    {
        var s = new BurgerMakingScene("Tomato", "Cheese");
        s.Toppings();
        s.Hold(s.veg, s.topCol.transform.position);
        s.Release(s.veg);
        Q(1);
        s.m.lettuceGO.SetActive(true);
        // Back removes the collider's toppings, hides lettuce, back button and collider, and
        // resets count and height to 0 and -0.287 by the next frame.
        s.m.BackButton();
        Engine.Frame();
        Assert.Equal(0, s.topCol.transform.childCount);
        Off(s.m.backBtnGO, s.m.lettuceGO, s.topCol);
        Assert.Equal(0, s.m.yIncreaseCount);
        Assert.Equal(-.287f, s.m.yPosTopping, 4);
        Engine.Run(.8f);
        // The sauce stage is back 0.8 s later; MaskingDone returns to toppings within 0.9 s with
        // the final patty shown, and a new topping starts again at -0.287.
        Assert.Equal(S.KetchupMasking, s.m._gameState);
        On(s.m.maskingBar, s.mesh, s.m.brushCursor, s.m.rayCastToObject);
        Off(s.m.toppingBar);
        s.m.MaskingDone();
        Engine.Run(.9f);
        Assert.Equal(S.Topping, s.m._gameState);
        On(s.m.pattyFinal, s.topCol, s.m.toppingBar, s.m.backBtnGO);
        Off(s.m.pattyMade, s.mesh);
        s.Hold(s.cheese, s.topCol.transform.position);
        Assert.Equal(-.287f, s.toppings.transform.GetChild(0).position.y, 4);
    }

    [Fact]
    public void BunTopOverThePattyLocksThenTheCameraTurns()
    {
        var s = new BurgerMakingScene();
        s.Toppings();
        // Five Q presses with no toppings; the top dragged onto the collider is parented to it at
        // once.
        Q(5);
        Engine.Run(2.3f);
        Transform top = s.topOverBun.transform, col = s.topCol.transform;
        Kit.Drag(top.position, col.position);
        Assert.Same(col, top.parent);
        Engine.Run(4.1f);
        // 4.1 s later it sits over the collider at y -0.267, the done button shows and the camera,
        // now under the final anchor, can turn.
        Near(new Vector3(col.position.x, -.267f, col.position.z), top.position);
        On(s.m.doneBtn);
        Assert.True(s.m._camRotate.camRotate);
        Assert.Same(s.m.camFinalParent.transform, s.cam.transform.parent);
        Engine.SetMouse(100, 300);
        Engine.SetMouseButton(true);
        // The mouse moves after each frame, so the frames see y 300, 320, 350, 380 and 410: four
        // moved frames, leaving the slider at 4 and the anchor pitched 4 degrees.
        for (int i = 0; i < 5; i++) { Engine.Frame(); Engine.SetMouse(100, 320 + 30 * i); }
        Assert.Equal(4, s.slider.value);
        Assert.Equal(4, s.m.camFinalParent.transform.localEulerAngles.x, 3);
    }

    [Fact]
    public void DoneThenHomeShowTheAdAndLoadTheMenu()
    {
        var s = new BurgerMakingScene();
        Engine.Run(2.1f);
        s.m.doneBtn.SetActive(true);
        // Done shows the popup and particle with the tap sound; the fade image stays off until
        // Home turns it on, shows the success interstitial and loads Mainmenu on the next frame.
        s.m.DoneButton();
        Off(s.m.doneBtn);
        On(s.m.finalPopup, s.m._particleSimulate.doneParticle);
        Assert.True(s.sound.weldoneButtonTap.isPlaying);
        var img = s.fade.GetComponent<Image>();
        Assert.False(img.enabled);
        s.m.HomeButton();
        Assert.True(img.enabled);
        Assert.Equal(new[] { Placement.GAME_SCREEN_SUCCESS }, ConsoliAds.Instance.interstitialsShown);
        Engine.Frame();
        Assert.Equal("Mainmenu", Engine.activeScene);
    }

    [Fact]
    public void LockedSidebarItemsUnlockOnlyByAWatchedVideo()
    {
        // Both bars are shown and one frame is run while their items are active.
        MonoBehaviour[] Items(BurgerMakingScene x)
        {
            x.m.maskingBar.SetActive(true);
            x.m.toppingBar.SetActive(true);
            Engine.Frame();
            return new MonoBehaviour[] { x.sauce, x.veg, x.cheese };
        }
        var s = new BurgerMakingScene();
        foreach (MonoBehaviour item in Items(s))
        {
            // Child 0 is the video icon Item adds; a first press shows it after 0.6 s, and a
            // second press with a watched video hides it and saves the item's name as true.
            GameObject icon = item.transform.GetChild(0).gameObject;
            item.SendMessage("ObjectPointerDown");
            Engine.Run(.6f);
            On(icon);
            item.SendMessage("ObjectPointerDown");
            ConsoliAds.RewardedVideoWatched();
            Engine.Run(.6f);
            Off(icon);
            Assert.True(MyUtils.GetBool(item.name));
        }
        // Unlocked, each item works on the next press: the bottle shows, and the tomato and cheese
        // each add a child under Toppings.
        s.sauce.ObjectPointerDown();
        s.veg.ObjectPointerDown();
        s.cheese.ObjectPointerDown();
        On(s.bottle);
        Assert.Equal(2, s.toppings.transform.childCount);
        // Six bonus videos in all: both presses of each of the three items asked for one.
        Assert.Equal(Enumerable.Repeat(Placement.GAME_SCREEN_BONUS, 6), ConsoliAds.Instance.rewardedVideosShown);
        // In a scene built with all three keys saved, no icon is shown.
        foreach (MonoBehaviour item in Items(new BurgerMakingScene("Ketchup", "Tomato", "Cheese")))
            Off(item.transform.GetChild(0).gameObject);
    }
}
