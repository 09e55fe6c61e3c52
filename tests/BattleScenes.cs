// Scene-building helper: the battle levels as the editor leaves them, on LevelScene's level with an easy that spawns
// nothing: the MOBA battle, the checkerboard and the football pitch.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using static LevelScene;

public static class BattleScenes
{
    /// <summary>The level: easy spawns nothing, has its touch point and draws hit particles.</summary>
    public static easy Level() => Open(e =>
    {
        e.create_player = e.create_car = e.create_boss = e.create_botag = Tagg.nothing;
        e.hit_pos = new GameObject("HIT_POS").transform;
        e.Particule_One = new[] { Make<ParticleSystem>("fx0"), Make<ParticleSystem>("fx1") };
    });

    /// <summary>A new object with a component, under `parent` if one is given.</summary>
    public static T Make<T>(string name, GameObject parent = null) where T : Component
        => (parent == null ? new GameObject(name) : IdleScenes.Kid(parent, name)).AddComponent<T>();

    /// <summary>A hero of a side in the scene, tagged by it: a body, an info, an animated model and Basic_anim.</summary>
    public static Basic_anim Hero(int team, string name, Vector3 position) => Add<Basic_anim>(position, b =>
    {
        (b.name, b.tag, b.team) = (name, team == 0 ? "Player" : "GameController", team);
        b.gameObject.AddComponent<CapsuleCollider>();
        b.gameObject.AddComponent<info>().team = team;
        Make<Animator>("model", b.gameObject);
    });

    /// <summary>A prefab with an animated model and the given components.</summary>
    static GameObject Prefab(string name, params System.Type[] parts)
    {
        var prefab = Host.Prefab(name);
        foreach (var part in parts) prefab.AddComponent(part);
        Make<Animator>("model", prefab);
        return prefab;
    }

    static GameObject Soldier(string name) => Prefab(name, typeof(NavMeshAgent), typeof(CapsuleCollider), typeof(Rigidbody), typeof(Mobu));

    /// <summary>The MOBA battle: Respawn (x -20) and Finish (x 20) points, the PLAYER and FLAG BOSS goals, and moba with
    /// three free units a side (knights, orcs), two bosses, a grenade and, if `buying`, each bot turn buying an orc.</summary>
    public static moba Moba(bool buying = true)
    {
        Level();
        Point(Tagg.Respawn, new Vector3(-20, 0, 0));
        Point(Tagg.Finish, new Vector3(20, 0, 0));
        new GameObject("PLAYER").transform.position = new Vector3(-10, 0, 0);
        new GameObject("FLAG BOSS").transform.position = new Vector3(10, 0, 0);
        return Add<moba>(Vector3.zero, m =>
        {
            m.team = new List<moba.Team>();
            for (int t = 0; t < 2; t++)
                m.team.Add(new moba.Team { txt_score = Make<Text>("score" + t), all = new(), unit = new() { Soldier(t == 0 ? "Knight" : "Orc") }, basic = new() });
            m.obj = new List<GameObject> { Soldier("Dragon"), Soldier("Giant") };
            m.boss_life = new GameObject[2];
            m.change = new[] { Make<Image>("boss0").gameObject.AddComponent<ChangeLook>(), Make<Image>("boss1").gameObject.AddComponent<ChangeLook>() };
            m.grenadier = Prefab("Grenade", typeof(BoxCollider), typeof(Rigidbody), typeof(ggrenade));
            m.Count_Unit = 3;
            m.action = new UnityEvent();
            if (buying) m.action.AddListener(() => m.bot_create(0));
        });
    }

    /// <summary>The checkerboard: damier with its 8x8 blocks built in the editor (Action), red and blue sides with life
    /// texts, five heroes in GameManager and the skeleton bot as pieces (a disabled rpg), the effect and selection objects.</summary>
    public static damier Damier()
    {
        Level();
        var gm = GameManager.me;
        while (gm.perso.Count < 5) gm.perso.Add(new GameManager.Stuff(1, 1, 1, 1, 1, Host.Prefab("Hero" + gm.perso.Count), "Hero", false));
        foreach (var s in gm.perso) { s.iam.AddComponent<rpg>().enabled = false; Make<Animator>("model", s.iam); }
        return Add<damier>(Vector3.zero, d =>
        {
            d.block = Prefab("Block", typeof(BoxCollider), typeof(Block), typeof(MeshRenderer));
            d.parent = new GameObject("board").transform;
            d.x = d.y = 8;
            d.mat = new[] { new Material(), new Material() };
            d.team = new() { new() { txt = Make<Text>("life0"), color = Color.red }, new() { txt = Make<Text>("life1"), color = Color.blue } };
            d.obj_action = Host.Prefab("Action");
            d.text_dmg = Prefab("Dmg", typeof(TextMesh));
            d.obj_select = new GameObject("select");
            d.bot_Ia = Prefab("Skeleton", typeof(rpg));
            d.bot_Ia.GetComponent<rpg>().enabled = false;
            d.layer_ground = 1 << 4;
            d.Action();
        });
    }

    /// <summary>The football pitch: sport, the ball at (0, 1, 0) between goals b1 (x 30) and b2 (x -30) with its texts,
    /// sounds, goal picture and effect, a striker and a keeper, each with a Fast_Replace to its kick-off point (x -5, 5).</summary>
    public static Ballon Football()
    {
        Level();
        new GameObject("sport").AddComponent<sport>();
        foreach (var (t, home) in new[] { (0, Tagg.Work), (1, Tagg.Gold) })
            Hero(t, t == 0 ? "Striker" : "Keeper", Point(home, new Vector3(10 * t - 5, 0, 0)).transform.position).gameObject.AddComponent<Fast_Replace>().tt = home;
        return Add<Ballon>(Vector3.up, b =>
        {
            b.gameObject.AddComponent<Rigidbody>();
            b.gameObject.AddComponent<SphereCollider>();
            (b.T1, b.T2) = (Make<Text>("score1"), Make<Text>("score2"));
            b.Image_But = new GameObject("GOAL!");
            b.Image_But.SetActive(false);
            (b.Son_Hit, b.Son_Goal) = (b.gameObject.AddComponent<AudioSource>(), Make<AudioSource>("goal sound", b.gameObject));
            (b.b1, b.b2) = (Body("Untagged", "b1"), Body("Untagged", "b2"));
            (b.b1.transform.position, b.b2.transform.position) = (Vector3.right * 30, Vector3.left * 30);
            b.partile = Make<ParticleSystem>("sparks", b.gameObject);
            b.instance_When_Goal = Host.Prefab("Fireworks");
            (b.boost, b.start_boost) = (1, 1.5f);
            b.action = new UnityEvent();
        });
    }
}
