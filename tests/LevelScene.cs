// A level scene as the editor leaves it, opened from the menu (so GameManager and SonManager come along): a camera, a
// ground, easy with its prefabs and Tagg fields, one spawn point for each tag those fields name, and the "Canvas_end"
// prefab carrying Ending. The heroes, cars and bots are units: a collider and an info.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class LevelScene
{
    public const int Ground = 8;

    /// <summary>Opens the menu, then the first level; `inspector` sets easy's fields before the host's OnBeforeSerialize.</summary>
    public static easy Open(Action<easy> inspector = null)
    {
        SceneManager.LoadScene("Menu");
        Host.Run(1f);
        foreach (var s in GameManager.me.perso.Concat(GameManager.me.car)) Unit(s.iam);
        Host.AddResource("Canvas_end", EndScreen());
        SceneManager.LoadScene(GameManager.me.LevelTable[0]);
        Host.Step();

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 10, -10);
        camera.transform.LookAt(Vector3.zero);
        var ground = new GameObject("Ground") { layer = Ground, tag = "Ground" };
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        ground.transform.position = Vector3.down * 0.5f;

        var e = new GameObject("easy").AddComponent<easy>();
        e.create_player = Tagg.Respawn;
        e.create_car = Tagg.Work;
        e.create_boss = e.create_botag = Tagg.Gold;
        e.bot = new[] { Unit(Host.Prefab("Bot")) };
        e.explosion = Host.Prefab("Explosion");
        e.layer_ground = 1 << Ground;
        inspector?.Invoke(e);
        e.OnBeforeSerialize();
        foreach (var team in e.team) team.unit = new List<GameObject>();
        var tags = new[] { e.create_player, e.create_car, e.create_boss, e.create_botag }.Where(t => t != Tagg.nothing).Distinct().ToArray();
        for (int i = 0; i < tags.Length; i++) Point(tags[i], new Vector3(i * 5, 0, 0));
        return e;
    }

    public static GameObject Point(Tagg tag, Vector3 position)
    {
        var point = new GameObject(tag + " point") { tag = tag.ToString() };
        point.transform.position = position;
        return point;
    }

    /// <summary>A scene object as the editor saves it: `inspector` sets its fields before it wakes.</summary>
    public static T Add<T>(Vector3 position, Action<T> inspector = null, string tag = "Untagged") where T : Component
    {
        var go = new GameObject(typeof(T).Name) { tag = tag };
        go.SetActive(false);
        go.transform.position = position;
        var c = go.AddComponent<T>();
        inspector?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>A collider the host hands over in a contact message.</summary>
    public static Collider Body(string tag, string name = "body") => new GameObject(name) { tag = tag }.AddComponent<BoxCollider>();

    /// <summary>How many live objects bear this name.</summary>
    public static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>Gives a prefab what a hero, car or bot carries: a collider and an info.</summary>
    public static GameObject Unit(GameObject prefab)
    {
        if (prefab.GetComponent<info>() == null) { prefab.AddComponent<CapsuleCollider>(); prefab.AddComponent<info>(); }
        return prefab;
    }

    /// <summary>The end screen: a canvas with Ending, its score text, three stars and a menu holding the Retry and Menu buttons.</summary>
    static GameObject EndScreen()
    {
        var prefab = Host.Prefab("Canvas_end");
        prefab.AddComponent<Canvas>();
        var end = prefab.AddComponent<Ending>();
        GameObject Child(string name, GameObject parent)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }
        end.fin_score = Child("score", prefab).AddComponent<Text>();
        end.txt_score = true;
        end.SuperStar = true;
        end.Audio_star = prefab.AddComponent<AudioSource>();
        var stars = Child("stars", prefab);
        end.GStar = stars.AddComponent<GroupUi>();
        end.GStar.doo = GroupUi.Do.nothing;
        for (int i = 0; i < 3; i++) Child("star" + i, stars).AddComponent<Image>();
        end.menu = Child("menu", prefab);
        Child("Retry", end.menu).AddComponent<Button>().onClick.AddListener(end.Retry);
        Child("Menu", end.menu).AddComponent<Button>().onClick.AddListener(end.change_scene);
        return prefab;
    }
}
