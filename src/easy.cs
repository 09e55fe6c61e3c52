/*
 * Runs one match as a scene-wide singleton: it spawns the car, player, boss and bots at tagged
 * spawn points, turns EasyTouch gestures and per-pad axis and button input into public state
 * fields, and keeps score, damage per second and end-of-game state. Awake publishes the instance
 * in `me`; Start launches the OnRestart coroutine, which creates each actor in a fixed order with
 * short waits, sets `ready`, and then queues the bots. Touch handlers write `hitscreen`,
 * `gesture_position` and the `drag_*` flags, Update derives `droite_gauche` from them, and
 * `after_drag` clears the drag flags after a delay. Once `finish` sets `isfinish`, bot spawning,
 * drag handling and bot scoring stop.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using HedgehogTeam.EasyTouch;

/// <summary>
/// Implements ISerializationCallbackReceiver so that OnBeforeSerialize can seed the default
/// controller and team lists whenever Unity serializes the component, in the editor as well.
/// </summary>
public class easy : MonoBehaviour, ISerializationCallbackReceiver
{
    /// <summary>
    /// Number of bots OnRestart queues at start; the loop runs zero times for -1 or 0.
    /// </summary>
    public int bot_nombre = -1;

    /// <summary>
    /// Seeds four controls (red, blue, green and yellow for pads 0 to 3) and two teams (red and
    /// blue), but only when `inpot` is empty, so lists already set up in the inspector are left
    /// alone. The team list is seeded on the strength of `inpot`'s count alone.
    /// </summary>
    public void OnBeforeSerialize()
    {
        if (inpot.Count == 0)
        {
            inpot.Add(new control());
            inpot.Add(new control());
            inpot.Add(new control());
            inpot.Add(new control());
            inpot[0].color = Color.red;
            inpot[1].color = Color.blue;
            inpot[2].color = Color.green;
            inpot[3].color = Color.yellow;

            team.Add(new Team());
            team.Add(new Team());

            team[0].color = Color.red;
            team[1].color = Color.blue;

        }
    }

    public void OnAfterDeserialize()
    {
    }

    /// <summary>
    /// Only calcul_dps reads these two: once `Time.time` passes `nextFire`, it moves `nextFire` 0.5
    /// s ahead.
    /// </summary>
    private float nextFire = 0.5f;
    private float fireRate = 0.5f;
    /// <summary>
    /// Super_info picks from this array by index modulo its length.
    /// </summary>
    public string[] super_info;
    public GameObject[] super_obj;

    [System.Serializable]
    public class control
    {
        public Image icon;
        public Color color;
        public Gradient grad;
        public int score;
        public int lvl;
        public info inf;

        public Ressources res;

        public int power;
        public int life;
        public int type;
        public string bt_down;
        public GameObject cam;
        public GameObject menu;
        public Slider slid_life;
        public Slider slid_power;
        public Text txtname;
        public Text txtscore;
        public Text txtpower;
        public string name;
        public bool play = false;
        public bool bta;
        public bool btb;
        public bool btx;
        public bool bty;

        public bool lsa;
        public bool rsa;
        public bool start;
        public bool back;
        public bool big_R;
        public bool big_L;

        public float trigger_R;
        public float trigger_L;

        public float h;
        public float v;

        public float h2;
        public float v2;

        public float h3;
        public float v3;

        /// <summary>
        /// Create_Perso and Create_Boss record here the index of the character spawned for this
        /// slot.
        /// </summary>
        public int iam_car = 0;
        public int iam_perso = 0;
        public int iam_weapon = 0;
    }

    [System.Serializable]
    public class Team
    {
        public LayerMask layerMask;
        public GameObject atk_pos;
        public int score;
        public int money;
        public Text txt_score;
        public Text txt_money;
        public Color color;
        public List<GameObject> unit;
    }

    [System.Serializable]
    public class Ressources
    {
        public float money;
        public float gemme;
        public float wood;
        public float food;
    }

    /// <summary>
    /// One damage sample with the time it was taken; calcul_dps sums the samples from the last
    /// second.
    /// </summary>
    public class dps_class
    {
        public float timed;
        public float dmg;
    }

    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is the one every `easy.me`
    /// call reaches.
    /// </summary>
    public static easy me { get; private set; }

    void Awake()
    {
        me = this;
        Application.targetFrameRate = 40;
    }

    public delegate void ClickAction();

    public static event ClickAction OnClicked;

    public void OnClick()
    {
        // An event with no subscribers is null, so the check keeps the call from throwing.
        if (OnClicked != null) OnClicked();
    }

    public bool auto_start = true;

    /// <summary>
    /// Returns a random prefab from the chosen pool. An int `Random.Range` excludes its maximum, so
    /// every element can be drawn; an empty pool makes the index 0 and the lookup throws. The bonus
    /// pools are read through `me`, not `this`.
    /// </summary>
    public GameObject Select_Obj(PSelect ps)
    {
        GameObject obj = null;
        switch (ps)
        {
            case PSelect.gmperso:
                obj = GameManager.me.perso[UnityEngine.Random.Range(0, GameManager.me.perso.Count)].iam;
                break;
            case PSelect.gmcar:
                obj = GameManager.me.car[UnityEngine.Random.Range(0, GameManager.me.car.Count)].iam;
                break;
            case PSelect.gmweapon:
                obj = GameManager.me.weapon[UnityEngine.Random.Range(0, GameManager.me.weapon.Count)].iam;
                break;
            case PSelect.easybonus:
                obj = me.obj_bonus[UnityEngine.Random.Range(0, me.obj_bonus.Length)];
                break;
            case PSelect.easyunit:
                obj = me.bonus[UnityEngine.Random.Range(0, me.bonus.Length)];
                break;
            default:
                obj = GameManager.me.perso[UnityEngine.Random.Range(0, GameManager.me.perso.Count)].iam;
                break;

        }
        return obj;
    }


    [HeaderAttribute("OPTION")]
    public int invoke_finish = 0;
    public int score = 0;
    public int score_distance = 0;
    public int combo = 0;
    public bool isfinish = false;
    public bool youwin = false;
    public GameObject PickObj;
    public GameObject objend;

    [HeaderAttribute("Player")]
    public GameObject player;
    public GameObject iam;
    public GameObject car;

    public info scriptplayer;


    [HeaderAttribute("Bot")]
    public Tagg create_botag;
    public bool Repop = false;


    public GameObject boss;
    public info scriptboss;

    public GameObject[] bot;

    public int bonus_type = 0;
    public bool boost = false;

    /// <summary>
    /// Moves one shared particle system (index `cc`) onto `pos` and emits a single particle, so
    /// each call reuses the same system instead of creating one.
    /// </summary>
    public void Draw_Particule(Transform pos, int cc = 1)
    {
        Particule_One[cc].transform.position = pos.position;
        Particule_One[cc].transform.rotation = pos.rotation;
        Particule_One[cc].Emit(1);
    }
    /// <summary>
    /// Starts OnRestart by its name, which lets `StopCoroutine("OnRestart")` stop it.
    /// </summary>
    IEnumerator Start()
    {
        if (auto_start)
        {
            StartCoroutine("OnRestart");
        }
        yield return new WaitForSeconds(0.15f);
    }

    /// <summary>
    /// Sets up the match in order: a 0.5 s wait, the persistent HIT_POS marker, the camera pose,
    /// the finish timer, the car, then after the end of the frame the player on pad 0, then the
    /// boss, and 0.2 s later `ready` and the bots.
    /// </summary>
    public IEnumerator OnRestart()
    {
        yield return new WaitForSeconds(0.5f);

        // HIT_POS survives scene loads, and the null check keeps repeat restarts from creating a
        // second one. On_TouchDown needs this transform to exist.
        if (hit_pos == null)
        {
            hit_pos = new GameObject().transform;
            hit_pos.name = "HIT_POS";
            DontDestroyOnLoad(hit_pos);
        }

        if (Camera.main != null)
        {
            // Saved so that Resest_Camera can restore this pose later.
            cam_start_pos = Camera.main.transform.position;
            cam_start_rot = Camera.main.transform.rotation;
            cam = Camera.main.transform.root.gameObject;
        }

        if (invoke_finish != 0)
        {
            Invoke("ffinish", invoke_finish);
        }

        // A Tagg set to its zero value turns that spawn step off; any other value is also the tag
        // searched for spawn points.
        if (create_car != 0)
        {
            Create_car();
        }


        yield return new WaitForEndOfFrame();
        if (create_player != 0)
        {
            Create_Perso(0);
        }

        yield return new WaitForSeconds(0.05f);
        if (create_boss != 0)
        {
            Create_Boss();
        }
        yield return new WaitForSeconds(0.05f);
        yield return new WaitForSeconds(0.15f);
        ready = true;
        // Bots are created 0.01 s apart. Each one runs through Invoke, so `create_bot` stays
        // callable by name, as the Repop respawn in bot_dead also does.
        for (int i = 0; i < bot_nombre; i++)
        {
            yield return new WaitForSeconds(0.01f);
            Invoke("create_bot", 0);
        }

        yield return new WaitForSeconds(1f);
        // Clears the initial "Ready" message about 1 s after the bots are queued.
        info = string.Empty;
    }

    public void txt_here(Vector3 pos)
    {
    }
    public void ffinish()
    {
        finish("base");
    }
    /// <summary>
    /// Virtual, so derived classes can change the ending. The `isfinish` guard makes sure the
    /// Canvas_end prefab from Resources is created only once; `yoo` is only logged.
    /// </summary>
    public virtual void finish(string yoo)
    {
        if (isfinish == false)
        {
            Debug.Log("Finish" + yoo);
            isfinish = true;
            Instantiate(Resources.Load("Canvas_end"));
        }
    }

    public bool ready;
    public bool check;


    public Tagg create_car;
    public Tagg create_player;
    public Tagg create_boss;
    public void Create_car()
    {
        // Finds every object tagged with the name of `create_car`. The car spawns at `points[0]`,
        // the first one found, and becomes both `car` and `iam`.
        GameObject[] points = GameObject.FindGameObjectsWithTag(create_car.ToString());
        GameObject point = points[GameManager.me.inlevel % points.Length];
        point = points[0];
        GameObject newobj = Instantiate(GameManager.me.car[GameManager.me.incar].iam, point.transform.position, point.transform.rotation);
        newobj.SetActive(true);
        car = newobj;
        iam = newobj;
        newobj.name = "Car";
    }

    /// <summary>
    /// Instantiates, activates, and passes `team` to the first `info` found in the new object's
    /// hierarchy, if there is one.
    /// </summary>
    public void Create_new(GameObject obj, Vector3 pos, Quaternion quad = default(Quaternion), bool bot = false, int team = 0)
    {

        GameObject newobj = Instantiate(obj, pos, quad);
        newobj.SetActive(true);
        if (newobj.GetComponentInChildren<info>() != null)
        {
            newobj.GetComponentInChildren<info>().Set_team(team);
        }

    }

    /// <summary>
    /// Spawns the selected character for pad `iam_int`. The spawn point is chosen by level: with
    /// `inlevel` 5 and 3 points, `points[2]` is used. If the prefab has an `info`, then `iam` and
    /// `player` point at that component's object, which may be a child, and the match ends when it
    /// dies.
    /// </summary>
    public void Create_Perso(int iam_int)
    {
        GameObject[] points = GameObject.FindGameObjectsWithTag(create_player.ToString());
        GameObject point = points[GameManager.me.inlevel % points.Length];
        GameObject newobj = Instantiate(GameManager.me.perso[GameManager.me.inperso].iam, point.transform.position, point.transform.rotation);
        newobj.SetActive(true);
        if (newobj.GetComponentInChildren<info>() != null)
        {
            newobj.GetComponentInChildren<info>().iam = iam_int;
            scriptplayer = newobj.GetComponentInChildren<info>();
            iam = scriptplayer.gameObject;
            player = scriptplayer.gameObject;
            scriptplayer.end_on_dead = true;
        }
        else
        {
            iam = newobj.gameObject;
            player = newobj.gameObject;
        }

        // Tells every component in the new hierarchy that it is neither a bot nor the boss, and
        // which pad it belongs to; receivers are optional.
        newobj.BroadcastMessage("Set_bot", false, SendMessageOptions.DontRequireReceiver);
        newobj.BroadcastMessage("Set_boss", false, SendMessageOptions.DontRequireReceiver);
        newobj.BroadcastMessage("Set_iam", iam_int, SendMessageOptions.DontRequireReceiver);
        inpot[iam_int].iam_perso = GameManager.me.inperso;
        newobj.name = "Perso";
    }
    /// <summary>
    /// Counts bosses created. It serves as the boss's `inpot` slot and Set_iam value, and as the
    /// Set_iam value for bots, so it must stay below `inpot.Count`.
    /// </summary>
    int count_boss = 0;
    public void Create_Boss()
    {
        count_boss++;
        GameObject[] points = GameObject.FindGameObjectsWithTag(create_boss.ToString());
        GameObject point = points[UnityEngine.Random.Range(0, points.Length)];
        point = points[0];
        // The boss character is chosen by level: `(inlevel + 1) % perso.Count`. With 4 characters,
        // level 2 gives index 3 and level 3 wraps to 0.
        int getPersoboss = (GameManager.me.inperso + 1) % GameManager.me.perso.Count;
        getPersoboss = (GameManager.me.inlevel + 1) % GameManager.me.perso.Count;
        GameObject prefab = GameManager.me.perso[getPersoboss].iam;
        GameObject newobj = Instantiate(prefab, point.transform.position, point.transform.rotation);
        newobj.SetActive(true);
        if (newobj.GetComponentInChildren<info>() != null)
        {
            scriptboss = newobj.GetComponentInChildren<info>();
            boss = scriptboss.gameObject;
        }
        else
        {
            boss = newobj.gameObject;
        }
        newobj.name = "Boss";
        inpot[count_boss].iam_perso = getPersoboss;
        // Marks every component of the boss as a bot and as the boss, and puts it on team 1.
        newobj.BroadcastMessage("Set_bot", true, SendMessageOptions.DontRequireReceiver);
        newobj.BroadcastMessage("Set_boss", true, SendMessageOptions.DontRequireReceiver);

        newobj.BroadcastMessage("Set_iam", count_boss, SendMessageOptions.DontRequireReceiver);
        newobj.BroadcastMessage("Set_team", 1, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Spawns a random bot prefab at a random point with the `create_botag` tag, unless the match
    /// has finished. It broadcasts bot, slot and team 1, then sets the root `info`'s fields
    /// directly after the broadcasts.
    /// </summary>
    public void create_bot()
    {
        Debug.Log("Create_Bot");
        GameObject[] points = GameObject.FindGameObjectsWithTag(create_botag.ToString());
        if (isfinish) { return; }
        GameObject point = points[UnityEngine.Random.Range(0, points.Length)];
        GameObject prefab = bot[UnityEngine.Random.Range(0, bot.Length)];
        GameObject newobj = Instantiate(prefab, point.transform.position, point.transform.rotation);
        newobj.SetActive(true);
        newobj.BroadcastMessage("Set_bot", true, SendMessageOptions.DontRequireReceiver);
        newobj.BroadcastMessage("Set_iam", count_boss, SendMessageOptions.DontRequireReceiver);
        newobj.BroadcastMessage("Set_team", 1, SendMessageOptions.DontRequireReceiver);
        if (newobj.GetComponent<info>() != null)
        {
            newobj.GetComponent<info>().bot = true;
            newobj.GetComponent<info>().iam = 0;
        }
    }

    /// <summary>
    /// The six handlers subscribed here are the six removed in UnsubscribeEvent. Removing a handler
    /// twice from a C# event does nothing, so both OnDisable and OnDestroy can call it.
    /// </summary>
    void OnEnable()
    {
        // TOUCH
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_DragEnd += On_DragEnd;

        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void OnDisable()
    {
        UnsubscribeEvent();

    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }
    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    /// <summary>
    /// `hitscreen` stays true until On_TouchUp. The touched object gets a `hitme` message if
    /// `send_hit` is set, and stays in `PickObj` until the touch ends.
    /// </summary>
    public virtual void On_TouchStart(Gesture gesture)
    {
        hitscreen = true;
        if (gesture.pickedObject != null)
        {
            if (send_hit)
            {
                gesture.pickedObject.SendMessage("hitme", SendMessageOptions.DontRequireReceiver);
            }
            PickObj = gesture.pickedObject;
        }
    }

    // At the touch
    public virtual void On_TouchDown(Gesture gesture)
    {
        // Records the gesture on every touch-down callback, even after the match has finished.
        Drag_vector = gesture.swipeVector;
        gesture_position = gesture.position;
        gesture_position_delta = gesture.deltaPosition;
        last_time_hit_screen = Time.time;
        last_time_action_time = gesture.actionTime;
        if (isfinish == false)
        {
            RaycastHit hit;
            // Casts up to 5000 units from the touch point against `layer_ground` only, and moves
            // HIT_POS there while the left mouse button is held. This needs Camera.main and
            // HIT_POS to exist.
            Ray ray = Camera.main.ScreenPointToRay(gesture.position);
            if (Physics.Raycast(ray, out hit, 5000, layer_ground.value))
            {
                if (Input.GetMouseButton(0))
                {
                    hit_pos.transform.position = hit.point;
                }
            }
        }
    }
    void Update()
    {
        // Recomputes dps every frame, then splits the screen in two: a touch at x = 540 on a
        // 1080-wide screen gives 1 (right half), x = 539 gives -1, and no touch gives 0. Integer
        // division means an odd width of 1081 also splits at 540.
        calcul_dps();
        if (hitscreen == true)
        {
            if (Screen.width / 2 <= gesture_position.x)
            {
                droite_gauche = 1;
            }
            else
            { droite_gauche = -1; }
        }
        else
        {
            droite_gauche = 0;
        }

        if (ready)
        {
        }
    }



    public float gestureangle;
    public float droite_gauche;
    public float last_time_hit_screen;
    public float last_time_action_time;

    void LateUpdate()
    {
    }

    // Delegate for event management
    public delegate System.Collections.IEnumerator restart();

    public delegate void FastEvent(int gg);

    /// <summary>
    /// Wraps the index: `i` = 7 with 3 entries gives entry 1. An empty array makes the modulo
    /// throw, and a negative `i` gives a negative index.
    /// </summary>
    public void Super_info(int i)
    {
        this.info = super_info[i % super_info.Length];
    }

    /// <summary>
    /// Hides every object, shows one at random, and hides them all again 1.5 s later. Each call
    /// queues its own `superafter`, so a pending one from an earlier call can hide a newer pick
    /// early.
    /// </summary>
    public void Super_obj(int i)
    {
        foreach (GameObject go in super_obj)
        {
            go.SetActive(false);
        }
        int pick = UnityEngine.Random.Range(0, super_obj.Length);
        super_obj[pick].SetActive(true);
        Invoke(("superafter"), 1.5f);
    }

    public void superafter()
    {
        foreach (GameObject go in super_obj)
        {
            go.SetActive(false);
        }
    }

    // At the touch
    public virtual void On_TouchUp(Gesture gesture)
    {
        hitscreen = false;
        PickObj = null;
    }

    public virtual void On_DragStart(Gesture gesture)
    {
    }

    /// <summary>
    /// Active only when `Drag_always` is set and the match is running. It turns the swipe direction
    /// name into one of four flags; the diagonals count as horizontal, so DownRight sets
    /// `drag_right`. Every drag callback queues one more `after_drag`.
    /// </summary>
    public virtual void On_Drag(Gesture gesture)
    {
        if (Drag_always == false)
        {
            return;
        }
        if (isfinish) { return; }

        Debug.Log(gesture.swipe.ToString());
        if (gesture.swipe.ToString() == "Left") { drag_left = true; }
        else if (gesture.swipe.ToString() == "Right") { drag_right = true; }
        else if (gesture.swipe.ToString() == "Up") { drag_up = true; }
        else if (gesture.swipe.ToString() == "Down") { drag_down = true; }
        else if (gesture.swipe.ToString() == "DownRight") { drag_right = true; }
        else if (gesture.swipe.ToString() == "DownLeft") { drag_left = true; }
        else if (gesture.swipe.ToString() == "UpLeft") { drag_left = true; }
        else if (gesture.swipe.ToString() == "UpRight") { drag_right = true; }

        // Reset suivant le test
        Invoke(("after_drag"), 0.5f);
    }

    /// <summary>
    /// The drag angle is stored even for short swipes. A swipe shorter than 150 stops here, so it
    /// sets no flag and leaves `Drag_vector` unchanged. A longer one sets its flags for 0.1 s.
    /// </summary>
    public virtual void On_DragEnd(Gesture gesture)
    {
        if (isfinish) { return; }
        drag_float = gesture.GetSwipeOrDragAngle();
        if (gesture.swipeLength < 150) { return; }
        Drag_vector = Vector2.zero;
        Debug.Log(string.Empty + gesture.swipe.ToString());
        if (gesture.swipe.ToString() == "Left") { drag_left = true; }
        else if (gesture.swipe.ToString() == "Right") { drag_right = true; }
        else if (gesture.swipe.ToString() == "Up") { drag_up = true; }
        else if (gesture.swipe.ToString() == "Down") { drag_down = true; }
        else if (gesture.swipe.ToString() == "DownRight") { drag_right = true; }
        else if (gesture.swipe.ToString() == "DownLeft") { drag_left = true; }
        else if (gesture.swipe.ToString() == "UpLeft") { drag_left = true; }
        else if (gesture.swipe.ToString() == "UpRight") { drag_right = true; }

        // Reset suivant le test
        Invoke(("after_drag"), 0.1f);
    }

    /// <summary>
    /// Virtual. It is the only place shown that clears the four direction flags.
    /// </summary>
    public virtual void after_drag()
    {
        drag_left = false;
        drag_right = false;
        drag_up = false;
        drag_down = false;
    }


    public void invo_quit()
    {
        // Adds one to the current level's entry in GameManager.
        GameManager.me.lvl[GameManager.me.inlevel]++;
    }

    /// <summary>
    /// `groundready` works as a 1.75 s cooldown: repeated calls within that time return at once.
    /// The explosion spawns at this object's position and is destroyed after 5 s.
    /// </summary>
    public void hit_ground()
    {
        if (groundready)
        {
            return;
        }
        Sonman.me.son_push_bonus.Play();
        groundready = true;
        GameObject Explo = Instantiate(me.explosion, this.transform.position, Quaternion.identity);
        Destroy(Explo, 5);
        Invoke("after_ground", 1.75f);
    }
    public void after_ground()
    {
        groundready = false;
    }

    /// <summary>
    /// Ends the match through `finish` first, then fills `img`.
    /// </summary>
    public void hit_player()
    {
        Sonman.me.son_take_bonus.Play();
        finish("easy Hit player");
        img.fillAmount = 1;
    }
    public void addscore()
    {
        me.score++;
    }

    public void back_in_pose()
    {
        gopos = null;
        can_move = true;
    }

    /// <summary>
    /// Restores the pose captured in OnRestart; before OnRestart runs, these fields still hold
    /// their defaults.
    /// </summary>
    public void Resest_Camera()
    {
        Camera.main.transform.position = cam_start_pos;
        Camera.main.transform.rotation = cam_start_rot;
        camera_look_here = null;
    }
    private Vector3 cam_start_pos;
    private Quaternion cam_start_rot;

    [HeaderAttribute("Camera")]
    public GameObject camera_look_here;
    public GameObject cam;
    public int look_here = 0;
    public float Cam_fov;
    public float Cam_Speed;
    public GameObject pos_out;
    public bool is_on = false;


    [HeaderAttribute("----------DRAG SYSTEM---------")]
    public Transform hit_pos;
    public LayerMask layer_ground;
    public LayerMask layer_other;
    public bool Drag_always = false;
    public bool hitscreen;

    public bool drag_left;
    public bool drag_right;
    public bool drag_up;
    public bool drag_down;
    public bool drag_end;

    public Vector2 gesture_position;
    public Vector2 gesture_position_delta;

    public Vector2 Drag_vector;
    public float drag_float;
    public GameObject Drag_Obj;
    public Collider2D Drag_Zone;

    public bool shoot_ready = false;
    public GameObject bot_cow;
    public GameObject bouton_shoot;
    public GameObject gopos = null;
    public bool can_move = true;

    public Use Last_Use;

    public static event FastEvent onatk;
    public static event FastEvent ondef;
    public static event FastEvent onboost;
    public static event FastEvent onbot;

    public Text txt_info;
    [HeaderAttribute("INFO")]
    public string info = "Ready";

    [HeaderAttribute("position")]
    public GameObject[] obj_bonus;
    public GameObject[] bonus;
    public GameObject Grenade;
    public GameObject explosion;
    public ParticleSystem[] Particule_One;

    //hit_ground
    public bool groundready = false;

    public Image img;

    public Collider Hitme;

    /// <summary>
    /// Indexed by pad number in `inpout`, `refresh_input` and `Create_Perso`, and by boss count in
    /// `Create_Boss`.
    /// </summary>
    public List<control> inpot = new List<control>();

    public List<Team> team = new List<Team>();

    public List<info> all_info = new List<info>();
    public float dps;
    public int total_dmg = 0;
    [HideInInspector]
    public float last_dmg;

    /// <summary>
    /// The event fires only once the coroutine is stepped, so it has to be started with
    /// StartCoroutine; calling the method alone raises nothing. The same holds for dodef, doboost
    /// and dobot.
    /// </summary>
    public IEnumerator doatk(int gg)
    {
        if (onatk != null) onatk(gg);
        yield return new WaitForSeconds(0);
    }

    public IEnumerator dodef(int gg)
    {
        if (ondef != null) ondef(gg);
        yield return new WaitForSeconds(0);
    }

    public IEnumerator doboost(int gg)
    {
        if (onboost != null) onboost(gg);
        yield return new WaitForSeconds(0);
    }

    public IEnumerator dobot(int gg)
    {
        if (onbot != null) onbot(gg);
        yield return new WaitForSeconds(0);
    }


    public bool send_hit = true;
    public void bot_dead()
    {
        if (isfinish) { return; }
        // Adds a random 88 to 120 points, because the int `Range` excludes 121. A new bot follows
        // 3 s later when Repop is on.
        score += UnityEngine.Random.Range(88, 121);
        if (Repop)
        {
            Invoke("create_bot", 3f);
        }
    }

    public void take_bonus()
    {
    }
    /// <summary>
    /// Copies the pad's score and its `info`'s life to the UI; `txtscore`, `slid_life` and `inf`
    /// must be assigned.
    /// </summary>
    public void refresh_input(int iam)
    {
        Text a = inpot[iam].txtscore;
        int bb = inpot[iam].score;
        a.text = bb.ToString();
        inpot[iam].slid_life.value = inpot[iam].inf.life;
    }



    /// <summary>
    /// Reads pad `iam` through Input Manager names built with a suffix, so pad 2 reads "L_XAxis_2".
    /// Every such name must be defined, or Unity throws. The shoulder names have no underscore
    /// ("big_L2").
    /// </summary>
    public void inpout(int iam)
    {
        inpot[iam].h = Input.GetAxisRaw("L_XAxis_" + iam);
        inpot[iam].v = Input.GetAxisRaw("L_YAxis_" + iam);

        inpot[iam].h2 = Input.GetAxisRaw("R_XAxis_" + iam);
        inpot[iam].v2 = Input.GetAxisRaw("R_YAxis_" + iam);

        inpot[iam].trigger_R = (Input.GetAxisRaw("TriggersR_" + iam));
        inpot[iam].trigger_L = (Input.GetAxisRaw("TriggersL_" + iam));

        inpot[iam].bta = Input.GetButton("A_" + iam);
        inpot[iam].btb = Input.GetButton("B_" + iam);
        inpot[iam].btx = Input.GetButton("X_" + iam);
        inpot[iam].bty = Input.GetButton("Y_" + iam);

        inpot[iam].big_L = Input.GetButton("big_L" + iam);
        inpot[iam].big_R = Input.GetButton("big_R" + iam);
        inpot[iam].lsa = Input.GetButton("LB_" + iam);
        inpot[iam].rsa = Input.GetButton("RB_" + iam);
        inpot[iam].start = Input.GetButton("Start_" + iam);
        inpot[iam].back = Input.GetButton("Back_" + iam);

        inpot[iam].bt_down = "A_" + iam;
        // Pressing Start while this control's `play` is false spawns a character for the pad.
        if (Input.GetButton("Start_" + iam) && inpot[iam].play == false)
        {
            Create_Perso(iam);
        }
    }


    /// <summary>
    /// Returns the nearest object within 1000 units, or null when the list is empty or every object
    /// is farther away.
    /// </summary>
    public GameObject proche(List<GameObject> arrayPlayers, Vector3 pos)
    {
        GameObject closestBombPlayer = null;
        float minimumDistance = 1000;

        foreach (GameObject player in arrayPlayers)
        {
            float distance = Vector3.Distance(player.transform.position, pos);
            if (distance < minimumDistance)
            {
                minimumDistance = distance;
                closestBombPlayer = player;
            }
        }
        return closestBombPlayer;
    }

    public GameObject proche_forward(List<GameObject> arrayPlayers, Transform pos)
    {
        GameObject closestBombPlayer = null;
        float minimumDistance = 1000;

        foreach (GameObject player in arrayPlayers)
        {
            // `posd` runs from the candidate to `pos`, so an angle above 90° means the candidate
            // is in front of `pos`. With `pos` facing +z and a candidate at z = 10, `posd` is (0,
            // 0, -10) and the angle is 180°. Candidates must also be more than 3 and less than
            // 1000 units away.
            Vector3 posd = (pos.position - player.transform.position);

            float angle = Vector3.Angle(pos.forward, posd);
            float distance = posd.magnitude;

            if (Mathf.Abs(angle) > 90 && distance < minimumDistance && distance > 3)
            {
                minimumDistance = distance;
                closestBombPlayer = player;
            }
        }
        return closestBombPlayer;
    }

    public GameObject loin(List<GameObject> arrayPlayers, Vector3 pos)
    {
        GameObject farthest = null;
        // Starts at -1000, so any non-empty list returns an object; an empty list returns null.
        float maximumDistance = -1000;
        foreach (GameObject player in arrayPlayers)
        {
            float distance = Vector3.Distance(player.transform.position, pos);

            if (distance > maximumDistance)
            {
                maximumDistance = distance;
                farthest = player;
            }
        }
        return farthest;
    }



    public Vector3 hit_the_ground(GameObject obj)
    {
        RaycastHit hit;
        Vector3 posH = obj.transform.position;
        // The mask is every layer except the object's own; for layer 8, every bit but bit 8 is
        // set. This keeps the ray from hitting the object itself.
        int layermasque = 1 << obj.layer;
        layermasque = ~layermasque;
        // Casts 100 units along the object's own down axis. With no hit, the object's position is
        // returned unchanged.
        if (Physics.Raycast(obj.transform.position, -obj.transform.up, out hit, 100, layermasque))
        {
            posH = hit.point;
        }
        else
        {
        }
        return posH;
    }

    /// <summary>
    /// Each axis is drawn on its own between the min and max of the bounds, both ends included for
    /// floats.
    /// </summary>
    public Vector3 random_pos_in_box(Bounds bb)
    {
        float x = UnityEngine.Random.Range(bb.min.x, bb.max.x);
        float y = UnityEngine.Random.Range(bb.min.y, bb.max.y);
        float z = UnityEngine.Random.Range(bb.min.z, bb.max.z);
        return new Vector3(x, y, z);
    }
    public List<dps_class> dps_list = new List<dps_class>();

    /// <summary>
    /// Floors the damage (12.7 becomes 12), stores it with a timestamp for calcul_dps, adds it to
    /// the running total, and returns the floored value.
    /// </summary>
    public float Calcul_dmg(float dmg)
    {
        dmg = Mathf.Floor(dmg);
        last_dmg = dmg;
        dps_class entry = new dps_class();
        entry.timed = Time.time;
        entry.dmg = dmg;
        dps_list.Add(entry);
        total_dmg += (int)dmg;
        return dmg;
    }

    /// <summary>
    /// Sums every sample from the last second. At `Time.time` 10.5 the cutoff is 9.5, so a sample
    /// of 5 at 9.4 is skipped, one of 7 at 10.2 counts, and dps becomes 7. The whole list is
    /// scanned each frame; with no samples, `dps` keeps its last value.
    /// </summary>
    public void calcul_dps()
    {
        float dmgti = 0;
        if (dps_list.Count == 0)
        {
            return;
        }
        foreach (var item in dps_list)
        {
            if (item.timed >= Time.time - 1)
            {
                dmgti += item.dmg;
            }
        }
        dps = Mathf.Floor(dmgti);

        if (Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
        }
    }

    /// <summary>
    /// The enum name is the tag name, so every Tagg value used here must exist as a tag in the
    /// project.
    /// </summary>
    public GameObject[] getpos(Tagg tagg)
    {
        return GameObject.FindGameObjectsWithTag(tagg.ToString());
    }
}
