/*
 * Registers each scene's builder and the Resources prefabs with Engine, and supplies the helpers
 * that every builder uses. Obj makes a named object with an optional tag, parent and position. Add
 * attaches a component, then Placeholders fills its null public fields with blank assets named
 * after the field. Explosion and the prefab factories pass finished objects to Engine.Prefab.
 * Register does its work once per process, guarded by a static flag.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes in build order and the Resources prefabs. Each builder makes the objects the scene's
/// scripts look up or are handed in the inspector; inspector assets are blank placeholders named
/// after their field.
/// </summary>
public static partial class Scenes
{
    static bool registered;

    public static void Register()
    {
        // A second call returns at once, so scenes and resources are never registered twice.
        if (registered)
            return;
        registered = true;
        // Each builder is a delegate that Engine runs when the scene is loaded by this name, as
        // the host's LoadScene calls do.
        Engine.RegisterScene("Intro", () => Script<Controller_IntroScreen>("IntroController"));
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("About", () => Script<Controller_HowToPlay>("HowToPlayController").planet = Obj("Planet"));
        Engine.RegisterScene("Levels", Levels);
        Engine.RegisterScene("Main", MainScene);
        Engine.RegisterScene("Completed", () => Script<Controller_CompletedScreen>("CompletedController").trophy = Obj("Trophy"));
        Engine.RegisterScene("LevelPopup", () => Script<LevelPopupController>("LevelPopupController"));
        Engine.Build(() =>
        {
            Engine.RegisterResource("Prefabs/PurchasesWindow", Engine.Prefab(Script<PurchasesWindow>("PurchasesWindow").gameObject));
            Engine.RegisterResource("Prefabs/done_explosion_take_hit", Explosion("done_explosion_take_hit"));
        });
    }

    static void Splash()
    {
        Controller_SplashScreen splash = Script<Controller_SplashScreen>("SplashController");
        splash.playerShip = Obj("PlayerShip");
        splash.weapon = Obj("SplashWeapon", null, splash.playerShip.transform);
        Button button = Add<Button>(Obj("ButtonPlanet", null, null, new Vector3(0, 0, 4)));
        button.effectToPlay = Explosion("ButtonEffect").transform;
        button.effectPos = new Vector3(0, 0, 6);
        button.effectAngle = 90;
        // Added through Add rather than Box, so this collider keeps its default size.
        Add<Collider>(button.gameObject);
    }

    static void Levels()
    {
        Controller_LevelsScreen levels = Script<Controller_LevelsScreen>("LevelsController");
        // Relies on the controller having created planets with its length. i = 0 gives Planet1 at
        // z 8 and i = 2 gives Planet3 at z 4, each planet two units below the last.
        for (int i = 0; i < levels.planets.Length; i++)
            levels.planets[i] = Obj("Planet" + (i + 1), null, null, new Vector3(-3, 0, 8 - 2 * i));
    }

    // ---- helpers ----

    /// <summary>An object with one script, and the main camera beside it as every scene has.</summary>
    static T Script<T>(string name) where T : MonoBehaviour, new()
    {
        // Only the first Script call in a scene makes the camera, and it sits at z 0, where
        // MainScene's own camera sits at z 5.
        if (Camera.main == null)
        {
            GameObject camera = Obj("Main Camera", "MainCamera", null, new Vector3(0, 10, 0));
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            camera.AddComponent<Camera>();
        }
        return Add<T>(Obj(name));
    }

    static GameObject Obj(string name, string tag = null, Transform parent = null, Vector3? localPosition = null)
    {
        GameObject g = new GameObject(name);
        if (tag != null)
            g.tag = tag;
        if (parent != null)
            g.transform.parent = parent;
        // Set after parenting, so the position is relative to the parent; with no position given,
        // the object lands on the parent's origin.
        g.transform.localPosition = localPosition ?? Vector3.zero;
        return g;
    }

    static T Add<T>(GameObject g) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        // Runs after AddComponent, so values the component set itself are kept and only null
        // fields get placeholders.
        Placeholders(c);
        return c;
    }

    /// <summary>Blank assets named after their field: GUIStyles, textures, fonts, materials and clips, and the empty slots of such arrays.</summary>
    static void Placeholders(object script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // A null array field falls to the else branch, where Asset returns null for an array
            // type, so the field stays null. Only existing arrays get their empty slots filled;
            // for example, slot 2 of a weaponImages array becomes weaponImages_2.
            Array array = f.GetValue(script) as Array;
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null)
                        array.SetValue(Asset(f.FieldType.GetElementType(), f.Name + "_" + i), i);
            }
            else if (f.GetValue(script) == null)
                f.SetValue(script, Asset(f.FieldType, f.Name));
        }
    }

    static object Asset(Type type, string name)
    {
        if (type == typeof(GUIStyle))
            return new GUIStyle { name = name };
        if (type == typeof(Texture2D) || type == typeof(Texture))
            return new Texture2D(1, 1) { name = name };
        // A clip is a second of silence.
        if (type == typeof(AudioClip))
            return AudioClip.Create(name, 44100, 1, 44100, false);
        if (type == typeof(Font) || type == typeof(Material))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // Any other type, GameObject included, yields null, which leaves the field or slot
        // unchanged.
        return null;
    }

    /// <summary>
    /// Fills a whole new array for a field the builder assigns itself, named name_0 up to
    /// name_(length-1).
    /// </summary>
    static T[] Placeholders<T>(string name, int length) where T : class
    {
        T[] array = new T[length];
        for (int i = 0; i < length; i++)
            array[i] = (T)Asset(typeof(T), name + "_" + i);
        return array;
    }

    static GameObject Explosion(string name)
    {
        GameObject g = Obj(name);
        Add<Done_DestroyByTime>(g).lifetime = 1f;
        Add<AudioSource>(g);
        return Engine.Prefab(g);
    }
}
