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

    /// <summary>Opens the menu, then the first level; `inspector` sets easy's fields before the host saves it (Host.Saved).</summary>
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
        Host.Saved(e);
        (e.team[0].layerMask, e.team[1].layerMask) = (1 << LayerMask.NameToLayer("Player"), 1 << LayerMask.NameToLayer("GameController"));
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

    /// <summary>A fighting unit, as the editor leaves it: Unit's collider and info, a CharacterController moved by deplace
    /// (or Basic_anim), cible aiming at the other side's nearest unit, and a model whose Animator's right hand holds a gWeapon that fires the "Missile" prefab.</summary>
    public static GameObject Fighter(GameObject prefab, bool basic = false)
    {
        if (prefab.GetComponent<cible>() != null) return prefab;
        Unit(prefab).AddComponent<CharacterController>().center = Vector3.up;
        if (basic) prefab.AddComponent<Basic_anim>(); else prefab.AddComponent<deplace>();
        var cib = prefab.AddComponent<cible>();
        (cib.tt, cib.cible_proche) = (Tagg.Untagged, true);
        var meca = IdleScenes.Kid(prefab, "model").AddComponent<Animator>();
        var hand = IdleScenes.Kid(meca.gameObject, "hand");
        meca.SetBoneTransform(HumanBodyBones.RightHand, hand.transform);
        var gun = IdleScenes.Kid(hand, "gun").AddComponent<gWeapon>();
        var missile = gun.missile = Host.Prefab("Missile");
        missile.AddComponent<Rigidbody>().useGravity = false;
        missile.AddComponent<SphereCollider>().isTrigger = true;
        missile.AddComponent<gMissile>();
        return prefab;
    }

    /// <summary>Opens a level where the player's hero (deplace, or Basic_anim) and one bot are fighters, with no car or boss, and
    /// runs until both are up; `inspector` sets the hero and bot prefabs. The floating damage number is a resource.</summary>
    public static easy Fight(Action<GameObject, GameObject> inspector = null, bool basic = false)
    {
        var number = Host.Prefab("txt_dmg");
        number.AddComponent<TextMesh>().fontSize = 10;
        number.AddComponent<txtdmg>();
        Host.AddResource("txt_dmg", number);
        var e = Open(x =>
        {
            (x.create_car, x.create_boss, x.bot_nombre) = (Tagg.nothing, Tagg.nothing, 1);
            var hero = Fighter(GameManager.me.perso[0].iam, basic);
            Fighter(x.bot[0]).GetComponent<deplace>().speed_rotation = 5;
            inspector?.Invoke(hero, x.bot[0]);
        });
        Host.Run(2f);
        return e;
    }

    public static info FirstBot() => UnityEngine.Object.FindObjectsOfType<info>().First(i => i.bot);

    /// <summary>The end screen: a canvas with Ending, its score text, three stars and a menu holding the Retry and Menu buttons.</summary>
    static GameObject EndScreen()
    {
        var prefab = Host.Prefab("Canvas_end");
        prefab.AddComponent<Canvas>();
        var end = prefab.AddComponent<Ending>();
        end.fin_score = IdleScenes.Kid(prefab, "score").AddComponent<Text>();
        end.txt_score = true;
        end.SuperStar = true;
        end.Audio_star = prefab.AddComponent<AudioSource>();
        var stars = IdleScenes.Kid(prefab, "stars");
        end.GStar = stars.AddComponent<GroupUi>();
        end.GStar.doo = GroupUi.Do.nothing;
        for (int i = 0; i < 3; i++) IdleScenes.Kid(stars, "star" + i).AddComponent<Image>();
        end.menu = IdleScenes.Kid(prefab, "menu");
        IdleScenes.Kid(end.menu, "Retry").AddComponent<Button>().onClick.AddListener(end.Retry);
        IdleScenes.Kid(end.menu, "Menu").AddComponent<Button>().onClick.AddListener(end.change_scene);
        return prefab;
    }
}
