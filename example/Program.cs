// The engine's part for the first scene: the main menu's objects made with the real classes and
// wired as the Unity scene would be, frames run, Play pressed, and frames run until the
// BurgerMaking scene loads. What the game logs is printed as it goes.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    public static void Main()
    {
        Engine.Reset("Mainmenu");
        Engine.sceneBuilders["BurgerMaking"] = () => Console.WriteLine("(the BurgerMaking scene would be filled here)");

        // Roots are built inactive and then switched on, as a scene load wakes its objects.
        GameObject soundGO = Make("SoundController", null), adsGO = Make("AdsController", null), canvas = Make("Canvas", null);
        soundGO.SetActive(false); adsGO.SetActive(false); canvas.SetActive(false);
        var sound = soundGO.AddComponent<SoundController>();
        foreach (FieldInfo f in typeof(SoundController).GetFields())
            if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, soundGO.AddComponent<AudioSource>());
        adsGO.AddComponent<AdsController>();
        Make("Fade", canvas, typeof(RectTransform), typeof(Image)).AddComponent<Fade>();
        Make("Exit", canvas).AddComponent<Exit>();
        var menu = Make("MainmenuManager", canvas).AddComponent<Burger_MainmenuManager>();
        menu.playBtnGO = Make("Play", canvas, typeof(RectTransform), typeof(Image), typeof(Button));
        menu.moreGameBtnGO = Make("MoreGames", canvas, typeof(RectTransform), typeof(Image), typeof(Button));
        menu.rateUsBtnGO = Make("RateUs", canvas, typeof(RectTransform), typeof(Image), typeof(Button));
        menu.soundOn = Resources.Load<Sprite>("soundOn");
        menu.soundOff = Resources.Load<Sprite>("soundOff");
        menu.imgSound = Make("Sound", canvas, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        menu.loadingGO = Make("Loading", canvas, typeof(RectTransform));
        menu.liquid = Make("Liquid", menu.loadingGO, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        menu.ketchup = Make("Ketchup", menu.loadingGO, typeof(RectTransform));
        menu.liquid.fillAmount = 0;
        menu.loadingGO.SetActive(false);
        menu.playBtnGO.GetComponent<Button>().onClick.AddListener(menu.PlayButtonMethod);
        soundGO.SetActive(true); adsGO.SetActive(true); canvas.SetActive(true);
        Console.WriteLine("Main menu starting");

        Engine.Run(2.5f);
        Console.WriteLine("Pressing Play");
        menu.playBtnGO.GetComponent<Button>().onClick.Invoke();
        while (Engine.activeScene != "BurgerMaking" && Time.time < 30f)
        {
            Engine.Frame();
            if (menu != null && menu.loadingGO.activeInHierarchy && Engine.frame % 25 == 0)
                Console.WriteLine($"Loading {menu.liquid.fillAmount:P0}");
        }
        Console.WriteLine($"Scene now: {Engine.activeScene} at {Time.time:0.00} s");
    }
}
