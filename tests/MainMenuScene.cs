/*
 * Builds the main menu in code: a sound controller, an ads controller, and a canvas that holds
 * fade, exit, the menu manager, its three buttons, the sound image and the loading bar. Each
 * manager field points at the object the tests later inspect. Both roots start inactive and are
 * switched on only at the end, so no component starts up before its fields are set. Started resets
 * the engine to Mainmenu, can save a sound setting first, builds the scene and runs one frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Mainmenu scene's objects, wired as the scene holds them.</summary>
public class MainMenuScene
{
    public SoundController sound;
    public AdsController ads;
    public Fade fade;
    public Exit exit;
    public Burger_MainmenuManager menu;
    public GameObject playBtn, loading;
    public Image liquid, soundImage;

    public MainMenuScene()
    {
        sound = Kit.Sound();
        GameObject adsGO = Kit.Root("AdsController");
        ads = adsGO.AddComponent<AdsController>();
        GameObject root = Kit.Root("Canvas");
        fade = Kit.Obj("Fade", root, typeof(RectTransform), typeof(Image)).AddComponent<Fade>();
        exit = Kit.Obj("Exit", root).AddComponent<Exit>();
        menu = Kit.Obj("MainmenuManager", root).AddComponent<Burger_MainmenuManager>();
        playBtn = menu.playBtnGO = Kit.Obj("Play", root, typeof(RectTransform), typeof(Image), typeof(Button));
        menu.moreGameBtnGO = Kit.Obj("MoreGames", root, typeof(RectTransform), typeof(Image), typeof(Button));
        menu.rateUsBtnGO = Kit.Obj("RateUs", root, typeof(RectTransform), typeof(Image), typeof(Button));
        menu.soundOn = new Sprite { name = "soundOn" };
        menu.soundOff = new Sprite { name = "soundOff" };
        soundImage = menu.imgSound = Kit.Obj("Sound", root, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        loading = menu.loadingGO = Kit.Obj("Loading", root, typeof(RectTransform));
        liquid = menu.liquid = Kit.Obj("Liquid", loading, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        menu.ketchup = Kit.Obj("Ketchup", loading, typeof(RectTransform));
        // The bar starts empty and the loading panel hidden, so the play test can see the panel
        // appear and the bar fill.
        menu.liquid.fillAmount = 0;
        loading.SetActive(false);
        // Wiring onClick to PlayButtonMethod means a test that invokes the button takes the same
        // path as a real press.
        playBtn.GetComponent<Button>().onClick.AddListener(menu.PlayButtonMethod);
        // The ads controller is switched on before the canvas, so it is already awake when the
        // menu starts and shows its ad.
        adsGO.SetActive(true);
        root.SetActive(true);
    }

    /// <summary>A fresh Mainmenu scene, its sound setting saved as given (null: never saved), one frame run.</summary>
    public static MainMenuScene Started(bool? soundOn = null)
    {
        Engine.Reset("Mainmenu");
        // The setting is saved before the scene is built, so the menu reads it at start; null
        // skips saving altogether.
        if (soundOn != null) MyUtils.SetBool(MyConstants.KEY_SOUND, soundOn.Value);
        var scene = new MainMenuScene();
        Engine.Frame();
        return scene;
    }
}
