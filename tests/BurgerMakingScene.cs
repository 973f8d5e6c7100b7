/*
 * Builds the BurgerMaking scene in code for tests. The constructor resets the engine, stores the
 * given keys as saved, and swaps the two additive scenes for builders that make only an empty
 * object named after the scene. It then creates the level, bun, patty plate, masking brush,
 * sidebars and story under a root and activates the root last. Send, Made, TopOn, PattyIn and
 * Toppings move the game through its stages with the timings the tests expect, each relying on the
 * stage before it, and Hold and Release press and let go of a sidebar item with the pointer at a
 * world point.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The BurgerMaking scene's objects, wired as the scene holds them: the level near (1, -0.3, 0.976), the camera at z -1 looking +z.</summary>
public class BurgerMakingScene
{
    public BurgerMakingMANAGER m;
    public SoundController sound;
    public GameObject level, cam, bunMaker, bun, bunTop, plate, patty, topCol, topOverBun, mesh, masks, bottle, toppings;
    public Fade fade;
    public Text text;
    public ParticleSystem star;
    public MaskCursor cursor;
    public Slider slider;
    public SidebarMaskingItem sauce;
    public SidebarMaskingLettuce lettuce;
    public SidebarTopping veg;
    public SidebarToppingSpecial cheese;

    /// <summary>
    /// Position, tag and optional cube collider of side box are set before the active flag, so a
    /// hidden object is still fully set up.
    /// </summary>
    static GameObject At(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool on = true, string tag = "Untagged", float box = 0)
    {
        GameObject g = Kit.Obj(name, parent);
        g.transform.localPosition = new Vector3(x, y, z);
        g.tag = tag;
        if (box > 0) g.AddComponent<BoxCollider>().size = Vector3.one * box;
        g.SetActive(on);
        return g;
    }

    /// <summary>A sidebar item; a lockable one is keyed by its name and has its video icon as child 0.</summary>
    static T Item<T>(string name, GameObject bar, bool lockable = true) where T : MonoBehaviour
    {
        GameObject g = Kit.Obj(name, bar, typeof(Image));
        dynamic item = g.AddComponent<T>();
        item.imgOfThis = g.GetComponent<Image>();
        if (lockable) { item.videoIcon = At("Video", g); item.keyToCheck = name; }
        return item;
    }

    public BurgerMakingScene(params string[] savedKeys)
    {
        Engine.Reset("BurgerMaking");
        // Each key is stored as true before any object is made.
        foreach (string key in savedKeys) MyUtils.SetBool(key, true);
        AdsController.videoResult = "";
        // Each additive scene loads as one empty GameObject named after it, which tests find by
        // name to see whether it is loaded.
        foreach (string n in new[] { "BunMaking", "PattyOrSteakMaking" }) Engine.sceneBuilders[n] = () => new GameObject(n);
        sound = Kit.Sound();
        Kit.Obj("AdsController").AddComponent<AdsController>();
        GameObject root = Kit.Root("BurgerMaking"), prefabs = At("Prefabs", root, on: false);
        m = Kit.Obj("BurgerMakingMANAGER", root).AddComponent<BurgerMakingMANAGER>();
        cam = m.cameraGO = Kit.MainCamera(new Vector3(1, -.3f, -1), root).gameObject;
        m.camPosInitital = At("CamInitial", root, 1, -.3f, -1).transform;
        m.camPosMasking = At("CamMasking", root, 1.08f, -.3f, -.5f).transform;
        level = m.thisLevelParent = At("Level", root);
        Kit.Obj("Exit", level).AddComponent<Exit>();
        At("Table", level, 1, 0, 4, box: 4);
        bunMaker = m.bunMakerItems = At("BunMaker", level, 1, -.3f, .976f, box: .3f);
        // The bun maker's collider starts off; the story test expects it on once the story ends.
        bunMaker.GetComponent<BoxCollider>().enabled = false;
        var maker = bunMaker.AddComponent<BunMakerItem>();
        maker.canIntract = true; maker._manager = m; maker.methodToCall = "SwitchToBunMakerE";
        // The bun starts hidden at the point the patty plate slides to.
        bun = m.bunMade = At("Bun", level, 1.7864f, -.337f, .976f, false);
        bun.AddComponent<TweenRotation>().enabled = false;
        bunTop = At("BunTop", bun, 0, .03f, 0, box: .1f);
        var top = m._burgerBunTop = bunTop.AddComponent<Burger_BunTop>();
        top._manager = m; top.returningPos = bunTop.transform.localPosition;
        plate = m.bunTopPlate = At("BunTopPlate", level, .6f, -.3084f, .976f, false, box: .1f);
        // The patty and topping colliders share one spot on the bun and differ only by tag; both
        // start hidden.
        m.pattyCollider = At("PattyCollider", bun, 0, .05f, 0, false, "PattyCollider", .1f);
        topCol = m.toppingCollider = At("ToppingCollider", bun, 0, .05f, 0, false, "ToppingCollider", .1f);
        m.pattyFinal = At("PattyFinal", bun, on: false);
        m.lettuceGO = At("LettuceBase", bun, on: false);
        // The sauce target is a tagged, hidden mesh with a MeshCollider, scaled to 0.3 by 0.3.
        mesh = m.plane = At("KetchupMesh", bun, 0, .02f, -.1f, false, "KetchupMesh");
        mesh.AddComponent<MeshCollider>();
        mesh.transform.localScale = new Vector3(.3f, .3f, 1);
        m.pattyMakerItems = At("PattyMaker", level);
        var pm = m.pattyMade = At("PattyPlate", level, 1.186f, -.337f, .976f, false);
        var slide = pm.AddComponent<TweenPosition>();
        // The plate slides from (1.186, -.337, .976) to the bun's start point, but only once the
        // tween is enabled.
        slide.from = pm.transform.localPosition; slide.to = new Vector3(1.7864f, -.337f, .976f); slide.enabled = false;
        m.beef = At("Beef", pm, on: false); m.chicken = At("Chicken", pm, on: false); m.steak = At("Steak", pm, on: false);
        patty = At("Patty", pm, 0, .053f, 0, box: .1f);
        var pt = m._pattyTransfer = patty.AddComponent<Burger_PattyTransfer>();
        pt._manager = m; pt.returningPos = patty.transform.localPosition;
        (pt.boxCollider = patty.GetComponent<BoxCollider>()).enabled = false;
        // Starts at the bun-top plate's start point.
        var over = m.bunTopOverPatty = At("BunTopOverPatty", level, .6f, -.3084f, .976f, false);
        topOverBun = At("Top", over, box: .05f);
        var after = topOverBun.AddComponent<Burger_BunTopAfterPatty>();
        after._manager = m; after.myParent = over; after.tempParent = level;
        var rot = m._camRotate = Kit.Obj("CamRotate", root).AddComponent<CameraRotate>();
        // The camera is parented to this anchor when the burger is turned.
        rot.myCameraAnchor = (m.camFinalParent = At("CamFinal", level, 1.082f, -.3f, .976f)).transform;
        slider = rot.sliderCam = Kit.Obj("Slider", root, typeof(Slider)).GetComponent<Slider>();
        // Slider range 0 to 60; each change calls OnSliderChange.
        slider.maxValue = 60;
        slider.onValueChanged.AddListener(_ => rot.OnSliderChange());
        var ps = m._particleSimulate = Kit.Obj("Particles", root).AddComponent<ParticleSimulate>();
        star = ps.particle = Kit.Obj("Star", ps.gameObject, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ps.doneParticle = At("DoneParticle", ps.gameObject, on: false);

        // Painting happens in a brush space far off at x 20, z 5, with masks collected under
        // Masks; the cursor starts hidden.
        GameObject space = At("BrushSpace", level, 20, 0, 5), cur = m.brushCursor = At("Cursor", space, on: false, box: .05f);
        masks = At("Masks", space);
        cursor = cur.AddComponent<MaskCursor>();
        var ray = (m.rayCastToObject = At("RayCast", level, on: false)).AddComponent<RayCastToObject>();
        ray.camera = cam.GetComponent<Camera>(); ray.srOfCursor = cur.AddComponent<SpriteRenderer>();
        cursor.containerOfMask = masks.transform; cursor._rayCastToObject = ray; cursor._manager = m;
        cursor.maskObject = new GameObject[3];
        // Three mask templates, all tagged MaskQuadBurger, in the inactive Prefabs group; the
        // sauce's maskNumber 2 picks Mask2.
        for (int i = 0; i < 3; i++) cursor.maskObject[i] = At("Mask" + i, prefabs, tag: "MaskQuadBurger", box: .02f);
        var brush = At("Brush", level, on: false).AddComponent<ObjectMaskBrush>();
        // The brush shares the scene camera with the ray cast and has an orthographic camera of
        // size 0.5 inside the brush space.
        brush.brushCursor = cur; brush.brushContainer = space; brush.sceneCamera = ray.camera;
        brush.RT_Cam = At("RTCam", space).AddComponent<Camera>();
        brush.RT_Cam.orthographic = true; brush.RT_Cam.orthographicSize = .5f;
        bottle = At("Bottle", level, 1, -.2f, .876f, false);
        // yPos matches the bottle's own y of -0.2.
        bottle.AddComponent<Burger_MaskingBottle>().yPos = -.2f;
        toppings = At("Toppings", level);

        // Both sidebars, the back and done buttons and the final popup start hidden; the story is
        // shown.
        GameObject ui = At("Canvas", root), bar = m.maskingBar = At("MaskingBar", ui, on: false), tbar = m.toppingBar = At("ToppingBar", ui, on: false);
        fade = m._fade = Kit.Obj("Fade", ui, typeof(RectTransform), typeof(Image)).AddComponent<Fade>();
        // The fade image is centred on and covers a 1280 by 720 screen.
        fade.transform.position = new Vector3(640, 360);
        ((RectTransform)fade.transform).sizeDelta = new Vector2(1280, 720);
        m.backBtnGO = At("Back", ui, on: false); m.doneBtn = At("Done", ui, on: false); m.finalPopup = At("FinalPopup", ui, on: false);
        var story = m.storyParent = At("Story", ui);
        m.speechBubble = At("Bubble", story); m.storyGirl = At("Girl", story);
        var teller = story.AddComponent<StoryTeldetix>();
        teller.storyText = new[] { "Hi chef!", "Burger time" }; teller.manager = m.gameObject;
        text = teller.textGO = Kit.Obj("Text", story, typeof(Text)).GetComponent<Text>();
        sauce = Item<SidebarMaskingItem>("Ketchup", bar);
        sauce.bottleToEnabled = bottle; sauce.objectMaskBrush = brush.gameObject; sauce.lettuceBase = m.lettuceGO; sauce._maskCursor = cursor; sauce.maskNumber = 2;
        // Lettuce is not lockable, so it has no video icon as child 0.
        lettuce = Item<SidebarMaskingLettuce>("Lettuce", bar, false);
        lettuce.itemToEnabled = At("Leaf", level, on: false); lettuce._rayCastToObject = ray; lettuce.lettuceBase = m.lettuceGO;
        veg = Item<SidebarTopping>("Tomato", tbar);
        cheese = Item<SidebarToppingSpecial>("Cheese", tbar);
        dynamic[] items = { veg, cheese };
        // Each topping template is named after its item ("Tomato", "Cheese") and kept in Prefabs
        // at z .976 with a small collider; instances go under Toppings.
        foreach (dynamic t in items) { t.itemToInstantiate = At(t.name, prefabs, 0, 0, .976f, box: .05f); t.parent = toppings; t._manager = m; }
        veg.itemToInstantiate.AddComponent<Burger_ToppingVegies>();
        var ch = cheese.itemToInstantiate.AddComponent<Burger_ToppingCheeseLettuce>();
        // The cheese shows its moving part and hides its fixed one until placed.
        ch.moveableGO = At("Moving", ch.gameObject); ch.fixedGO = At("Fixed", ch.gameObject, on: false);
        root.SetActive(true);
    }

    /// <summary>A message as the additive scenes' Next buttons send it.</summary>
    public void Send(string message) => GameObject.Find("BurgerMakingMANAGER").SendMessage(message);

    /// <summary>Bun and patty made: bun, plate and the draggable bun top come in.</summary>
    public void Made() { Engine.Frame(); Send("BunMade"); Engine.Run(4.4f); Send("PattyMade"); Engine.Run(8.5f); }

    /// <summary>The bun top dragged onto its plate: the sauce stage opens.</summary>
    public void TopOn() { Kit.Drag(bunTop.transform.position, plate.transform.position); Engine.Run(3.2f); }

    /// <summary>Masking done, the patty dragged into the bun: the topping stage opens.</summary>
    public void PattyIn()
    {
        m.MaskingDone();
        Engine.Run(2.2f);
        // The drop point is the patty collider, which the patty test expects to become the patty's
        // parent.
        Kit.Drag(patty.transform.position, m.pattyCollider.transform.position);
        Engine.Run(4);
    }

    /// <summary>
    /// The three stages in order; each needs the one before it.
    /// </summary>
    public void Toppings() { Made(); TopOn(); PattyIn(); }

    /// <summary>Press a sidebar item (its pointer-down event) with the pointer held at a world point.</summary>
    public void Hold(MonoBehaviour item, Vector3 at)
    {
        // The pointer is placed and the button held before the pointer-down message, then .04 s of
        // frames run with the button still down.
        Kit.PointAt(at);
        Engine.SetMouseButton(true);
        item.SendMessage("ObjectPointerDown");
        Engine.Run(.04f);
    }

    /// <summary>
    /// The button is let go before the pointer-up message, and one frame runs after it.
    /// </summary>
    public void Release(MonoBehaviour item) { Engine.SetMouseButton(false); item.SendMessage("ObjectPointerUp"); Engine.Frame(); }
}
