// Scene-building helper: the idle and world scenes as the editor leaves them (the egg-to-dino game,
// the hospital, the world map, the crowd match), with the GameManager check and a plain easy.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static builders that lay out scenes on Host objects, for the tests to open.
/// </summary>
public static class IdleScenes
{
    /// <summary>
    /// Creates a named empty object under parent.
    /// </summary>
    public static GameObject Kid(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Creates a named, tagged object at a world position.
    /// </summary>
    static GameObject At(string name, Vector3 position, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Takes a Host prefab by name and sets its tag.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var go = Host.Prefab(name);
        go.tag = tag;
        return go;
    }

    /// <summary>The GameManager check, the main camera and the level's easy.</summary>
    public static easy Level(Vector3 camera)
    {
        new GameObject("CheckGameManager").AddComponent<CheckGameManager>();
        At("Main Camera", camera, "MainCamera").AddComponent<Camera>();
        var e = new GameObject("easy").AddComponent<easy>();
        Host.Saved(e);
        return e;
    }

    /// <summary>The egg-to-dino game: three zones, seven dino types of four levels, eggs, food, bosses, the upgrade buttons, a wish and an income.</summary>
    public static evo Evo()
    {
        Level(new Vector3(0, 0, -7));
        var e = new GameObject("evo").AddComponent<evo>();
        // Three box zones at x -10, 0 and 10, each 8 by 6 by 1.
        e.block_pos = new[] { -10, 0, 10 }.Select(x => At("zone" + x, new Vector3(x, 0, 0)).AddComponent<BoxCollider>()).ToArray();
        foreach (var box in e.block_pos) box.size = new Vector3(8, 6, 1);
        // The Finish-tagged boss spot shares x 10 with the third zone.
        At("boss pos", new Vector3(10, 0, 0), "Finish");
        e.food_pos = At("food pos", new Vector3(10, -2, 0));
        e.test = new GameObject("target");
        // Seven dino spots, one per dino type, all at (13, 2, 0).
        e.dino_pos = Enumerable.Range(0, 7).Select(i => At("dino pos" + i, new Vector3(13, 2, 0))).ToList();
        // fire_by_lvl holds 1 to 7, one value per type.
        e.fire_by_lvl.AddRange(Enumerable.Range(1, 7).Select(i => (float)i));
        // Each cost and big-stat list gets seven zeros, one per dino type.
        foreach (var list in new[] { e.cost_buy, e.cost_lvl, e.biglife, e.bigdef }) list.AddRange(new int[7]);
        e.bigone.AddRange(new GameObject[7]);

        var egg = Prefab("egg", "Player");
        egg.AddComponent<oeuf>().fix_scale = Vector3.one;
        Kid(egg, "model").AddComponent<Animation>();
        e.oeuf.Add(egg);
        for (int i = 0; i < 7; i++)
            e.dino.Add(new evo.all { unit = Enumerable.Range(1, 4).Select(l =>
            {
                var dino = Prefab("dino" + i + "-" + l, "Player");
                dino.AddComponent<SpriteRenderer>();
                (dino.AddComponent<unit>().iam, dino.GetComponent<unit>().lvl) = (i, l);
                return dino;
            }).ToList() });
        var meal = Prefab("meal", "Player");
        meal.AddComponent<SpriteRenderer>();
        meal.AddComponent<food>().spr.Add(new Sprite());
        e.food.Add(meal);
        for (int i = 0; i < 2; i++)
        {
            e.boss.Add(Prefab("boss" + i));
            e.boss[i].AddComponent<gBoss>().fix_scale = Vector3.one;
        }
        e.Canvas_unit = Prefab("Canvas_unit");
        var wp = e.Canvas_unit.AddComponent<WorldPositionUI>();
        (wp.txt_star, wp.txt_life, wp.txt_def) = (Kid(wp.gameObject, "star").AddComponent<Text>(), Kid(wp.gameObject, "life").AddComponent<Text>(), Kid(wp.gameObject, "def").AddComponent<Text>());
        e.Canvas_info = new GameObject("Canvas_info");
        (e.super, e.explo, e.magi, e.obj_coffre, e.loot_gem) = (Prefab("super"), Prefab("explo"), Prefab("magi"), Prefab("coffre"), Prefab("gem"));

        (e.decor, e.obj_backround, e.icon) = (BattleScenes.Make<RectTransform>("decor"), BattleScenes.Make<Image>("backround"), BattleScenes.Make<Image>("icon"));
        e.backround.AddRange(new[] { new Sprite(), new Sprite() });
        (e.txt_fire, e.txt_gem, e.txtlvl, e.txtvie, e.txtdef) = (BattleScenes.Make<Text>("fire"), BattleScenes.Make<Text>("gem"), BattleScenes.Make<Text>("lvl"), BattleScenes.Make<Text>("vie"), BattleScenes.Make<Text>("def"));
        e.Menu_all.AddRange(new[] { "menu_buy", "menu_craft", "menu_option" }.Select(n => new GameObject(n)));
        (e.menu_buy, e.menu_craft, e.menu_option, e.Menu_atk) = (e.Menu_all[0], e.Menu_all[1], e.Menu_all[2], new GameObject("Menu_atk"));
        // Two upgrade slots under menu_buy with type and iam equal, each with price and count
        // texts and a button that calls buy.
        for (int type = 0; type < 2; type++)
        {
            var slot = Kid(e.menu_buy, "upgrade" + type).AddComponent<Txtevo>();
            slot.type = slot.iam = type;
            Kid(slot.gameObject, "price").AddComponent<Text>();
            slot.txt_lvl = Kid(slot.gameObject, "count").AddComponent<Text>();
            Kid(slot.gameObject, "button").AddComponent<Button>().onClick.AddListener(slot.buy);
        }
        e.son_base.Add(BattleScenes.Make<AudioSource>("plop"));
        (e.son_buy, e.son_atk, e.son_win, e.son_food) = (BattleScenes.Make<AudioSource>("buy"), BattleScenes.Make<AudioSource>("atk"), BattleScenes.Make<AudioSource>("win"), BattleScenes.Make<AudioSource>("food"));

        var wish = BattleScenes.Make<Image>("wish").gameObject.AddComponent<Iwant>();
        (wish.img, wish.spr) = (wish.GetComponent<Image>(), Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray());
        new GameObject("bank").AddComponent<Bluff>().money = 5;
        return e;
    }

    /// <summary>The hospital: three Respawn points, a bonus station, the camera following a patient; heroes carry a Patient.</summary>
    public static Hospital Hospital()
    {
        // Each hero object in the loaded GameManager asset's perso list is tagged Player and given
        // an Animator and a Patient before the level is built.
        foreach (var hero in ((GameObject)Resources.Load("GameManager")).GetComponent<GameManager>().perso.Select(p => p.iam))
        {
            hero.tag = "Player";
            hero.AddComponent<Animator>();
            hero.AddComponent<Patient>();
        }
        var e = Level(new Vector3(0, 10, -10));
        Camera.main.gameObject.AddComponent<follow>();
        (e.objend, e.boss) = (new GameObject("showcase"), new GameObject("patient panel"));
        // Three Respawn-tagged beds, 10 units apart along x.
        for (int i = 0; i < 3; i++) At("bed" + i, new Vector3(i * 10, 0, 0), "Respawn");
        // A Bonus0-tagged trigger station whose Use bonus gives a hero attack of 5.
        var station = At("scanner", new Vector3(0, 0, 20), "Bonus0");
        station.AddComponent<BoxCollider>().isTrigger = true;
        station.AddComponent<Use>().bonus.perso_atk = 5;
        var h = new GameObject("Hospital").AddComponent<Hospital>();
        (h.menu, h.Obj_pub) = (new GameObject("menu"), new GameObject("pub"));
        return h;
    }

    /// <summary>The world map: France (no flag, two cities) and Japan on a globe, the map camera and its panel.</summary>
    public static pays_camera WorldMap()
    {
        new GameObject("CheckGameManager").AddComponent<CheckGameManager>();
        int n = 0;
        // n counts across all cities, so each city turns 40 degrees further about y on a 5-unit
        // radius: Paris at 0, Lyon at 40, Tokyo at 80.
        foreach (var (country, cities) in new[] { ("France", new[] { "Paris", "Lyon" }), ("Japan", new[] { "Tokyo" }) })
        {
            var pays = new GameObject(country).AddComponent<Pays>();
            (pays.country, pays.city, pays.flag) = (country, cities, country == "Japan" ? new Sprite() : null);
            foreach (var city in cities)
            {
                pays.obj_city.Add(Kid(pays.gameObject, city).transform);
                pays.obj_city.Last().localPosition = Quaternion.Euler(0, 40 * n++, 0) * new Vector3(0, 0, -5);
            }
        }
        var map = At("Map Camera", Vector3.zero, "MainCamera").AddComponent<pays_camera>();
        map.gameObject.AddComponent<Camera>();
        (map.Distance, map.fake_flag, map.flag) = (3, new Sprite(), BattleScenes.Make<Image>("flag"));
        (map.txt_city, map.txt_pays, map.txt_gold, map.txt_atk, map.BestScore) = (BattleScenes.Make<Text>("city"), BattleScenes.Make<Text>("country"), BattleScenes.Make<Text>("gold"), BattleScenes.Make<Text>("atk"), BattleScenes.Make<Text>("best"));
        (map.Star, map.Loading) = (new GameObject("Star"), new GameObject("Loading"));
        // Loading starts hidden, and the three star images under BestStart use the nothing mode.
        map.Loading.SetActive(false);
        map.BestStart = BattleScenes.Make<GroupUi>("stars");
        map.BestStart.doo = GroupUi.Do.nothing;
        for (int i = 0; i < 3; i++) Kid(map.BestStart.gameObject, "star" + i).AddComponent<Image>();
        return map;
    }

    /// <summary>The crowd match: units with a skinned body, an animator and an agent, sharing two materials.</summary>
    public static List<fast_hit> Crowd(int count)
    {
        Level(new Vector3(0, 10, -10));
        // Every unit shares the same two-element material array, red and blue.
        var mats = new[] { new Material { name = "red" }, new Material { name = "blue" } };
        return Enumerable.Range(0, count).Select(i =>
        {
            // Units stand 2 units apart along x, each with an agent and an animated skinned body
            // child.
            var go = At("unit" + i, new Vector3(i * 2, 0, 0));
            go.AddComponent<UnityEngine.AI.NavMeshAgent>();
            Kid(go, "body").AddComponent<SkinnedMeshRenderer>().gameObject.AddComponent<Animator>();
            var hit = go.AddComponent<fast_hit>();
            hit.mat = mats;
            return hit;
        }).ToList();
    }
}
