/*
 * Drives a menu scene: a carousel that previews one car, character or weapon at a time from
 * GameManager's lists, a grid of level buttons, purchase and stat-boost actions, and scene
 * loading. The buy_car, buy_perso and buy_weapon flags choose which list page indexes into. Gauche
 * and Droite step page with wraparound, copy it into GameManager's selected index and rebuild the
 * preview through Change_Item. Start seeds the selection, counts pages and only sets ready after a
 * short delay, and ready gates paging. Update keeps the start, buy and in-app buttons matched to
 * ownership of the current page, and OnDestroy drops any selection that isn't owned.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{

    /// <summary>
    /// Boost logs the value cast to int, so declaration order matters: atk is 0 and life is 5.
    /// </summary>
    [SerializeField]
    public enum Boost_type { atk, def, speed, nitro, level, life}

    /// <summary>
    /// return_money_type handles only money and gemme; the other members change nothing.
    /// </summary>
    [SerializeField]
    public enum Money_type { money, gemme, dollar, energie, life }
    public Money_type Mtyp;

    /// <summary>
    /// When set, Change_Item puts this controller on the first Animator found in the preview.
    /// </summary>
    public RuntimeAnimatorController runtime;

    public bool menu_pre_select_level;
    /// <summary>
    /// Paging is accepted only while true; Start sets it after 0.4 s, and each page turn clears it
    /// until be_ready runs.
    /// </summary>
    public bool ready;
    public float next_time;
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened Menu.
    /// </summary>
    public static Menu me { get; private set; }

    public int type;
    /// <summary>
    /// Scene name loaded by Golevel and by the Select_Team branch of GolevelNumber.
    /// </summary>
    public string Level;
    /// <summary>
    /// Index into the list chosen by the buy flags; its inspector value is also the starting
    /// selection, because Start copies it into GameManager.
    /// </summary>
    public int page;
    /// <summary>
    /// Highest valid page, inclusive; with AutoCount_Page it becomes Count - 1 of the chosen list,
    /// e.g. 4 for five cars.
    /// </summary>
    public int pagecount;

    public bool create_menu;
    public bool create_item;
    public bool create_boost;
    public bool boost_perso;
    public bool boost_car;
    public bool boost_weapon;
    public bool AutoCount_Page;
    /// <summary>
    /// If several flags are set, the last one checked in each method decides the previewed model
    /// and ownership.
    /// </summary>
    public bool buy_perso, buy_car, buy_weapon;

    /// <summary>
    /// Prefab cloned once per grid cell; it needs a RectTransform, and an Image when Spr is not
    /// empty.
    /// </summary>
    public GameObject obj_bouton;
    /// <summary>
    /// Spawn position and rotation of the preview, and its scale when use_pose_scale is set.
    /// </summary>
    public Transform pose;
    public Vector3 Scale;
    /// <summary>
    /// Map is the parent of the grid buttons and is slid 12 units sideways on each page turn.
    /// </summary>
    public GameObject bt_droite, bt_gauche, bt_buy, bt_start, bt_inapp, Map;
    public Text txt_loading;

    /// <summary>
    /// Current preview instance, destroyed before each replacement.
    /// </summary>
    GameObject new_item;

    /// <summary>
    /// Overwritten by every Change_Item call, so the inspector value only matters before the first
    /// preview.
    /// </summary>
    public int Cost = 10000;
    public int Cost_boost = 10000;
    /// <summary>
    /// Boost stops raising a stat once it equals this value.
    /// </summary>
    public int max_boost = 10;
    /// <summary>
    /// Number of level buttons createGridMenu builds in Start.
    /// </summary>
    public int Create_lvl = 50;

    public bool add_auto_rotation = true;

    public bool UseTableLvl;
    public bool random_level;

    /// <summary>
    /// x is the largest and y the smallest local x that Update allows for Focus.
    /// </summary>
    public Vector2 fake_occlusion;

    public bool Select_Team;
    [Header("ITAIME")]
    public bool hide_component;
    public GameObject bt_Video;

    private EventManager _eventManager;
    public bool use_pose_scale;
    public GameObject Focus;

    /// <summary>
    /// Awake runs before any Start in the scene, so other scripts can use me from their own Start.
    /// </summary>
    private void Awake()
    {
        me = this;
    }

    public void save_and_pub()
    {
        // saveProgress is started on GameManager, so it keeps running after this menu object is
        // destroyed.
        GameManager.me.adz_cycle();
        GameManager.me.StartCoroutine("saveProgress");
    }

    /// <summary>
    /// An in-range selected index that points at an item not owned is reset to 0; indexes at or
    /// beyond the list length are left unchanged.
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("Secure_Menu");
        if (GameManager.me.incar < GameManager.me.car.Count && GameManager.me.car[GameManager.me.incar].igot == false) GameManager.me.incar = 0;
        if (GameManager.me.inperso < GameManager.me.perso.Count && GameManager.me.perso[GameManager.me.inperso].igot == false) GameManager.me.inperso = 0;
        if (GameManager.me.inweapon < GameManager.me.weapon.Count && GameManager.me.weapon[GameManager.me.inweapon].igot == false) GameManager.me.inweapon = 0;
    }

    /// <summary>
    /// Order matters: the selection and pagecount are set before Change_Item reads page, and ready
    /// is set only after the 0.4 s wait.
    /// </summary>
    IEnumerator Start()
    {
        if (buy_car) GameManager.me.incar = page;
        if (buy_perso) GameManager.me.inperso = page;
        if (buy_weapon) GameManager.me.inweapon = page;

        if (AutoCount_Page)
        {
            if (buy_car) pagecount = GameManager.me.car.Count-1;
            if (buy_perso) pagecount = GameManager.me.perso.Count-1;
            if (buy_weapon) pagecount = GameManager.me.weapon.Count-1;
        }
        if (create_item) Change_Item();

        if (create_menu)
        {
            // 2 x 1.75 buttons in 5 columns, starting at (-4, 1), numbered from 1.
            createGridMenu(2.0f, 1.75f, 5f, Create_lvl, -4f, 1f, 0f);
        }

        yield return new WaitForSeconds(0.4f);

        ready = true;
    }
    public void GoToThisLevel(string lvl)
    { 
        Loading();
        UnityEngine.SceneManagement.SceneManager.LoadScene(lvl);
    }

    public bool isloading;

    /// <summary>
    /// Every scene-loading path except the Select_Team branch of GolevelNumber calls this first.
    /// </summary>
    public void Loading()
    {
        isloading = true;
        if (txt_loading != null)
        {
            txt_loading.text = "Loading";
        }
        foreach (GameObject oneLoad in hide_oneLoad)
        {
            oneLoad.SetActive(false);
        }
    }

    /// <summary>
    /// The int is cast straight to Langue, and the Menu scene is reloaded so it is built again
    /// after the language changes.
    /// </summary>
    public void Set_Langue(int sel)
    {
        GameManager.me.lang = (Langue)sel;
        Loading();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Ownership of the previewed page, set by Change_Item and Buy.
    /// </summary>
    public bool igot;

    public List<Sprite> Spr;
    public List<GameObject> hide_oneLoad;

    /// <summary>
    /// Builds the preview for page from the chosen list's iampresent model, then turns the copy
    /// into a static showcase.
    /// </summary>
    public void Change_Item()
    {
        GameObject mod = null;

        igot=false;
        if (buy_car)
        {
            mod = GameManager.me.car[page].iampresent;
            igot = GameManager.me.car[page].igot;
        }

        if (buy_perso)
        {
            mod = GameManager.me.perso[page].iampresent;
            igot = GameManager.me.perso[page].igot;
        }

        if (buy_weapon)
        {
            mod = GameManager.me.weapon[page].iampresent;
            igot = GameManager.me.weapon[page].igot;
        }

        // Destroy is deferred to the end of the frame, so the old preview still exists briefly
        // beside the new one.
        if (new_item != null) Destroy(new_item.gameObject);
        System.GC.Collect();
        Transform clone = Instantiate(mod.transform, pose.position, pose.rotation);
        new_item = clone.gameObject;
        new_item.SetActive(true);
        if (use_pose_scale)
        {
            new_item.transform.localScale = pose.transform.localScale;
        }
        else
        {
            new_item.transform.localScale = mod.transform.localScale;
        }
        // Sent before components are disabled below, so scripts on the preview still receive
        // set_iam and Refresh.
        new_item.BroadcastMessage("set_iam", page,SendMessageOptions.DontRequireReceiver);
        new_item.BroadcastMessage("Refresh", SendMessageOptions.DontRequireReceiver);
        // Price grows linearly with page: cost 100 and multiplier 1.5 give page 3 a Cost of
        // (int)(100 * 4.5) = 450, and page 0 costs 0.
        Cost = (int)(GameManager.me.cost * (page * GameManager.me.cost_multplicateur));


        if (new_item.GetComponent<Rigidbody2D>() != null) new_item.GetComponent<Rigidbody2D>().isKinematic = true;

        if (runtime != null && new_item.GetComponentInChildren<Animator>() != null)
        {
            new_item.GetComponentInChildren<Animator>().runtimeAnimatorController = runtime;
        }

        // Disables every script on the preview so its gameplay logic doesn't run; HotEnable is
        // added later and stays enabled.
        if (hide_component)
        {
            if (new_item.GetComponentsInChildren<MonoBehaviour>().Length != 0)
            {
                foreach (MonoBehaviour comp in new_item.GetComponentsInChildren<MonoBehaviour>())
                {
                    if (comp != null) comp.enabled = false;
                }
            }
        }

        // 3D bodies are frozen the same way, so the preview neither falls nor is pushed.
        if (new_item.GetComponentsInChildren<Rigidbody>().Length != 0)
        {
            foreach (Rigidbody comp in new_item.GetComponentsInChildren<Rigidbody>())
            {
                comp.useGravity = false;
                comp.isKinematic = true;
            }
        }

        // Cameras inside the model are switched off so they don't render over the menu camera.
        foreach (Camera com in new_item.GetComponentsInChildren<Camera>())
        {
            com.gameObject.SetActive(false);
        }

        if (add_auto_rotation)
        {
            // The HotEnable component is set to rotation mode so the preview spins.
            new_item.AddComponent<HotEnable>();
            new_item.GetComponent<HotEnable>().me = HotEnable.Do.rotation;
        }

        // The video button is shown only when GameManager reports a rewarded ad ready at the
        // moment of the rebuild.
        if (bt_Video != null) { if (GameManager.me.IsRewardedVideoAdReady) bt_Video.SetActive(true); else bt_Video.SetActive(false); }
    }

     

    public void Show_Pub_Video()
    {
        GameManager.me.ShowRewardVideo();
    }


    void Update()
    {
        
        // Clamps Focus's local x between fake_occlusion.y and fake_occlusion.x each frame.
        if (Focus != null)
        {
            Vector3 p = Focus.transform.localPosition;
            if (p.x > fake_occlusion.x) Focus.transform.localPosition = new Vector3(fake_occlusion.x, Focus.transform.localPosition.y, Focus.transform.localPosition.z);
            if (p.x < fake_occlusion.y) Focus.transform.localPosition = new Vector3(fake_occlusion.y, Focus.transform.localPosition.y, Focus.transform.localPosition.z);
        }
        
        // Pressing H sets every entry of GameManager.me.lvl to 10 and refreshes every Menu_info in
        // the scene.
        if (Input.GetKeyDown(KeyCode.H))
        {
            for (int i = 0; i < GameManager.me.lvl.Count; i++)
            {
                GameManager.me.lvl[i] = 10;
            }
            Menu_info[] infos = FindObjectsOfType<Menu_info>();
            foreach(Menu_info item in infos)
            {
                item.Refresh();
            }
        }

        // Ownership is read again every frame, so the buttons switch as soon as Buy sets igot in
        // GameManager.
        bool owned = false;

        if (buy_car) owned = GameManager.me.car[page].igot;
        if (buy_perso) owned = GameManager.me.perso[page].igot;
        if (buy_weapon) owned = GameManager.me.weapon[page].igot;

        if (bt_start != null) bt_start.SetActive(owned);
        if (bt_buy != null) bt_buy.SetActive(!owned);
        // The in-app button is visible when the page isn't owned, or whenever GameManager.me.inapp
        // is true.
        if (bt_inapp != null) bt_inapp.SetActive(!owned || GameManager.me.inapp);
    }

    public void Golevel()
    {
        Loading();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Level);
    }

    public void Set_In_Player(int mu)
    {
        GameManager.me.inperso = mu;
        Golevel();
    }

    /// <summary>
    /// nu is the 1-based number shown on a grid button.
    /// </summary>
    public void GolevelNumber(int nu)
    {
        Debug.Log(" GolevelNumber"+nu);
       
        // Character-select mode: nu - 1 becomes the character index and Level loads at once,
        // without Loading.
        if (Select_Team)
        {
            GameManager.me.inperso = nu - 1;
            UnityEngine.SceneManagement.SceneManager.LoadScene(Level);
            return;
        }
        Loading();
        Sonman.me.play_sound(Sonnore.click, transform.position);

        // The first call after menu_pre_select_level is set only forwards nu to every Menu_info
        // and clears the flag, so the next call loads a level.
        if (menu_pre_select_level)
        {
            menu_pre_select_level = false;
            Menu_info[] infos = FindObjectsOfType<Menu_info>();
            foreach (Menu_info item in infos)
            {
                item.change(nu);
            }
        }
        else
        {
            GameManager.me.inlevel = nu;
            Map.SetActive(false);
            // Button numbers cycle through LevelTable: with 5 entries, nu = 7 gives index 6 % 5 =
            // 1.
            string level = GameManager.me.LevelTable[(nu - 1) % GameManager.me.LevelTable.Length];
            Debug.Log("Go Level   "+ level);
            UnityEngine.SceneManagement.SceneManager.LoadScene(level);
        }
    }

    /// <summary>
    /// This and the next three methods each open a fixed external page.
    /// </summary>
    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/pages/ExampleStudio/000000000000000");
    }

    public void Tweeter()
    {
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    public void Garvaro()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Youtube()
    {
        Application.OpenURL("https://www.youtube.com/channel/UC0000000000000000000000?sub_confirmation=1");
    }

    public void ThisGame()
    {
        // Store page of this game, built from GameManager.me.IDGame.
        Application.OpenURL("https://play.google.com/store/apps/details?id="+GameManager.me.IDGame);
    }
    /// <summary>
    /// Steps back one page, wrapping from 0 to pagecount.
    /// </summary>
    public void Gauche()
    {
        if (ready) {

            if (page-1<0)
            {
                page = pagecount;
            }
            else
            {
                page = page - 1;
            }
            if (buy_car) GameManager.me.incar = page;
            if (buy_perso) GameManager.me.inperso = page;
            if (buy_weapon) GameManager.me.inweapon = page;
            if (create_item) Change_Item();
            // The lock lasts 0.1 s, while the Map slide below takes 0.5 s.
            Invoke("be_ready", 0.1f);
            ready = false;

            DOTween.Init();
            Sequence journey = DOTween.Sequence();
            journey.Append(Map.transform.DOMoveX(Map.transform.position.x +12f, 0.5f));
            journey.Play();
        }
    }
    /// <summary>
    /// Steps forward one page, wrapping from pagecount to 0.
    /// </summary>
    public void Droite()
    {
        if (ready) {
            if (page + 1 > pagecount)
            {
                page = 0;
            }
            else
            {
                page = page + 1;
            }
            if (buy_car) GameManager.me.incar = page;
            if (buy_perso) GameManager.me.inperso = page;
            if (buy_weapon) GameManager.me.inweapon = page;
            if (create_item) Change_Item();
            Invoke("be_ready", 0.1f);
            ready = false;

            DOTween.Init();
            Sequence journey = DOTween.Sequence();
            journey.Append(Map.transform.DOMoveX(Map.transform.position.x - 12f, 0.5f));
            journey.Play();

        }

    }
    /// <summary>
    /// Called by name through Invoke, so renaming it stops paging from unlocking.
    /// </summary>
    public void be_ready()
    {
        ready = true;
    }

    /// <summary>
    /// Price is the Cost set by the last Change_Item; on success the page's item is marked owned
    /// and Update shows the start button next frame.
    /// </summary>
    public void Buy()
    {

        if (Cost <= GameManager.me.money)
        {
            if (buy_car)
            {
                GameManager.me.car[page].igot = true;
                GameManager.me.money -= Cost;
                igot = true;
            }

            if (buy_perso)
            {
                GameManager.me.perso[page].igot = true;
                GameManager.me.money -= Cost;
                igot = true;
            }

            if (buy_weapon)
            {
                GameManager.me.weapon[page].igot = true;
                GameManager.me.money -= Cost;
                igot = true;
            }

            Sonman.me.play_sound(Sonnore.buy, transform.position);
        }
        else
        {
            Sonman.me.play_sound(Sonnore.buynot, transform.position);
        }

        

    }



    /// <summary>
    /// Product id is the list name plus the page, e.g. "car.3"; it stays empty if no buy flag is
    /// set.
    /// </summary>
    public void BuyInapp()
    {
        string iaprmdid = string.Empty;

        if (buy_car) iaprmdid = "car."+page;
        if (buy_perso) iaprmdid = "perso." + page;
        if (buy_weapon) iaprmdid = "weapon." + page;

        Debug.Log("I try Buy " + iaprmdid);

        GameBillingManagerExample.purchase(iaprmdid);
    }

    public void Buy_all()
    {
        GameBillingManagerExample.purchase("new.all");
    }

    public void ResetAll()
    {
       
    }

    /// <summary>
    /// Lays out nbBt buttons row by row under Map; i / nbColSize is integer division, so with 5
    /// columns i = 7 lands in column 2, row 1.
    /// </summary>
    void createGridMenu(float largeurBT, float hauteurBT, float nbCol , float nbBt, float bx, float by,float page)
    {
        // nbCol goes through its string form, so it must be a whole number such as 5.
        int nbColSize = int.Parse(nbCol.ToString());

        for (int i = 0; i < nbBt ; i++)
        {
            float posX = bx + largeurBT * (i % nbColSize);
            float posY = by - hauteurBT * (Mathf.RoundToInt(i / nbColSize));

            //on créer le prefab bouton
            GameObject bt = Instantiate(obj_bouton, new Vector3(posX, posY, 0), Quaternion.identity);
            // Button names are 1-based numbers offset by the page parameter, which hides the page
            // field here.
            float sp = (i + 1 + page);
            string name = sp.ToString();

            // SetParent keeps world position, so posX and posY are world coordinates.
            bt.name = name;
            //on indique le prefab comme enfant de ce script pour le ranger dans la hierarchy
            bt.transform.SetParent(Map.transform);
            //on replace la scale à 1 1 1 (scale moyens)
            bt.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // Sprites repeat in order when there are more buttons than entries in Spr.
            if(Spr.Count>0)  bt.GetComponent<Image>().sprite = Spr[(i )% Spr.Count];
        }
    }

    /// <summary>
    /// Puts atk, def, speed and nitro of the selected car or character back to 1.
    /// </summary>
    public void Reset_One()
    {
        if (buy_car)
        {
            GameManager.me.car[GameManager.me.incar].atk = 1;
            GameManager.me.car[GameManager.me.incar].def = 1;
            GameManager.me.car[GameManager.me.incar].speed = 1;
            GameManager.me.car[GameManager.me.incar].nitro = 1;
        }

        if (buy_perso)
        {
            GameManager.me.perso[GameManager.me.inperso].atk = 1;
            GameManager.me.perso[GameManager.me.inperso].def = 1;
            GameManager.me.perso[GameManager.me.inperso].speed = 1;
            GameManager.me.perso[GameManager.me.inperso].nitro = 1;
        }
    }

    /// <summary>
    /// Adds modifieur to money or gemme according to Mtyp and returns the new balance; a negative
    /// modifieur spends, and other types return 0.
    /// </summary>
    public int return_money_type(int modifieur)
    {
        int value=0;
        if (Mtyp == Money_type.money) { modifie_money_type(ref GameManager.me.money, modifieur);value=GameManager.me.money; }
        if (Mtyp == Money_type.gemme) { modifie_money_type(ref GameManager.me.gemme, modifieur); value = GameManager.me.gemme; }
         return value;
    }

    /// <summary>
    /// By ref, so the GameManager field itself is changed.
    /// </summary>
    public void modifie_money_type(ref int value ,int modifieur)
    {
        value += modifieur;
    }

    /// <summary>
    /// Checks money against Cost_boost, not Cost, then for each set flag raises the chosen stat of
    /// the selected item by 1 and charges Cost_boost unless the stat is at max_boost.
    /// </summary>
    public void Boost(Boost_type boost)
    {
        int B = (int)boost;
        Debug.Log("Try Boost" + B);
        if (Cost_boost <= GameManager.me.money)
        {
            
            // The level and life values match no branch, so they change no stat and spend no
            // money.
            if (buy_car)
            {
                if (boost == Boost_type.atk)
                {
                    if (GameManager.me.car[GameManager.me.incar].atk != max_boost)
                    {
                        GameManager.me.car[GameManager.me.incar].atk += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.def)
                {
                    if (GameManager.me.car[GameManager.me.incar].def != max_boost)
                    {
                        GameManager.me.car[GameManager.me.incar].def += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.speed)
                {
                    if (GameManager.me.car[GameManager.me.incar].speed != max_boost)
                    {
                        GameManager.me.car[GameManager.me.incar].speed += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.nitro)
                {
                    if (GameManager.me.car[GameManager.me.incar].nitro != max_boost)
                    {
                        GameManager.me.car[GameManager.me.incar].nitro += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
            }

            if (buy_perso)
            {
                if (boost == Boost_type.atk)
                {
                    if (GameManager.me.perso[GameManager.me.inperso].atk != max_boost)
                    {
                        GameManager.me.perso[GameManager.me.inperso].atk += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.def)
                {
                    if (GameManager.me.perso[GameManager.me.inperso].def != max_boost)
                    {
                        GameManager.me.perso[GameManager.me.inperso].def += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.speed)
                {
                    if (GameManager.me.perso[GameManager.me.inperso].speed != max_boost)
                    {
                        GameManager.me.perso[GameManager.me.inperso].speed += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.nitro)
                {
                    if (GameManager.me.perso[GameManager.me.inperso].nitro != max_boost)
                    {
                        GameManager.me.perso[GameManager.me.inperso].nitro += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
            }

            if (buy_weapon)
            {
                if (boost == Boost_type.atk)
                {
                    if (GameManager.me.weapon[GameManager.me.inweapon].atk != max_boost)
                    {
                        GameManager.me.weapon[GameManager.me.inweapon].atk += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.def)
                {
                    if (GameManager.me.weapon[GameManager.me.inweapon].def != max_boost)
                    {
                        GameManager.me.weapon[GameManager.me.inweapon].def += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.speed)
                {
                    if (GameManager.me.weapon[GameManager.me.inweapon].speed != max_boost)
                    {
                        GameManager.me.weapon[GameManager.me.inweapon].speed += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
                else if (boost == Boost_type.nitro)
                {
                    if (GameManager.me.weapon[GameManager.me.inweapon].nitro != max_boost)
                    {
                        GameManager.me.weapon[GameManager.me.inweapon].nitro += 1;
                        GameManager.me.money -= Cost_boost;
                    }
                    else
                    {
                        Sonman.me.play_sound(Sonnore.buynot, transform.position);
                    }
                }
            }

            Sonman.me.play_sound(Sonnore.buy, transform.position);
        }
        else
        {
            Sonman.me.play_sound(Sonnore.buynot, transform.position);
        }


        // Lets the preview redraw with the new stat values.
        if (new_item != null) new_item.BroadcastMessage("refresh", SendMessageOptions.DontRequireReceiver);
    }
}
