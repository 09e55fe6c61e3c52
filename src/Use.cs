/*
 * Runs a configurable list of game effects when the object is triggered, drawing on shared
 * singletons (GameManager.me, easy.me, invo.me, Sonman.me, ChangeLook.me). Triggers are
 * auto_start, pointer release, a matching 3D trigger or collision, destruction of the object, or
 * another Use chaining into it. hitme arms the component through ready_to_active and, unless
 * onhit_by_player is set, schedules after_hit after `after` seconds; the physics callbacks call
 * after_hit only while it is armed. after_hit first checks the money and gem costs (computed by
 * rstat), then applies each configured effect, and leaves scene loading and destruction to the
 * end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using System.Linq;

public class Use : MonoBehaviour,IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler, IBeginDragHandler
{

    private List<MonoBehaviour> mono_all;

    Basic_anim basic;

    //Onwork
    public Work Onwork;
    [SerializeField]
    public enum Work
    {
        All,
        OnClick,
        OnColliderEnter,
        OnColliderStay,
        OncolliderExit,
        OnTriggerEnter ,
        OnTriggerStay,
        OnTriggerExit,
        OnColliderEnter2D,
        OnColliderStay2D,
        OncolliderExit2D,
        OnTriggerEnter2D,
        OnTriggerStay2D,
        OnTriggerExit2D,

    }
    /// <summary>
    /// The enum name is passed as a string to EventManager.TriggerEvent, so renaming a member
    /// changes which listeners fire.
    /// </summary>
    public Sevent sevent;
    [SerializeField]
    public enum Sevent
    {
        Nothing,
        hit,
        atk,
        def,
        super,
        action,
        ready,
        heal,
        dead,
    }

    public UnityEvent action;
    private Button bt;
    private Collider col;
    private Collider2D col2D;

    [Header("START")]
    public bool onhit_by_player;
    public bool ready_to_active;
    public bool auto_start;
    public bool one_use;
    public bool Active_On_Destroy;
    public bool Active_On_End;
    /// <summary>
    /// Read by after_hit: 0 disarms for good, -1 leaves the component armed, and any other value
    /// disarms it and schedules reactive after that many seconds.
    /// </summary>
    public float reactive_after;
    public bool destroythis;
    public int Active_OnDistance;
    public Use use;
    public int iam;

    [Header("SCENE")]
    public GameObject Insta;
    public Vector3 instant_offset;
    public float Insta_destroy_after = 5f;
    public bool set_parent;
    public GameObject Insta_forever;
    public float destroy = -1;
    public int particule = -1;
    public float hide_me;

    public string scene;
    public int send_int = -1;
    public string info;
    public GameObject send_Obj;
    public string send;
    public string broad;
    public string send_string;
    public Vector2 addscore;
    public bool combo;
    public bool finish;
    public float after;

    [Header("Sound")]
    public Sonnore son_fast;
    public bool son_clik;
    public bool son_win;
    public bool son_los;
    public float Musique;
    public AudioSource son;
    public AudioClip clip;

    [Header("Move")]
    public bool Replace_random;
    public bool Replace_by_lvl;
    public Transform Move_Here;
    [Header("Bonus")]
    public int loot = -1;
    public int perso_level_up;

    public int lvl_up_ilvl;
    public int fake_loot;
    public bool destroy_look;
    public bool money_boost;
    public bool You_Win;
    public Bonus bonus;
    public bool you_can_look_me = true;
    public int SkinMe = -1;
    public bool can_send_hit = true;

    /// <summary>
    /// Signed deltas added to the current character (perso_*) and car (car_*) stats on each
    /// after_hit; after_hit clamps the results.
    /// </summary>
    [System.Serializable]
    public class Bonus
    {
        public int perso_atk;
        public int perso_def;
        public int perso_speed;
        public int perso_nitro;
        public int perso_level;
        public int perso_best;
        public int car_atk;
        public int car_def;
        public int car_speed;
        public int car_nitro;
        public int car_level;
        public int car_best;
    }

    [Header("Player")]
    public Animator meca;
    public string mecaplay;
    public string mecabool;
    public GameObject gopos;
    public bool gotit;
    public bool destroy_gopos;
    public GameObject[] Obj_Set_Active;
    public float Obj_Reactive_after;
    public bool Save_Game;

    public Stat life;
    public int pow;

    public Stat money_cost;
    public float gemme_cost;
    public int weight;

    public string taghit = "Player";

    [Header("CAMERA")]
    public GameObject camera_look_here;
    public bool Resest_Camera;
    public bool Look_Camera;

    [Header("Collide2D")]
    public string send_collider;
    public bool Send_Missile;

    public MonoBehaviour mono;

    GameObject[] place;
    public int fake_nombre;

    /// <summary>
    /// Selects how rstat computes an amount; after_hit uses it for money_cost and life.
    /// </summary>
    [SerializeField]
    public enum Stat
    {
        Nothing,
        rand,
        hit,
        bonus,
        boss,
        dixpourcentlife,
    }

    [Header("Global_Event")]
     public bool Gclick;
    public float last_stat;

    [Header("Skill")]
    public Sprite spr;
    public string Play_Action;
    public bool ready;
    public bool can_move = true;
    public string Send_Message_2D_Enter;
    public int Send_Message_integral;

    public bool Active_Collision;
    /// <summary>
    /// Caches the colliders first, because the trigger callbacks return early when the matching
    /// collider is missing.
    /// </summary>
    void Start()
    {
        col = gameObject.GetComponent<Collider>();
        col2D = gameObject.GetComponent<Collider2D>();

        if (onhit_by_player && gameObject.GetComponent<Collider>() != null)
        {
            bt = gameObject.GetComponent<Button>();
        }

        if (auto_start)
        {
            hitme();
        }
    }

    /// <summary>
    /// Fires the effects on destruction only while easy.me exists and the game has not finished.
    /// </summary>
    void OnDestroy()
    {
        if (easy.me != null)
        {
            if (!easy.me.isfinish && Active_On_Destroy)
            {
                after_hit();
            }
        }
    }

    /// <summary>
    /// The bool argument is ignored; after_hit runs only when this GameObject is named "dead".
    /// </summary>
    public void Set_dead(bool b)
    {
        if (name == "dead")
        {
            after_hit();
            Debug.Log("Use on Dead");
        }
    }

    void Deasctive_Update()
    {

        if (Active_On_End)
        {
            if (easy.me.isfinish)
            {
                after_hit();
            }
        }
        if (Play_Action != string.Empty)
        {
            if (meca!=null)
            {
                int stateHash = meca.GetCurrentAnimatorStateInfo(0).shortNameHash;
                if (stateHash == Animator.StringToHash(Play_Action))
                {
                    if (!ready)
                    {
                        after_hit();
                        ready = true;
                    }
                }
                else
                {
                    ready = false;
                }
            }
        }

        if (easy.me != null)
        {
            if (!easy.me.isfinish)
            {
                if (easy.me.iam != null)
                {
                    if (Active_OnDistance != 0)
                    {
                        if (Vector3.Distance(transform.position, easy.me.iam.transform.position) > Active_OnDistance)
                        {
                            after_hit();

                        }
                    }
                }
            }
        }

        if (rstat(money_cost) >= GameManager.me.money &&  GameManager.me.gemme >= gemme_cost)
        {
            if (bt != null)
            {
                bt.interactable = false;
            }
        }
        else
        {
            if (bt != null)
            {
                bt.interactable = true;
            }
        }
    }

    /// <summary>
    /// With onhit_by_player set this only arms the component, so a later trigger or collision has
    /// to call after_hit.
    /// </summary>
    public void hitme()
    {
        ready_to_active = true;
        if (!onhit_by_player)
        {
            Invoke("after_hit", after);
        }
    }

    public void takedmg()
    {

    }

    public void Set_iam(int i)
    {
        iam = i;
    }

    public void IgotMoney()
    {
        easy.me.info = "No Money";
    }

    public void reactive()
    {
        ready_to_active = true;
    }

    public void after_hit()
    {

        Debug.Log("TRY USE"+name);

        // Either shortfall sets easy.me.info to "No Money" and aborts before any effect; the costs
        // are deducted further down.
        if (rstat(money_cost) > GameManager.me.money)
        {
            IgotMoney();
            return;
        }
        if (gemme_cost > GameManager.me.gemme)
        {
            IgotMoney();
            return;
        }

        // The inspector UnityEvent fires before any of the built-in effects below.
        action.Invoke();
        if (easy.me != null)
        {
            easy.me.send_hit = can_send_hit;
            easy.me.can_move = can_move;
        }

        if (reactive_after!=-1)
        {
            ready_to_active = false;
        }

        if (reactive_after!=0)
        {
            Invoke("reactive", reactive_after);
        }
        if (info != string.Empty)
        {
            easy.me.info = info;
        }

        if (son_fast !=Sonnore.nothing)
        {
            Sonman.me.play_sound(son_fast, transform.position);
        }

        // Reuses an existing AudioSource or adds one, so repeated uses never stack extra sources;
        // son may also be assigned in the inspector without a clip.
        if (clip != null)
        {
           
            if (gameObject.GetComponent<AudioSource>() == null)
            {
                son = gameObject.AddComponent<AudioSource>();
            }
            else
            {
                son = GetComponent<AudioSource>();
            }
            son.clip = clip;
        }
        if (son != null)
        {
            son.pitch = Random.Range(0.9f, 1.1f);
            son.volume = Random.Range(0.6f, 0.8f);
            if (!son.isPlaying)
            {
                son.Play();
            }
        }

        if (mono != null)
        {
            mono.enabled = true;
        }

        if (Save_Game)
        {
            GameManager.me.StartCoroutine("saveProgress");
        }

        if (Resest_Camera)
        {
            easy.me.Resest_Camera();
        }
        if (send != string.Empty)
        {
            send_Obj.SendMessage(string.Empty + send, SendMessageOptions.DontRequireReceiver);
        }
        // Broadcasts to every object under send_Obj's root. The payload is send_string if it is
        // non-empty, otherwise send_int if it is not -1, otherwise no argument.
        if (broad != string.Empty)
        {
            if (send_string != string.Empty)
            {
                send_Obj.transform.root.BroadcastMessage(string.Empty + broad, send_string, SendMessageOptions.DontRequireReceiver);
            }
            else if (send_int!=-1)
            {
                send_Obj.transform.root.BroadcastMessage(string.Empty + broad, send_int, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                send_Obj.transform.root.BroadcastMessage(string.Empty + broad, SendMessageOptions.DontRequireReceiver);
            }
        }

        if (Gclick)
        {
            easy.me.OnClick();
        }
        if (particule!=-1)
        {
            easy.me.Draw_Particule(transform, particule);
        }
        if (Insta != null)
        {
                GameObject go = Instantiate(Insta, transform.position + instant_offset, transform.rotation);
                if (set_parent)
                {
                    go.transform.parent = transform;
                }
                Destroy(go, Insta_destroy_after);
        }
        if (Insta_forever != null)
        {
            GameObject go = Instantiate(Insta_forever, transform.position + instant_offset, transform.rotation);
            if (set_parent)
            {
                go.transform.parent = transform;
            }
        }
        if (Musique==1)
        {
            GameManager.me.option_sound(true);
        }
        if (Musique == 2)
        {
            GameManager.me.option_sound(false);
        }
        // Adds a random amount between addscore.x and addscore.y, truncated to int and multiplied
        // by the combo, with a combo of 0 counted as 1. Example: a roll of 14.7 with combo 3 gives
        // 14 × 3 = 42.
        if (addscore != Vector2.zero)
        {
            int c = easy.me.combo;
            int p = (int)Random.Range(addscore.x, addscore.y);
            if (easy.me.combo == 0)
            {
                c = 1;
            }
            easy.me.score += p * c;
        }

        // money_boost reads ilvl after lvl_up_ilvl has been added, so it pays out the raised
        // level: ilvl 4 plus lvl_up_ilvl 1 adds 5 money.
        GameManager.me.ilvl += lvl_up_ilvl;
        GameManager.me.fakeloot += fake_loot;

        if (money_boost)
        {
            GameManager.me.money += GameManager.me.ilvl;
            invo.me.money += GameManager.me.ilvl;
        }

        if (sevent!=Sevent.Nothing)
        {
            EventManager.TriggerEvent(sevent.ToString());
        }

        
        // iam selects the character. Out-of-range indices skip the bonus, and each stat stays
        // within 0..100.
        if (GameManager.me.perso.Count != 0)
        {
            if (iam < GameManager.me.perso.Count)
            {
                GameManager.me.perso[iam].atk = Mathf.Clamp(GameManager.me.perso[iam].atk + bonus.perso_atk, 0, 100);
                GameManager.me.perso[iam].def = Mathf.Clamp(GameManager.me.perso[iam].def + bonus.perso_def, 0, 100);
                GameManager.me.perso[iam].speed = Mathf.Clamp(GameManager.me.perso[iam].speed + bonus.perso_speed, 0, 100);
                GameManager.me.perso[iam].nitro = Mathf.Clamp(GameManager.me.perso[iam].nitro + bonus.perso_nitro, 0, 100);
                GameManager.me.perso[iam].level = Mathf.Clamp(GameManager.me.perso[iam].level + bonus.perso_level, 0, 100);
                GameManager.me.perso[iam].best = Mathf.Clamp(GameManager.me.perso[iam].best + bonus.perso_best, 0, 100);
            }
        }

        // Car stats go to the car at GameManager.me.incar and are held to 0..10.
        if (GameManager.me.car.Count != 0)
        {
            int incar = GameManager.me.incar;

            GameManager.me.car[incar].atk = Mathf.Clamp(GameManager.me.car[incar].atk + bonus.car_atk, 0, 10);
            GameManager.me.car[incar].def = Mathf.Clamp(GameManager.me.car[incar].def + bonus.car_def, 0, 10);
            GameManager.me.car[incar].speed = Mathf.Clamp(GameManager.me.car[incar].speed + bonus.car_speed, 0, 10);
            GameManager.me.car[incar].nitro = Mathf.Clamp(GameManager.me.car[incar].nitro + bonus.car_nitro, 0, 10);
            GameManager.me.car[incar].level = Mathf.Clamp(GameManager.me.car[incar].level + bonus.car_level, 0, 10);
            GameManager.me.car[incar].best = Mathf.Clamp(GameManager.me.car[incar].best + bonus.car_best, 0, 10);
        }

        // The combo rises after the score is added, so this use's score uses the previous combo.
        if (combo)
        {
            if (easy.me !=null)
            {
                easy.me.combo++;
            }
        }
      
        if (camera_look_here!=null)
        {
            easy.me.camera_look_here = camera_look_here;
        }
        // Requires camera_look_here: after clearing the follow target, the main camera is snapped
        // straight to that object's pose.
        if (destroy_look)
        {
            easy.me.camera_look_here = null;
            Camera.main.transform.position = camera_look_here.transform.position;
            Camera.main.transform.rotation = camera_look_here.transform.rotation;
        }
        if (destroy_gopos)
        {
            easy.me.gopos = null;
        }


        if (finish)
        {
            easy.me.finish("Use Finish");
        }


        if (son_clik)
        {
            Sonman.me.sound_click();
        }
        // Schedules the other Use's after_hit with that Use's own delay. This skips its
        // ready_to_active check and its cost checks are run then.
        if (use != null)
        {
            use.Invoke("after_hit",use.after);
        }
            


        if (gopos != null)
        {
            easy.me.gopos = gopos;
        }

        if (loot != -1)
        {
            invo.me.drop_loot();
        }

        // The NavMeshAgent on the player is disabled during the teleport so the agent does not
        // override the direct position change, then it is enabled again.
        if (Move_Here != null)
        {
            if (easy.me.iam!=null)
            {
                NavMeshAgent nav = null;
                if (easy.me.iam.GetComponent<NavMeshAgent>() != null)
                {
                    nav = easy.me.iam.GetComponent<NavMeshAgent>();
                    nav.enabled = false;
                }
                easy.me.iam.transform.position = Move_Here.transform.position;
                easy.me.iam.transform.rotation = Move_Here.transform.rotation;
                if (nav != null)
                {
                    nav.enabled = true;
                }
            }
        }

        if (Look_Camera)
        {
            transform.LookAt(Camera.main.gameObject.transform.position);
        }
        if (meca != null)
        {
            if (mecaplay!=string.Empty)
            {
                meca.Play("Base Layer." + mecaplay);
            }
            if (mecabool != string.Empty)
            {
                meca.SetBool(mecabool,true);
            }
        }

        // Each listed object flips its active state. Reactive, a different method from lowercase
        // reactive, flips them back after Obj_Reactive_after; CancelInvoke keeps only one
        // flip-back pending.
        if (Obj_Set_Active.Length!=0)
        {
            foreach (GameObject a in Obj_Set_Active)
                a.SetActive(!a.activeInHierarchy);
            if (Obj_Reactive_after!=0)
            {
                CancelInvoke("Reactive");
                Invoke("Reactive", Obj_Reactive_after);
            }
          
        }
        // Collects every MonoBehaviour on this object and its children, this one included, and
        // hide_me_after enables them all after hide_me seconds.
        if (hide_me > 0)
        {
            mono_all = (GetComponentsInChildren<MonoBehaviour>()).ToList<MonoBehaviour>();
            Invoke("hide_me_after", hide_me);
        }

        GameManager.me.pow += pow;
        GameManager.me.life += rstat(life);
        // Money and gems are deducted here and floored at 0; money is capped at 1e21 before the
        // cast to int.
        GameManager.me.money = (int)Mathf.Clamp(GameManager.me.money - rstat(money_cost),0f,1e21f);
        GameManager.me.gemme = (int)Mathf.Clamp(GameManager.me.gemme - gemme_cost, 0f, Mathf.Infinity);

        // SkinMe: 0 or more applies that mask index, -2 recalculates weight, -1 does nothing.
        if (SkinMe>=0)
        {
            ChangeLook.me.set_mask(SkinMe);
        }
        if (SkinMe == -2)
        {
            ChangeLook.me.cacul_poids();
        }

        if (weight != 0)
        {
            ChangeLook.me.addpoids(weight);
        }

        if (Send_Missile)
        {
            // Sweeps a circle of radius 20 upward with no distance given and sends "atk" to every
            // 2D collider it touches.
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 20, Vector2.up);
            for (int i = 0; i < hits.Length; i++)
            {
                hits[i].collider.gameObject.transform.gameObject.SendMessage("atk", SendMessageOptions.DontRequireReceiver);
            }
        }

            if (You_Win)
            {
                easy.me.youwin = true;
        } 

        // Moves the root to the Respawn-tagged object at (inlevel + fake_nombre) mod count.
        // Example: 4 spawns, inlevel 6, fake_nombre 1 gives index 3. At least one Respawn object
        // must exist.
        if (Replace_by_lvl)
        {
            place = GameObject.FindGameObjectsWithTag("Respawn");

            transform.root.position = place[(GameManager.me.inlevel+fake_nombre) % place.Length].transform.position;
            transform.root.rotation = place[(GameManager.me.inlevel + fake_nombre) % place.Length].transform.rotation;
        }

        if (Replace_random)
        {
            place = GameObject.FindGameObjectsWithTag("Respawn");

            int rand = Random.Range(0, place.Length);

            transform.root.position = place[rand].transform.position;
            transform.root.rotation = place[rand].transform.rotation;
        }

        // The current scene name is stored in lastscene before the new scene loads.
        if (scene != string.Empty)
        {
            GameManager.me.lastscene = SceneManager.GetActiveScene().name;

            SceneManager.LoadScene(scene);
        }

        // -1 keeps the object; any other value destroys the whole GameObject after that many
        // seconds.
        if (destroy != -1)
        {

            Destroy(gameObject,destroy);
        }

        if (destroythis)
        {
            // Removes only this component, so the GameObject and its other components stay.
            Destroy(this);
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (col == null)
        {
            return;
        }
        if (gotit)
        {
            return;
        }
    }

    public void hide_me_after()
    {
        foreach (MonoBehaviour m in mono_all)
        {
            m.enabled = true;
        }
    }

    /// <summary>
    /// Needs a 3D collider on this object. A tag match first sends Send_Message_2D_Enter to the
    /// other object, then runs the effects only if the component is armed.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("USE OnTriggerEnter " + CompareTag(taghit));
        if (col == null)
        {
            return;
        }

        if (other.CompareTag(taghit) )
        {
            if (Send_Message_2D_Enter!=string.Empty)
            {
                other.gameObject.SendMessage(string.Empty + Send_Message_2D_Enter, SendMessageOptions.DontRequireReceiver);
            }
            if (ready_to_active)
            {
                after_hit();
            }
        }
    }

    public void Reactive()
    {
        foreach (GameObject a in Obj_Set_Active)
            a.SetActive(!a.activeInHierarchy);
    }

    /// <summary>
    /// This 2D path only sends the message to the other object and never calls after_hit; gotit
    /// blocks it.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (col2D == null)
        {
            return;
        }

        if (gotit)
        {
            return;
        }

        if (other.tag == taghit)
        {
            if (Send_Message_2D_Enter != string.Empty)
            {
                other.gameObject.SendMessage(string.Empty + Send_Message_2D_Enter, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Stores the collided object as send_Obj, so the send and broad messages in after_hit go to
    /// whatever was hit.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (!Active_Collision)
        {
            return;
        }
        Debug.Log(" USe OnCollisionEnter");
        if (collision.gameObject.tag == taghit)
        {
            send_Obj = collision.gameObject;
            if (ready_to_active)
            {
                after_hit();
            }
        }
    }

    /// <summary>
    /// Pointer release triggers hitme unless a Button on this object is non-interactable.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (gameObject.GetComponent<Button>() == null || gameObject.GetComponent<Button>().IsInteractable())
        {
            hitme();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void Check()
    {
    }

    /// <summary>
    /// Returns an amount for the chosen Stat, reading GameManager state, and records it in
    /// last_stat. Nothing and boss yield 0, and rand yields an integer from 250 to 499.
    /// </summary>
    public float rstat(Stat st)
    {
        float value = 0;
        if (st == Stat.Nothing)
        {

        }
        else if (st == Stat.rand)
        {
            value = Random.Range(250, 500);
        }
        else if (st == Stat.hit)
        {
            // id is the digit count of inlevel, and the result is (inlevel+1)×(id+1)×10 − def,
            // reduced by a further 100..249 when positive. Example: inlevel 12 and def 100 give
            // 13×3×10 − 100 = 290, minus a roll of 150, which is 140. The result can go negative.
            int complexiter = GameManager.me.inlevel;

            int id = 1;
            while (complexiter >= 10)
            {
                complexiter = complexiter / 10;
                id++;
            }
            value -= GameManager.me.def - (GameManager.me.inlevel + 1) * (id + 1) * 10;
            if (value > 0)
            {
                value -= Random.Range(100, 250);
            }
        }

        else if (st == Stat.bonus)
        {
            // id is 1 plus the number of times life can be divided by 500 while still at least
            // 500: life 1200 becomes 2.4 after one division, so id is 2. Result: (ilvl+1)×r1 +
            // id×r2 with r in 25..49. Example: ilvl 3, r1 30, r2 40 gives 120 + 80 = 200.
            float complexiter = GameManager.me.life;

            int id = 1;
            while (complexiter >= 500)
            {
                complexiter = complexiter / 500;
                id++;
            }
            value = ((GameManager.me.ilvl+1) * Random.Range(25, 50)) + (id * Random.Range(25, 50));

        }
        else if (st == Stat.boss)
        {
        }
        else if (st == Stat.dixpourcentlife)
        {
            // About a tenth of the current life.
            value = (GameManager.me.life/100)*10; 
        }

        last_stat = value;
        return value;
    }

}
