/*
 * Builds the BunMaking scene in code for tests and exposes its parts as fields. The constructor
 * makes each object through Box under the root and sets the references the scene would hold. It
 * then calls Fill on each component so that any public field still null gets a plain child,
 * collider, material or the manager. Explicit wiring always comes before Fill, because Fill keeps
 * non-null values, and the root is activated last. Started resets the engine to BunMaking, builds,
 * and runs 1.6 s; ToTray skips the pouring and blender stages.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The BunMaking scene's objects, wired as the scene holds them: all at z about 1, every view a camera at z -5 looking +z.</summary>
public class BunMakingScene
{
    public GameObject root, bowl, tray;
    public GameObject[] ings;
    public BunMakingManager m;
    public Burger_Egg[] eggs = new Burger_Egg[2];
    public Burger_BlenderMachine blender;
    public Burger_BlenderButton button;
    public Burger_BowlSmallDough source;
    public Burger_SmallDough[] slots = new Burger_SmallDough[4];
    public Burger_OilSpray spray;
    public Burger_OvenDoor door;
    public Burger_OvenButton oven;
    public ParticleSimulate ps;
    public SoundController sound;

    /// <summary>
    /// z defaults to 1, so V(0, -0.3f) is (0, -0.3, 1).
    /// </summary>
    public static Vector3 V(float x, float y, float z = 1) => new Vector3(x, y, z);

    /// <summary>
    /// Resets the engine to BunMaking before any object is made, then lets 1.6 s of simulated time
    /// pass.
    /// </summary>
    public static BunMakingScene Started()
    {
        Engine.Reset("BunMaking");
        var s = new BunMakingScene();
        Engine.Run(1.6f);
        return s;
    }

    /// <summary>The blender hands on the dough; the dough rises and the bowl gives out portions.</summary>
    public void ToTray()
    {
        m.BowlDoughMade();
        Engine.Run(13);
    }

    public BunMakingScene()
    {
        sound = Kit.Sound();
        root = Kit.Root("BunMaking");
        m = Kit.Obj("BunMakingManager", root).AddComponent<BunMakingManager>();
        m.cameraGO = Kit.MainCamera(V(0, 0, -5), root).gameObject;
        // Camera and bowl positions are zero-size markers from At, so they carry no collider.
        m.camInitial = At(0, 0, -5); m.camBlender = At(-2.5f, 0, -5); m.camWait1Hour = At(0, 0, -6);
        m.camDoughToTray = At(1.5f, 0, -5); m.camOilSpray = At(1.5f, 0, -4); m.camOvenBake = At(-3, 0, -5);
        m.bowlBlender = At(-2.5f, -0.3f, 0.5f); m.bowlWait1Hour = m.bowlDoughToTray = At(0, -0.3f, 1);
        bowl = m.bowl = Box("Bowl", V(1.1f, -0.3f, 0.97f), 0.6f);
        m.bowlDough = Kit.Obj("Dough", bowl);

        m.eggs = Kit.Obj("Eggs", root);
        // Eggs are built from index 1 down to 0 so each egg's nextGO is what follows it: egg 1,
        // the last egg, hands on to the manager's object and egg 0 to egg 1. Only egg 0 starts
        // usable; holders sit at x -1 and -0.5.
        GameObject next = m.gameObject;
        for (int i = 1; i >= 0; i--)
        {
            // Box returns the egg object, placed at zero inside a colliderless holder under the
            // Eggs group.
            var e = eggs[i] = Box("Egg", Vector3.zero, 0.2f, Box("Holder", V(-1 + i * 0.5f, 0), 0, m.eggs)).AddComponent<Burger_Egg>();
            e.animPlayPos = V(0, 0.3f, 0); e.bowl = bowl; e.canUse = i == 0; e.isLastEgg = i == 1; e.nextGO = next;
            next = Fill(e).gameObject;
        }
        // Pour order as the tests use it: water, yeast, milk, oil, eggs, sugar, flour, salt. Index
        // 4 is the Eggs group, not an Ing, and milk and oil are both Burger_MilkBox, told apart
        // only by methodToCall.
        ings = new[] { Ing<Burger_WaterJug>(), Ing<Burger_Yeast>(), Ing<Burger_MilkBox>(), Ing<Burger_MilkBox>(), m.eggs, Ing<Burger_Sugar>(), Ing<Burger_FlourBag>(), Ing<Burger_Salt>() };
        ings[2].GetComponent<Burger_MilkBox>().methodToCall = "MilkTransfered";
        ings[3].GetComponent<Burger_MilkBox>().methodToCall = "OilTransfered";
        m.waterJug = ings[0]; m.yeast = ings[1]; m.milk = ings[2]; m.canolaOil = ings[3];
        m.sugar = ings[5]; m.flour = ings[6]; m.salt = ings[7];
        // All start hidden; the first test expects only the water jug active after Started.
        foreach (GameObject g in ings) g.SetActive(false);

        blender = (m.blenderMachineGO = Box("Blender", V(-3, 0.5f), 0.5f)).AddComponent<Burger_BlenderMachine>();
        button = Box("BlenderButton", V(-3.5f, -0.8f), 0.3f).AddComponent<Burger_BlenderButton>();
        blender._blenderButton = button; blender.bowlGO = bowl; button._blenderMachine = blender;
        Fill(blender); Fill(button);

        tray = m.trayGO = Box("Tray", Vector3.zero, 0.4f);
        // The tray's collider starts off; the oil spray test expects it on once the oven view
        // comes.
        tray.GetComponent<BoxCollider>().enabled = false;
        source = bowl.AddComponent<Burger_BowlSmallDough>();
        source.parent = root;
        GameObject prefabs = Kit.Obj("Prefabs", root);
        // The template sits under an inactive group, so it is never active in the scene itself.
        prefabs.SetActive(false);
        source.smallDough = Box("SmallDough", V(0, -0.3f), 0.2f, prefabs);
        source.smallDough.tag = "DoughInstance";
        // Fill returns the component, so returningPosY is set on the same Burger_DoughInstance.
        Fill(source.smallDough.AddComponent<Burger_DoughInstance>()).returningPosY = -0.3f;
        Fill(source);
        // Slots sit on the tray at x 1.3, 1.8, 2.3 and 2.8, each with a hidden bun and a hint and
        // a link back to the bowl's portion source.
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Box("Slot", V(1.3f + i * 0.5f, -0.3f), 0.3f, tray);
            slot.tag = "SmallDough";
            var d = slots[i] = slot.AddComponent<Burger_SmallDough>();
            d.uncookedBun = Kit.Obj("Bun", slot); d.hint = Kit.Obj("Hint", slot); d._bowlSmallDough = source;
            Fill(d).uncookedBun.SetActive(false);
        }
        // Each _boxCollider was set by Fill to the slot's own collider, so this must follow the
        // loop.
        m.trayDoughCollider = slots.Select(d => d._boxCollider).ToArray();

        spray = (m.oilSpray = Box("OilSpray", V(0.5f, -0.3f), 0.2f)).AddComponent<Burger_OilSpray>();
        // returningPos is read before anything moves the spray, so it is its rest point (0.5,
        // -0.3, 1).
        spray.canTransferMixture = true; spray.returningPos = spray.transform.localPosition; spray.parent = root;
        Fill(spray).gameObject.SetActive(false);

        var pan = tray.AddComponent<Burger_BakingPan>();
        door = m._ovenDoor = Box("OvenDoor", V(-3, 1), 0.6f).AddComponent<Burger_OvenDoor>();
        oven = Box("OvenButton", V(-1.5f, 1), 0.3f).AddComponent<Burger_OvenButton>();
        pan._ovenDoor = oven._OvenDoor = door;
        pan.trayInfrontOfOven = At(-3, -0.5f, 1); pan.trayInsideOven = At(-3, -0.5f, 3); pan.trayAfterBaked = At(-1, -0.5f, 1);
        door.cameraGO = m.cameraGO; door._BakingPan = pan; door._OvenButton = oven;
        door.camForBaking = At(-3, 0, -4.5f); door.camAfterBaking = m.camOvenBake;
        // Fill made ovenLight on a child and disabled it; only its intensity is set here, to 2,
        // which the oven test later sees fall to about 0.
        Fill(pan); Fill(oven); Fill(door).ovenLight.intensity = 2;
        tray.SetActive(false);

        // The animator starts off and the oven test expects it on during baking; the listener is
        // what lets the slider test see the cooked bun's alpha follow the value.
        m._slider = Kit.Obj("Slider", root, typeof(Slider), typeof(Animator)).GetComponent<Slider>();
        m._slider.GetComponent<Animator>().enabled = false;
        m._slider.onValueChanged.AddListener(_ => m.SliderValueChange());
        Kit.Obj("Fade", root, typeof(RectTransform), typeof(Image)).AddComponent<Fade>();
        ps = Fill(Kit.Obj("Particles", root).AddComponent<ParticleSimulate>());
        Kit.Obj("Exit", root).AddComponent<Exit>();
        // The manager is filled only after all its explicit fields are set.
        Fill(m);
        root.SetActive(true);
    }

    /// <summary>
    /// Size 0 gives no collider, so markers are only positions.
    /// </summary>
    Transform At(float x, float y, float z) => Box("Marker", V(x, y, z), 0).transform;

    /// <summary>
    /// With no parent the object goes under root, so root must be set before the first Box call.
    /// </summary>
    GameObject Box(string name, Vector3 at, float size, GameObject parent = null)
    {
        GameObject go = Kit.Obj(name, parent ?? root);
        go.transform.localPosition = at;
        if (size > 0) go.AddComponent<BoxCollider>().size = Vector3.one * size;
        return go;
    }

    /// <summary>
    /// Every ingredient rests at the same point, shown one at a time. If T lacks a public
    /// canTransferMixture or returningPos field, GetField gives null and SetValue throws
    /// NullReferenceException.
    /// </summary>
    GameObject Ing<T>() where T : Component
    {
        GameObject go = Box(typeof(T).Name, V(-1, -0.226f, 0.9713f), 0.3f);
        T c = go.AddComponent<T>();
        typeof(T).GetField("canTransferMixture").SetValue(c, true);
        typeof(T).GetField("returningPos").SetValue(c, go.transform.localPosition);
        return Fill(c).gameObject;
    }

    /// <summary>Sets each unset public field to the plain part the scene's art would give it; hints and the like start hidden.</summary>
    T Fill<T>(T c) where T : Component
    {
        // GetFields lists only public fields; static ones and any already non-null are skipped,
        // and a value-type field is never null once boxed, so only references get filled.
        foreach (FieldInfo f in c.GetType().GetFields())
        {
            Type t = f.FieldType;
            if (f.IsStatic || f.GetValue(c) != null) continue;
            // Chosen by field type: the manager, the component's own BoxCollider, a new Animation
            // on the same object, a Material named after the field or a new Texture2D.
            object v = t == typeof(BunMakingManager) ? m : t == typeof(BoxCollider) ? c.GetComponent<BoxCollider>()
                : t == typeof(Animation) ? c.gameObject.AddComponent<Animation>() : t == typeof(Material) ? new Material(f.Name)
                : t == typeof(Texture2D) ? new Texture2D() : null;
            // Any other GameObject or component type, including a BoxCollider when the object has
            // none, becomes a child named after the field.
            if (v == null && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
            {
                GameObject p = Kit.Obj(f.Name, c.gameObject);
                v = t == typeof(GameObject) ? p : t == typeof(Transform) ? p.transform : p.AddComponent(t);
                // GameObject and ParticleSystem children start inactive, so hints and effects are
                // hidden; UITweener and Light components start disabled.
                p.SetActive(t != typeof(GameObject) && t != typeof(ParticleSystem));
                if (v is UITweener || v is Light) ((Behaviour)v).enabled = false;
            }
            if (v != null) f.SetValue(c, v);
        }
        return c;
    }
}
