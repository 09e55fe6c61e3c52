/*
 * Runs the main game loop as a scene-wide singleton. On start it loads saved values through ES2,
 * recreates saved units, fills the egg zone, and spawns food and the boss; timers then add eggs
 * and currency. A touch selects the nearest tagged "Player" object, and dragging keeps it inside
 * the current zone's box. Releasing the touch sends that object a "drop" message, which the egg
 * and food components handle. The menu methods set inmenu and the view methods set inpos, and
 * these two fields gate selection and the info panel. On quit it rebuilds the unit lists and saves
 * them.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
public class evo : MonoBehaviour
{

    public GameObject test;

    public List<int> lvl;
    /// <summary>
    /// Indexed by a unit's type (iam) in checklvl, so it needs one entry for every unit type
    /// present in the scene.
    /// </summary>
    public List<float> fire_by_lvl;
    public List<GameObject> oeuf;

    /// <summary>
    /// Prefab list for one creature type, indexed by level minus one in create_dino.
    /// </summary>
    [Serializable]
    public class all
    {
        public List<GameObject> unit;
    }
    /// <summary>
    /// Indexed by type; buy asks for types 0 to 6 at levels 1 to 3, so each used entry needs enough
    /// prefabs for those levels.
    /// </summary>
    public List<all> dino;
    public List<GameObject> bouf;
    public List<GameObject> boss;

    public GameObject Canvas_info;
    public GameObject Canvas_unit;
    public GameObject Canvas_boss;


    [Header("UI  Global Settings")]
    public List<GameObject> Menu_all;
    public GameObject menu_buy;
    public GameObject menu_craft;
    public GameObject menu_option;
    public Text txt_fire;
    public Text txt_gem;

    [Header("UI  unit Settings")]
    public Image icon;
    public Text uname;
    public Text txtlvl;
    public Text txtvie;
    public Text txtdef;
    public GameObject UIselect;


    [Header("Money")]
    public float fire = 0;
    public float fire_by_seconde = 0;
    public int gem;

    [Header("prefab_special")]
    public GameObject explo;
    public GameObject magi;
    public GameObject super;
    public GameObject obj_coffre;
    public GameObject txt_dmg;
    public gBoss bigboss;

    public List<int> cost_buy;
    public List<int> cost_lvl;
    /// <summary>
    /// Raised by gBoss.dead. It picks the boss prefab and the background by modulo, and it scales
    /// the boss stats, the chest reward and the passive income.
    /// </summary>
    public int Global_lvl = 1;

    /// <summary>
    /// While true, a touch that lands while nothing is selected does not start a new selection.
    /// </summary>
    public bool inmenu;
    public List<AudioSource> son_base;
    public AudioSource son_buy;
    public AudioSource son_atk;
    public AudioSource son_win;
    public AudioSource son_food;

    public List<Sprite> backround;
    public Image obj_backround;

    /// <summary>
    /// Raised in oeuf.Start and lowered in oeuf.drop; Start spawns this many eggs again before
    /// adding its own five.
    /// </summary>
    public int count_oeuf;
    /// <summary>
    /// Target candidates for food: food.drop picks the nearest one and raises bigdef for its unit
    /// type.
    /// </summary>
    public List<GameObject> bigone;
    public List<int> biglife;

    public bool pub_ready = false;
    public int create_time = 0;
    public int unit_count = 0;
    public GameObject loot_gem;

    public List<GameObject> food;
    public GameObject food_pos;
    public int food_got;
    public GameObject food_obj;
    public RectTransform decor;

    /// <summary>
    /// Zones: index 0 receives new eggs and bought units, index 1 receives loaded units, and inpos
    /// indexes it while dragging, so three entries are needed.
    /// </summary>
    public BoxCollider[] block_pos;
    /// <summary>
    /// Current view, set to 0, 1 or 2 by biberon, coeur and épée.
    /// </summary>
    public int inpos = 0;

    /// <summary>
    /// Object currently being dragged; On_TouchUp clears it after sending "drop".
    /// </summary>
    public GameObject Select;
    /// <summary>
    /// When set while inpos is 2, Update fills the stats panel from this object's unit component.
    /// </summary>
    public GameObject Last_Big_Select;
    public GameObject Menu_atk;
    public int boss_life;
    /// <summary>
    /// Set in Awake so that the Start methods of eggs, food and bosses can reach it through evo.me.
    /// </summary>
    public static evo me { get; private set; } // SINGLETON AFFAIRE
    private void Awake()
    {
        me = this;
        Application.targetFrameRate = 40;
    }

    /// <summary>
    /// Parallel to igot_dino: index i holds the level of the unit whose type is igot_dino[i].
    /// </summary>
    public List<int> igot_lvl;
    /// <summary>
    /// Indexed by unit type; food.drop adds one, and the info panel shows it.
    /// </summary>
    public List<int> bigdef;
    public List<int> igot_dino;
    public List<GameObject> dino_pos;

    // Use this for initialization
    void Start()
    {
        // pub_ready becomes true after 60 seconds; opening any menu then resets it and restarts
        // the wait.
        Invoke("set_pub_ready", 60);
        // Adds an egg every 5 seconds; create_oeuf itself stops at 20 eggs.
        InvokeRepeating("create_oeuf", 5, 5);
        InvokeRepeating("checklvl", 1, 1);

        // Must run before units are recreated so that the saved igot lists replace the inspector
        // values; with no save the inspector lists are used.
        LoadData();
        for (int i = 0; i < igot_dino.Count; i++)
        {
            // Relies on igot_lvl having at least as many entries as igot_dino.
            create_dino(igot_dino[i], igot_lvl[i], random_in_zone(block_pos[1]));
        }


        create_food();
        // The eggs instantiated here have not yet run Start, so count_oeuf stays fixed during the
        // loop; the 20-egg cap in create_oeuf still applies.
        for (int i = 0; i < count_oeuf; i++)
        {
            create_oeuf();
        }

        create_oeuf();
        create_oeuf();
        create_oeuf();
        create_oeuf();
        create_oeuf();
        // Opens on view 0 with all menus hidden.
        biberon();

        if (igot_dino.Count == 0)
        {
            // With no saved units, the player starts with four level-1 units of type 5 at the
            // zone's transform position.
            create_dino(5, 1, block_pos[1].transform.position);
            create_dino(5, 1, block_pos[1].transform.position);
            create_dino(5, 1, block_pos[1].transform.position);
            create_dino(5, 1, block_pos[1].transform.position);
        }
        create_boss();
        InvokeRepeating("spriterange", 0.1f, 0.1f);
        Debug.Log("Start FInish");
    }

    public void set_pub_ready()
    {
        pub_ready = true;
    }

    public void change_backround()
    {
        // Cycles the backgrounds: with Global_lvl 5 and three sprites it shows sprite 2.
        obj_backround.sprite = backround[Global_lvl % backround.Count];
    }


    public void OnApplicationQuit()
    {
        // Only Player-tagged objects with a unit component are saved; eggs and food share the tag
        // but are filtered out.
        var list = GameObject.FindGameObjectsWithTag("Player").ToList();
        list = list.Where(go => go.GetComponent<unit>() != null).ToList();
        igot_lvl = new List<int>();
        igot_dino = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            igot_dino.Add(list[i].GetComponent<unit>().iam);
            igot_lvl.Add(list[i].GetComponent<unit>().lvl);
        }
        saveProgress();
    }

    public void spriterange()
    {
        var sprites = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().ToList();
        for (int i = 0; i < sprites.Count; i++)
        {
        }
    }

    /// <summary>
    /// Income per tick is the sum of fire_by_lvl over live units plus Global_lvl; two type-5 units
    /// with fire_by_lvl[5] = 2 at level 3 add 7.
    /// </summary>
    public void checklvl()
    {
        var units = UnityEngine.Object.FindObjectsOfType<unit>().ToList();
        int count = 0;
        float fire_in_sec = 0;
        foreach (unit item in units)
        {
            if (item != null)
            {
                count++;
                fire_in_sec += fire_by_lvl[item.iam];
            }
        }

        fire += fire_in_sec + Global_lvl;
    }

    public void play_sound()
    {
        // The int overload excludes the maximum, so any index of son_base can play.
        son_base[UnityEngine.Random.Range(0, son_base.Count)].Play();
    }
    // Update is called once per frame
    void Update()
    {
        txt_gem.text = "" + gem;
        txt_fire.text = "" + (int)fire;

        // The stats panel appears only in view 2 and only when a large unit has been chosen.
        if (Last_Big_Select != null && inpos == 2)
        {
            Menu_atk.SetActive(true);
            int iam = Last_Big_Select.GetComponent<unit>().iam;
            txtlvl.text = "" + cost_buy[iam];
            txtdef.text = "" + bigdef[iam];
            txtvie.text = "" + Last_Big_Select.GetComponent<unit>().vie;
            icon.sprite = Last_Big_Select.GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            Menu_atk.SetActive(false);
        }

        if (Select)
        {
        }
        else if (!Select)
        {
        }
    }

    public Vector3 random_in_zone(BoxCollider bc)
    {
        // Uses world-space bounds, so the point lies inside the box in x and y while z is fixed at
        // 0.1.
        float x = UnityEngine.Random.Range(bc.bounds.min.x, bc.bounds.max.x);
        float y = UnityEngine.Random.Range(bc.bounds.min.y, bc.bounds.max.y);
        Vector3 pos = new Vector3(x, y, 0.1f);
        return pos;
    }

    public void chance_loot(Vector3 pos)
    {
        // Range(0, 100) yields 0 to 99, so 10 of the 100 values, a 10% chance, grant a gem.
        if (UnityEngine.Random.Range(0, 100) >= 90)
        {
            gem++;
            son_win.Play();
            GameObject loot = Instantiate(loot_gem, pos, Quaternion.identity);
            Destroy(loot, 1.5f);
        }
    }



    /// <summary>
    /// Started by name from gBoss.dead after Global_lvl has already risen. The chest appears first,
    /// then 10 × Global_lvl gems are granted after 0.5 s; a boss dying at level 2 gives 30. After
    /// another 1 s the next boss and background appear.
    /// </summary>
    IEnumerator create_coffre()
    {
        GameObject finish = GameObject.FindGameObjectWithTag("Finish");
        GameObject chest = Instantiate(obj_coffre, finish.transform.position, Quaternion.identity);
        son_win.Play();
        Destroy(chest, 1.5f);
        yield return new WaitForSeconds(0.5f);
        gem += 10 * Global_lvl;
        GameObject loot = Instantiate(loot_gem, finish.transform.position, Quaternion.identity);
        Destroy(loot, 1.5f);
        yield return new WaitForSeconds(1f);
        create_boss();
        change_backround();
    }

    public void create_text(int dmg)
    {
        // Needs an object tagged "Finish", which also marks where the boss and chest appear.
        GameObject finish = GameObject.FindGameObjectWithTag("Finish");
        GameObject txt = Instantiate(txt_dmg, finish.transform.position, Quaternion.identity);
        txt.GetComponent<Txt>().Dmg = dmg;
    }



    public void loot_menu()
    {
    }

    public void open_buy_menu()
    {
        // Opening a menu while pub_ready is true clears it and schedules it to return in 60
        // seconds.
        if (pub_ready)
        {
            Invoke("set_pub_ready", 60);
            pub_ready = false;
        }
        var listText = UnityEngine.Object.FindObjectsOfType<Txtevo>().ToList();
        foreach (var gm in listText)
        {
            gm.refresh();
        }

        // Pressing the button of a menu that is already open closes it and returns.
        if (menu_buy.activeInHierarchy)
        {
            menu_buy.SetActive(false);
            inmenu = false;
            return;
        }


        // Hides every panel before showing this one, so only one menu is open at a time.
        foreach (GameObject gm in Menu_all)
        {
            gm.SetActive(false);
        }
        menu_buy.SetActive(true);
        inmenu = true;
    }
    /// <summary>
    /// Same toggle pattern as open_buy_menu, applied to menu_craft.
    /// </summary>
    public void open_craft_menu()
    {
        if (pub_ready)
        {
            Invoke("set_pub_ready", 60);
            pub_ready = false;
        }
        var listText = UnityEngine.Object.FindObjectsOfType<Txtevo>().ToList();
        foreach (var gm in listText)
        {
            gm.refresh();
        }

        if (menu_craft.activeInHierarchy)
        {
            menu_craft.SetActive(false);
            inmenu = false;
            return;
        }

        foreach (GameObject gm in Menu_all)
        {
            gm.SetActive(false);
        }
        menu_craft.SetActive(true);
        inmenu = true;
    }
    /// <summary>
    /// Same toggle pattern as open_buy_menu, applied to menu_option.
    /// </summary>
    public void open_option_menu()
    {
        if (pub_ready)
        {
            Invoke("set_pub_ready", 60);
            pub_ready = false;
        }
        var listText = UnityEngine.Object.FindObjectsOfType<Txtevo>().ToList();
        foreach (var gm in listText)
        {
            gm.refresh();
        }

        if (menu_option.activeInHierarchy)
        {
            menu_option.SetActive(false);
            inmenu = false;
            return;
        }

        foreach (GameObject gm in Menu_all)
        {
            gm.SetActive(false);
        }
        menu_option.SetActive(true);
        inmenu = true;
    }

    public void test2()
    {
        Debug.Log("test cool");
    }
    public void Mask_all_menu()
    {
        foreach (GameObject gm in Menu_all)
        {
            gm.SetActive(false);
        }
        inmenu = false;
    }

    public void active_desactive(GameObject obj)
    {
        // Reads activeInHierarchy, so a child of an inactive parent reads as inactive and gets
        // turned on.
        obj.SetActive(!obj.activeInHierarchy);
    }

    public void buy(int iam)
    {
        // Code 0 is tested apart from the chain below, and code 1 or any unknown code only plays
        // the sound.
        if (iam == 0)//eggs
        {
            create_oeuf();
        }
        if (iam == 2)//dino
        {
            // The int ranges exclude the maximum, so the unit gets type 0 to 6 and level 1 to 3,
            // at the centre of zone 0.
            create_dino(UnityEngine.Random.Range(0, 7), UnityEngine.Random.Range(1, 4), block_pos[0].bounds.center);
        }
        else if (iam == 3) // food
        {
            food_got++;
            create_food();
        }
        else if (iam == 4)
        {
            gem++;
        }

        son_buy.Play();
    }

    public void lvlup(int iam)
    {
        son_buy.Play();
    }

    public void unit_boost()
    {
    }
    public void create_oeuf()
    {
        var list = GameObject.FindGameObjectsWithTag("Player").ToList();
        list = list.Where(go => go.GetComponent<oeuf>() != null).ToList();
        // Counts tagged eggs only; an egg that is hatching is untagged and no longer counts.
        if (list.Count >= 20)
        {
            return;
        }
        GameObject prefab = oeuf[UnityEngine.Random.Range(0, oeuf.Count)];
        BoxCollider bc = block_pos[0].GetComponent<BoxCollider>();
        float x = UnityEngine.Random.Range(bc.bounds.min.x, bc.bounds.max.x);
        float y = UnityEngine.Random.Range(bc.bounds.min.y, bc.bounds.max.y);
        Vector3 pos = new Vector3(x, y, 0.1f);
        GameObject egg = Instantiate(prefab, pos, Quaternion.identity);
        // The egg's hatch type is drawn from 0 to 6, whatever prefab was used to show it.
        egg.GetComponent<oeuf>().iam = UnityEngine.Random.Range(0, 7);
        GameObject fx = Instantiate(super, pos, Quaternion.identity);
        fx.name = "super" + fx.name;
    }
    public void create_boss()
    {
        // Bosses cycle with the level: with three prefabs, level 4 uses boss[1].
        GameObject prefab = boss[Global_lvl % boss.Count];

        GameObject finish = GameObject.FindGameObjectWithTag("Finish");
        Vector3 pos = new Vector3(finish.transform.position.x, finish.transform.position.y, 0.1f);
        GameObject obj = Instantiate(prefab, pos, Quaternion.identity);
        // Keeps a reference to the newest boss; each dead boss is replaced from create_coffre.
        bigboss = obj.GetComponent<gBoss>();
        GameObject fx = Instantiate(super, pos, Quaternion.identity);
        fx.name = "super" + fx.name;
    }

    public GameObject create_dino(int iam, int lvl, Vector3 pos)
    {
        Debug.Log(iam + "Create Dino" + lvl);
        // lvl is 1-based, so level 1 maps to unit[0]; type and level must both be in range.
        GameObject prefab = me.dino[iam].unit[lvl - 1];
        GameObject obj = Instantiate(prefab, pos, Quaternion.identity);
        obj.transform.localScale = prefab.transform.localScale;
        GameObject fx = Instantiate(super, pos, Quaternion.identity);
        fx.name = "super" + fx.name;
        return obj;
    }

    public void create_food()
    {
        // food_got is the stock of food waiting to appear; with none left, nothing spawns.
        if (food_got == 0)
        {
            return;
        }

        // Only one food item exists at a time; when one is still present, the stock is left
        // untouched.
        if (food_obj == null)
        {
            food_got--;
            food_obj = Instantiate(food[UnityEngine.Random.Range(0, food.Count)], food_pos.transform.position, Quaternion.identity);
        }
    }

    public void biberon()
    {
        Mask_all_menu();
        // The three views differ by camera x (−10, 0, 10) and a matching opposite decor offset
        // (256, 0, −256).
        Camera.main.transform.position = new Vector3(-10, 0, -7);
        inpos = 0;
        decor.localPosition = new Vector3(256, 0, 0);
    }

    public void coeur()
    {
        Mask_all_menu();
        Camera.main.transform.position = new Vector3(0, 0, -7);
        inpos = 1;
        decor.localPosition = new Vector3(0, 0, 0);
    }

    public void épée()
    {
        Mask_all_menu();
        Camera.main.transform.position = new Vector3(10, 0, -7);
        inpos = 2;
        decor.localPosition = new Vector3(-256, 0, 0);
    }




    void OnEnable()
    {
        // Subscribe to TouchStart event
        EasyTouch.On_TouchDown += On_TouchDown;
        // Each handler subscribed here is removed again in UnsubscribeEvent on disable and on
        // destroy.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        Debug.Log("ondestroy");
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        // Removing a handler that is not subscribed does nothing, so calling this from both
        // OnDisable and OnDestroy is harmless.
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    void On_TouchStart(Gesture gesture)
    {
        if (Select != null)
            if (gesture.pickedObject != null)
            {
            }
    }



    void On_TouchUp(Gesture gesture)
    {
        Debug.Log("On_TouchUp");
        if (Select != null)
        {
            // Eggs and food implement drop; DontRequireReceiver lets other objects be released
            // without error.
            Select.SendMessage("drop", SendMessageOptions.DontRequireReceiver);
            Select = null;
        }

        if (gesture.pickedObject != null)
        {
        }
    }

    void On_TouchDown(Gesture gesture)
    {
        Debug.Log("On_TouchDown");
        if (gesture.pickedObject != null)
        {
            if (Select == null)
            {
            }
        }

        if (Select != null)
        {
            // The dragged object follows the touch but is clamped by ClosestPointOnBounds onto the
            // current zone's box.
            Vector3 pos = gesture.GetTouchToWorldPoint(0);
            pos.z = 0;
            pos = block_pos[inpos].ClosestPointOnBounds(pos);
            Select.transform.position = pos;
        }
        else
        {
            if (inmenu == true)
            {
                return;
            }
            Vector3 pos = gesture.GetTouchToWorldPoint(0);
            var list = GameObject.FindGameObjectsWithTag("Player").ToList();
            // In view 0 only eggs can be picked; other views allow any Player-tagged object.
            if (inpos == 0)
            {
                list = list.Where(go => go.GetComponent<oeuf>() != null).ToList();
            }
            GameObject nearest = easy.me.proche(list, pos);
            if (nearest != null)
            {
                float d = Vector3.Distance(nearest.transform.position, pos);
                // The nearest candidate is picked only when it is within 10 world units of the
                // touch.
                if (d < 10)
                {
                    Select = nearest;
                }
            }
        }
    }



    // Load saved data
    void LoadData()
    {
        // The "costlvl" key marks that a save exists; every other key is then loaded without a
        // check.
        if (!ES2.Exists("costlvl"))
        {
            return;
        }

       cost_lvl = ES2.LoadList<int>("costlvl");
        cost_buy = ES2.LoadList<int>("cost_buy");

        igot_lvl = ES2.LoadList<int>("igot_lvl");

        bigdef =  ES2.LoadList<int>("bigdef");

        igot_dino = ES2.LoadList<int>("igot_dino");

        biglife = ES2.LoadList<int>("biglife");

      fire = ES2.Load<float>("fire");
        gem = ES2.Load<int>("gem");

        boss_life = ES2.Load<int>("boss_life");

        Global_lvl = ES2.Load<int>("Global_lvl");

    }

    // Save stuff in Unity
    public void saveProgress()
    {
        // Writes the same keys that LoadData reads; the igot lists must be rebuilt first, as
        // OnApplicationQuit does.
        ES2.Save<int>(cost_lvl, "costlvl");
        ES2.Save<int>(cost_buy, "cost_buy");
        ES2.Save<int>(igot_lvl, "igot_lvl");
        ES2.Save<int>(bigdef, "bigdef");
        ES2.Save<int>(igot_dino, "igot_dino");
        ES2.Save<int>(biglife, "biglife");
        ES2.Save<int>(gem, "gem");
        ES2.Save<float>(fire, "fire");
        ES2.Save<int>(boss_life, "boss_life");
        ES2.Save<int>(Global_lvl, "Global_lvl");
    }

}
