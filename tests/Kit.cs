using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared helpers: objects wired as a scene would hold them, and the pointer driven as a player would.</summary>
public static class Kit
{
    /// <summary>A new object under parent (or a root), with the components given.</summary>
    public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>An inactive root to wire a scene under; activate it when the fields are set.</summary>
    public static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>The SoundController as the scenes hold it: a root object with one AudioSource a sound.</summary>
    public static SoundController Sound()
    {
        GameObject go = Root("SoundController");
        var sound = go.AddComponent<SoundController>();
        foreach (FieldInfo f in typeof(SoundController).GetFields())
            if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, go.AddComponent<AudioSource>());
        go.SetActive(true);
        return sound;
    }

    /// <summary>An active camera tagged MainCamera at the position given, looking along +z.</summary>
    public static Camera MainCamera(Vector3 position, GameObject parent = null)
    {
        GameObject go = Obj("Main Camera", parent, typeof(Camera), typeof(AudioListener));
        go.tag = "MainCamera";
        go.transform.position = position;
        return go.GetComponent<Camera>();
    }

    public static Vector3 ScreenOf(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    public static void PointAt(Vector3 world)
    {
        Vector3 s = ScreenOf(world);
        Engine.SetMouse(s.x, s.y);
    }

    /// <summary>Press over a world point, hold for a frame, release.</summary>
    public static void Tap(Vector3 world)
    {
        PointAt(world);
        Engine.SetMouseButton(true);
        Engine.Frame();
        Engine.Frame();
        Engine.SetMouseButton(false);
        Engine.Frame();
    }

    /// <summary>Press at one world point, move to another over the given frames, and optionally release.</summary>
    public static void Drag(Vector3 fromWorld, Vector3 toWorld, int frames = 10, bool release = true)
    {
        Vector3 a = ScreenOf(fromWorld), b = ScreenOf(toWorld);
        Engine.SetMouse(a.x, a.y);
        Engine.SetMouseButton(true);
        Engine.Frame();
        for (int i = 1; i <= frames; i++)
        {
            Vector3 p = Vector3.Lerp(a, b, (float)i / frames);
            Engine.SetMouse(p.x, p.y);
            Engine.Frame();
        }
        if (!release) return;
        Engine.SetMouseButton(false);
        Engine.Frame();
    }
}
