/*
 * Builds the PattyOrSteakMaking scene in code under an inactive root, which is switched on last so
 * every field is set before any component starts. The camera sits at z -2 looking along +z, and
 * the interactive pieces sit near z 1 with box colliders, so Kit's taps and drags through screen
 * points land on them. The scene is laid out in four groups: the selection panel with three
 * choices, the mincer with its cap, meat, button and bowls, the patty bowl with its portion
 * template and two slots, and the stove with the frying pan, the steak stage and the final plates.
 * One hint object is shared by many fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The PattyOrSteakMaking scene's objects, wired as the scene holds them; the camera looks +z.</summary>
public class PattyScene
{
    public Burger_PattyManager m;
    public SoundController sound;
    public GameObject[] items = new GameObject[3];
    public Burger_MincerTop cap;
    public Burger_MeatPeice meat;
    public Burger_MincerButton button;
    public Burger_MincerBowl mincerBowl;
    public GameObject hopper, target, bowlMeat, raw, minced;
    public Burger_BowlSmallPatty bowl;
    public Burger_SmallPatty[] slots = new Burger_SmallPatty[2];
    public Burger_SteakPeice steak;
    public GameObject steakParent;

    /// <summary>
    /// Makes a child at a local position, sets its tag and active state, and adds a cube collider
    /// with side box. A box of 0 adds no collider, which leaves the object out of reach of the
    /// pointer.
    /// </summary>
    static GameObject O(string n, GameObject p, float x = 0, float y = 0, float z = 0, float box = 0, bool on = true, string tag = "Untagged")
    {
        GameObject go = Kit.Obj(n, p);
        go.transform.localPosition = new Vector3(x, y, z);
        if (box > 0) go.AddComponent<BoxCollider>().size = Vector3.one * box;
        go.tag = tag;
        go.SetActive(on);
        return go;
    }

    /// <summary>
    /// Makes a slider whose value change calls the given manager method and ignores the value. Its
    /// Animator starts disabled, so tests can read the enabled flag as a sign that the stage has
    /// begun.
    /// </summary>
    static Slider S(GameObject r, Action changed)
    {
        var s = O("Slider", r).AddComponent<Slider>();
        s.gameObject.AddComponent<Animator>().enabled = false;
        s.onValueChanged.AddListener(_ => changed());
        return s;
    }

    public PattyScene()
    {
        sound = Kit.Sound();
        GameObject r = Kit.Root("PattyOrSteakMaking");
        m = O("PattyManager", r).AddComponent<Burger_PattyManager>();
        // The camera starts at x 1.15. Cam1 to Cam3 mark the positions the manager moves it to:
        // frying at z -2, zoomed in at -1.5, final view at -2.5.
        m.cameraGO = Kit.MainCamera(new Vector3(1.15f, -.2f, -2), r).gameObject;
        m.fryingCamPos = O("Cam1", r, 1.6f, -.2f, -2).transform;
        m.zoomFryingCamPos = O("Cam2", r, 1.6f, -.2f, -1.5f).transform;
        m.finalPattyCamPos = O("Cam3", r, 1.6f, -.2f, -2.5f).transform;
        Kit.Obj("Fade", r, typeof(Image)).AddComponent<Fade>();
        var ps = O("Particles", r).AddComponent<ParticleSimulate>();
        ps.particle = O("Star", r).AddComponent<ParticleSystem>();
        ps.doneParticle = O("Done", r, on: false);
        O("Exit", r).AddComponent<Exit>();
        GameObject h = O("Hint", r);
        // Materials made in code let the slider test read each one's "_Color" alpha.
        m.matFried = new Material();
        m.matCoalBurning = new Material();
        m.matSteakFryig = new Material();
        m.sliderForFry = S(r, m.SliderValueChange);
        m.sliderCoal = S(r, m.CoalSliderValueChange);
        m.sliderForSteak = S(r, m.SteakSliderValueChange);
        m.finalPopup = O("FinalPopup", r, on: false);

        GameObject panel = O("Selection", r);
        (m._tweenPosPattySelection = panel.AddComponent<TweenPosition>()).enabled = false;
        // Each name is also the method its selection item calls on the manager. Items go at x 0.6,
        // 1.1 and 1.6 (0.6 + 0.5·i), at y 0.4 and z 1.
        string[] calls = { "BeefBurger", "ChickenBurger", "SteakBurger" };
        for (int i = 0; i < 3; i++)
        {
            items[i] = O(calls[i], panel, .6f + .5f * i, .4f, 1, .3f);
            var sel = items[i].AddComponent<Burger_PattySelection>();
            (sel._manager, sel.methodToCall) = (m, calls[i]);
        }

        // Mincer: head (cap over the hopper), button, mincer bowl, target bowl; the plate holds the meat.
        GameObject mincer = m.mincer = O("Mincer", r, on: false), head = O("Head", mincer, 1.15f, 0, 1);
        // The cap accepts input from the start, so a tap can open it before the meat goes in.
        cap = O("Cap", head, box: .06f).AddComponent<Burger_MincerTop>();
        cap.boxCollider = cap.GetComponent<BoxCollider>();
        cap.canIntract = true;
        cap.capPlaceHint = cap.capRemoveHint = h;
        cap._manager = m;
        // The hopper is tagged MincerBowl and has a 0.08 box 0.08 below the head. It is where the
        // meat is dropped.
        hopper = O("Hopper", head, 0, -.08f, 0, .08f, tag: "MincerBowl");
        raw = O("RawMeat", head, 0, -.08f);
        minced = O("MincedMeat", head, 0, -.2f);
        // Minced meat starts at zero scale, and the mincing test expects it to grow to full size.
        minced.transform.localScale = Vector3.zero;
        m.plate = O("Plate", r, 1.15f, -.33f, 1, on: false);
        meat = cap._meatPiece = O("Meat", m.plate, 0, .03f, 0, .06f).AddComponent<Burger_MeatPeice>();
        // The meat's own starting spot is kept as the place it returns to.
        meat.returningPos = meat.transform.localPosition;
        meat.beef = O("Beef", meat.gameObject);
        meat.chicken = O("Chicken", meat.gameObject);
        meat.bowlMeatParent = O("HopperMeat", hopper);
        meat._mincerTop = cap;
        meat._manager = m;

        button = cap._mincerButton = O("MincerButton", mincer, 1.45f, -.1f, 1, .1f).AddComponent<Burger_MincerButton>();
        button.mat = new Material();
        button.hintGO = h;
        button._mincerTop = cap;
        button._tweenRotation = O("Blade", head).AddComponent<TweenRotation>();
        // The blade loops but starts disabled. Tests read its enabled flag to see whether the
        // mincer is running.
        button._tweenRotation.style = UITweener.Style.Loop;
        button._tweenRotation.enabled = false;
        button.meatParent = meat.bowlMeatParent;
        button.mincerTopMeatParent = raw;
        button.mincedMeat = minced;
        button.plate = m.plate;

        // The mincer bowl starts hidden at x 1.6. Its returningPos puts it at x 1.15, under the
        // head, where the test expects it after mincing.
        mincerBowl = cap._mincerBowl = O("MincerBowl", mincer, 1.6f, -.3184f, .9713f, .1f, false).AddComponent<Burger_MincerBowl>();
        button.bowl = mincerBowl.gameObject;
        mincerBowl.returningPos = new Vector3(1.15f, -.3184f, .9713f);
        // The same object serves the button and the mincer bowl, so meat minced by one is the meat
        // the other carries.
        button.bowlMeatParent = mincerBowl.mincerBowlMincedMeatParent = O("MincerBowlMeat", mincerBowl.gameObject);
        mincerBowl._mincerTop = cap;
        // The target bowl, tagged Bowl at x 0.7, is where the mincer bowl is dragged to pour.
        target = m.mincedBowl = O("Bowl", mincer, .7f, -.3f, .9713f, .1f, tag: "Bowl");
        bowlMeat = mincerBowl.bowlMeatParent = O("BowlMeat", target);

        // Portions: the patty bowl gives copies of the portion prefab, dragged onto two slots.
        m.fryigPan = O("FryingPan", r, on: false);
        m.pattyBowl = O("PattyBowl", r, on: false);
        bowl = O("BowlPatty", m.pattyBowl, .7f, -.299f, 1, .2f).AddComponent<Burger_BowlSmallPatty>();
        bowl.canInteract = true;
        bowl._manager = m;
        bowl.hintSmallDough = h;
        bowl.parent = r;
        // The portion template sits under an inactive parent, so the template itself never runs.
        // Unity names the copies "Portion(Clone)", and a test searches for that name.
        GameObject portion = bowl.smallDough = O("Portion", O("Prefabs", r, on: false), .7f, -.299f, 1, .1f, tag: "PattyInstance");
        var pi = portion.AddComponent<Burger_PattyInstance>();
        (pi.returningPosY, pi.boxCollider) = (-.299f, portion.GetComponent<BoxCollider>());
        for (int i = 0; i < 2; i++)
        {
            // Slots go at x 1.5 and 2.2 (1.5 + 0.7·i), tagged SmallPatty, as the drop targets for
            // portions.
            GameObject slot = O("Slot" + i, m.pattyBowl, 1.5f + .7f * i, -.299f, 1, .1f, tag: "SmallPatty");
            slots[i] = slot.AddComponent<Burger_SmallPatty>();
            slots[i].hint = h;
            slots[i].uncooked = O("Uncooked", slot, on: false);
            slots[i]._bowlSmallPatty = bowl;
            slots[i]._boxCollider = slot.GetComponent<BoxCollider>();
        }

        // Stove: the button, the pan with the patty, the steak stage and the final plates.
        GameObject stove = O("Stove", r, 1, -.6f, 1, .2f);
        // The stove button carries the 0.2 box on the stove at (1, -0.6, 1), so it can be tapped.
        var st = m._stoveBtn = stove.AddComponent<Burger_StoveBtn>();
        st.mat = new Material();
        st.hintGO = O("Hint", stove, on: false);
        st.hintGO2 = h;
        st.potSteamParticle = O("Steam", stove, on: false);
        st._manager = m;
        m.stoveFryingPan = O("StoveFryingPan", r, 2, -.3f, 1, on: false);
        m._burgerPatty = O("Patty", m.stoveFryingPan, -.2f, 0, -.2f, .2f).AddComponent<Burger_Patty>();
        // The Rigidbody lets the frying test read the velocity the patty gets when tapped.
        m._burgerPatty.rb = m._burgerPatty.gameObject.AddComponent<Rigidbody>();
        m._burgerPatty.borders = O("Borders", m.stoveFryingPan, on: false);
        m.finalPlatePatty = O("FinalPatty", r, on: false);
        m.finalSteakPlate = O("FinalSteak", r, on: false);
        m.steakPlate = O("SteakPlate", r, .5f, -.3f, 1, on: false);
        // The steak starts hidden and returns to its starting local spot.
        steak = O("Steak", r, .5f, -.285f, 1, .1f, false).AddComponent<Burger_SteakPeice>();
        m.steakRaw = steak.gameObject;
        steak.returningPos = steak.transform.localPosition;
        steak.hintGO = h;
        steak._manager = m;
        m.steakPan = O("SteakPan", r, 1.5f, -.3f, 1, on: false);
        // The drop target for the steak, tagged SteakParent, sits 0.015 above the steak pan.
        steakParent = O("SteakParent", m.steakPan, 0, .015f, 0, .1f, tag: "SteakParent");
        // The steak pan is expected to move to this spot, (2, -0.3, 1), once the steak is on it.
        m.steakFryingPanPos = O("SteakPanPos", r, 2, -.3f, 1).transform;
        r.SetActive(true);
    }
}
