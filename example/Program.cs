// The start: does Unity's part for the opening scene on the engine stand-in. It registers the prefabs
// that CheckGameManager loads, creates the menu scene's objects as the editor saved them, runs a few
// seconds of frames and ends. What the game logs shows on the console.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register has to run before LoadScene, because LoadScene loads the scene by the name
        // "Menu", which Register gave to Host.AddScene.
        Opening.Register();
        SceneManager.LoadScene("Menu");
        // Three seconds of frames pass before the state below is read, so the menu scene's
        // components have run by then.
        Host.Run(3f);
        // All four values come from the static me instances once those frames are over; Main logs
        // the Map's child count as the number of level buttons.
        Debug.Log("Menu ready: " + Menu.me.ready + ", money " + GameManager.me.money + ", language " + GameManager.me.lang
            + ", level buttons " + Menu.me.Map.transform.childCount);
        // saveProgress is a coroutine, so it only runs when it is started on a MonoBehaviour, here
        // the GameManager. The half second of frames that follows lets it go on.
        GameManager.me.StartCoroutine(GameManager.me.saveProgress());
        Host.Run(0.5f);
    }
}

/// <summary>The assets and the menu scene, as the editor leaves them.</summary>
public static class Opening
{
    /// <summary>
    /// These three names are GameManager's LevelTable, and each is also added as a scene with no
    /// builder.
    /// </summary>
    public static readonly string[] Levels = { "Level1", "Level2", "Level3" };

    public static void Register()
    {
        Host.AddResource("GameManager", GameManagerPrefab());
        Host.AddResource("SonManager", SonManagerPrefab());
        // BuildMenu is handed over here, not called; it makes the menu's objects when "Menu" is
        // loaded.
        Host.AddScene("Menu", BuildMenu);
        foreach (var level in Levels) Host.AddScene(level);
    }

    static GameObject GameManagerPrefab()
    {
        var prefab = Host.Prefab("GameManager");
        prefab.AddComponent<AudioSource>().volume = 0.444f;
        var gm = prefab.AddComponent<GameManager>();
        // Three cars, three heroes and two guns are built by Entries, and the next line marks
        // entry 0 of each list as owned (igot).
        gm.car = Entries("Car", 3);
        gm.perso = Entries("Hero", 3);
        gm.weapon = Entries("Gun", 2);
        gm.car[0].igot = gm.perso[0].igot = gm.weapon[0].igot = true;
        gm.LevelTable = Levels;
        // Both lists start as 60 zeros, so indexes 0 to 59 can be read and set without adding
        // first.
        gm.lvl = new List<int>(new int[60]);
        gm.lvl_star = new List<int>(new int[60]);
        gm.pub_type = new List<Adztype> { Adztype.admob, Adztype.unity, Adztype.charboost };
        gm.can_quit = true;
        gm.inapp = true;
        return prefab;
    }

    /// <summary>
    /// Makes count entries from prefabs named kind plus index. For example, Entries("Gun", 2) gives
    /// models Gun0 and Gun1 named "Gun 0" and "Gun 1", each model also set as iampresent.
    /// </summary>
    static List<GameManager.Stuff> Entries(string kind, int count)
    {
        var list = new List<GameManager.Stuff>();
        for (int i = 0; i < count; i++)
        {
            var model = Host.Prefab(kind + i);
            list.Add(new GameManager.Stuff(1, 1, 1, 1, 1, model, kind + " " + i, false) { iampresent = model });
        }
        return list;
    }

    /// <summary>
    /// Every AudioSource made by Source is a child of the prefab. All gets one entry per Sonnore
    /// value, each holding a single source named after that value.
    /// </summary>
    static GameObject SonManagerPrefab()
    {
        var prefab = Host.Prefab("SonManager");
        var son = prefab.AddComponent<Sonman>();
        son.mix = new AudioMixer();
        son.mix.groups.Add(new AudioMixerGroup { name = "sfx" });
        AudioSource Source(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(prefab.transform);
            return child.AddComponent<AudioSource>();
        }
        son.action = Source("action");
        son.buy = Source("buy");
        son.buynot = Source("buynot");
        son.son_push_bonus = Source("push");
        son.boost = Source("boost");
        (son.son_best, son.son_bonus, son.son_take_bonus) = (Source("best"), Source("bonus"), Source("take"));
        foreach (Sonnore kind in System.Enum.GetValues(typeof(Sonnore)))
            son.All.Add(new Sonman.all_son { typ = kind, son = new List<AudioSource> { Source(kind.ToString()) } });
        return prefab;
    }

    /// <summary>The menu scene: the GameManager check, and the Menu with its level grid.</summary>
    public static void BuildMenu()
    {
        new GameObject("CheckGameManager").AddComponent<CheckGameManager>();
        // Camera.main looks for the MainCamera tag, and WorldPositionUI relies on Camera.main. At
        // z = -10 the camera sits behind the origin, facing it.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        var map = new GameObject("Map");
        var menu = new GameObject("Menu").AddComponent<Menu>();
        menu.create_menu = true;
        // Main later logs this Map's child count as the level buttons.
        menu.Map = map;
        menu.Create_lvl = 12;
        menu.obj_bouton = LevelButtonPrefab();
    }

    /// <summary>A level-grid button: an image with its lock, level and score texts and star group.</summary>
    static GameObject LevelButtonPrefab()
    {
        // The button prefab carries Menu_info, which holds references to the button's own bouton,
        // the "cadena" object, the level and score texts and the star group.
        var prefab = Host.Prefab("bt_level");
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<Image>();
        var info = prefab.AddComponent<Menu_info>();
        var bt = prefab.AddComponent<bouton>();
        bt.doo = bouton.Do.GolevelNumber;
        bt.by = bouton.Make.intt;
        info.bouto = bt;
        GameObject Child(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(prefab.transform);
            return child;
        }
        info.cadena = Child("cadena");
        info.txt_level = Child("level").AddComponent<Text>();
        info.txt_score = Child("score").AddComponent<Text>();
        var stars = Child("stars");
        info.group = stars.AddComponent<GroupUi>();
        info.group.doo = GroupUi.Do.nothing;
        // Three star images, star0 to star2, go under the stars group, whose doo is set to
        // nothing.
        for (int i = 0; i < 3; i++)
        {
            var star = new GameObject("star" + i);
            star.transform.SetParent(stars.transform);
            star.AddComponent<Image>();
        }
        return prefab;
    }
}
