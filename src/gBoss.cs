/*
 * Runs the boss enemy: Start sets its stats from evo's Global_lvl and attaches a floating info
 * panel whose texts Update refreshes each frame. dead raises the global level, removes the boss
 * and its panel, and starts evo's chest coroutine, which grants gems and spawns the next boss with
 * a new background.
 */
using UnityEngine;
using UnityEngine.UI;

public class gBoss : MonoBehaviour
{
    public Animation anime;
    public string anime_idle;
    public string anime_hit;
    public string anime_atk;
    public Vector3 fix_rot;
    public Vector3 fix_scale;

    public int iam;
    public int lvl;

    public int vie;
    public int def;
    public int atk;
    public int spd;
    public int cost;
    public Text txt_star;
    public Text txt_life;
    public Text txt_def;

    public GameObject myui;
    public Slider slide;
    public GroupUi grouplife;
    public Vector3 offset_gui;

    // Use this for initialization
    void Start()
    {
        anime = gameObject.GetComponentInChildren<Animation>();
        transform.eulerAngles = fix_rot;
        transform.localScale = fix_scale;
        create_gui();
        // Stats grow linearly with the level: at Global_lvl 4 the boss has 40 life, 4 attack and
        // 12 defence.
        vie = evo.me.Global_lvl * 10;
        atk = evo.me.Global_lvl;
        def = evo.me.Global_lvl * 3;
    }

    public void create_gui()
    {
        myui = Instantiate(evo.me.Canvas_unit, transform.position, Quaternion.identity);
        myui.transform.SetParent(evo.me.Canvas_info.transform);
        // A negative x scale mirrors the panel horizontally.
        myui.transform.localScale = new Vector3(-1, 1, 1);
        myui.GetComponent<WorldPositionUI>().worldObject = this.gameObject;
        myui.GetComponent<WorldPositionUI>().offset = offset_gui;
        slide = myui.GetComponentInChildren<Slider>();
        grouplife = myui.GetComponentInChildren<GroupUi>();
        myui.SetActive(true);
        txt_star = myui.GetComponent<WorldPositionUI>().txt_star;
        txt_life = myui.GetComponent<WorldPositionUI>().txt_life;
        txt_def = myui.GetComponent<WorldPositionUI>().txt_def;
    }

    public void dead()
    {
        // Raised before the coroutine starts, so the chest reward and the next boss already use
        // the new level.
        evo.me.Global_lvl++;
        Debug.Log("boss dead");
        // Started by name because create_coffre is a private coroutine of evo.
        evo.me.StartCoroutine("create_coffre");
        Destroy(myui);
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        // Skips the text update until create_gui has linked the panel's labels.
        if (txt_star == null)
        {
            return;
        }

        txt_star.text = "" + atk;
        txt_life.text = "" + vie;
        txt_def.text = "" + def;  
    }
}
