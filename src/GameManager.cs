/*
 * Keeps the game's state in one persistent singleton: equipment ownership and stats, currencies,
 * progress, language and ad and billing hooks. Start restores saved data through LoadData, grants
 * an offline bonus from the time since the last save, and registers one store product per car,
 * hero and weapon. Purchase callbacks flip ownership flags and then run the saveProgress
 * coroutine, which writes the same keys LoadData reads. Calcul derives player, boss and bot stats
 * from the selected indexes and item stats, and txt_int formats large numbers with letter
 * suffixes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;
using System.Collections;


public class GameManager : MonoBehaviour {

    /// <summary>
    /// Static, so the flag is shared by every instance and survives scene loads without the
    /// singleton.
    /// </summary>
    public static bool Sound = true;
    public Texture2D ShareTexture;

    [Header("INFO")]
    public int inlevel;
    public int incar;
    /// <summary>
    /// Index into perso; Calcul reads perso[inperso], so it must stay within that list.
    /// </summary>
    public int inperso;
    /// <summary>
    /// Calcul multiplies damage by inweapon + 1 twice, and Bot_life subtracts it from the bot
    /// multiplier.
    /// </summary>
    public int inweapon;
    public int inmat;
    public int score;
    public int Best_score;

    /// <summary>
    /// Saved under "lvlb", the key LoadData checks to decide whether any save exists at all.
    /// </summary>
    public List<int> lvl;
    public List<int> lvl_star;

    [Header("GAME")]
    public bool sendnotification= false;
    public bool draw_bonus = false;
    public bool can_quit = false;
    public List<int> custom_skin;
    public int pause;
    public bool multi;
    public bool iamserver;
    public int option_control;

    public List<Stuff> car;
    public List<Stuff> perso;
    public List<Stuff> weapon;
    public List<Stuff> level;
    public List<Stuff> stuff;
    public List<myoption> option;

    /// <summary>
    /// Set in Awake; other scripts and this class's own methods reach the live instance through it.
    /// </summary>
    public static GameManager me { get; private set; }

    public bool chart;
    public bool inapp;
    public bool _isInited;

    [Header("Option")]
    public int difficulty;
    public bool ready;
    public string lastscene;
    public string[] LevelTable;

    [Header("MENU")]
    public Font police;
    public Sprite image_base;
    public Sprite image_splash;
    public Sprite image_money;
    public Sprite image_gemme;
    public Sprite image_buy;
    public Sprite image_play;
   
    /// <summary>
    /// Stamped by saveProgress and compared with the clock in Start to size the offline bonus.
    /// </summary>
    public DateTime last_time_played;
    /// <summary>
    /// Grows by one per whole hour away, kept between 0 and 12.
    /// </summary>
    public float pow;
    public float life;
    /// <summary>
    /// Reset to 0 by saveProgress, so a nonzero value marks a bonus granted since the last save.
    /// </summary>
    public int gold_bonus;
    public Langue lang;
    public string info;
    public string consol;

    public List<int> igot_skill;
    public List<int> igot_now_skill;
    public List<int> igot_food;
    public List<int> igot_now_food;

    public Boolean IsRewardedVideoAdReady;

    /// <summary>
    /// Runs before Start, so me is already set when Start and LoadData refer to it.
    /// </summary>
    void Awake(){
		
        me = this;
        SceneManager.sceneLoaded += OnLevelChange;
	}

	/// <summary>
	/// Runs on every scene load, so an interstitial is requested again and DOTween is initialised
	/// again each time.
	/// </summary>
	public void OnLevelChange(Scene scene, LoadSceneMode mode)
	{
        CacheAdz();
        DG.Tweening.DOTween.Init();
	}

    string ServerPath = "http://adz.example/adz/_call.php?game=";
    string admobId = "ADMOB_INTERSTITIAL_UNIT_ID";
    public string IDGame = "com.example.heroicquestgloryandfortune";
    public int IDapp = 289;
    string admobVideo = string.Empty;
    /// <summary>
    /// Ads and language are set up first, then saved data loads, then the offline bonus is worked
    /// out from the loaded timestamp, and billing starts last.
    /// </summary>
    void Start()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID");

        AndroidAdMobController.Instance.Init(admobId);
        AndroidAdMobController.Instance.SetInterstisialsUnitID(admobId);
        if (admobVideo == string.Empty)
        {
            AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(admobVideo);
            AndroidAdMobController.Instance.OnRewardedVideoLoaded += this.HandleOnRewardedVideoLoaded;
            AndroidAdMobController.Instance.OnRewardedVideoAdClosed += this.HandleOnRewardedVideoAdClosed;
            AndroidAdMobController.Instance.LoadRewardedVideo();
        }

        // The number from check_langue is cast directly, so its values must line up with the
        // Langue enum.
        int i = check_langue();
        lang = (Langue)i;
        

        // Halves both dimensions, so a 2560×1440 screen renders at 1280×720.
        if (Screen.width > 1280)
        {
             Screen.SetResolution(Screen.width / 2, Screen.height / 2, true);
        }

        // Keeps this object, and the me singleton, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        LoadData();
        if (!chart) {
            chart = true;
        }
        ServerPath += string.Empty;

        DateTime now = DateTime.Now;
        DateTime end = new DateTime(1983, 12, 5, 5, 47, 0);
        TimeSpan ts = end - now;
        double travelTime = ts.TotalSeconds;

        Debug.Log(travelTime + "travelTime: " + ts);
        
        // The absolute value is taken below, so the sign of this difference does not matter.
        TimeSpan away = last_time_played - now;
        double hours = away.TotalHours;
        Debug.Log("last game: " + hours);

        // Whole hours truncate: 5.9 hours away gives 5, so pow rises by 5 (capped at 12) and
        // gold_bonus becomes 500.
        int whole_hours = (int)Mathf.Abs((float)hours);
        pow = Mathf.Clamp(pow + whole_hours, 0, 12);

        // Capped at 12 hours, so the most added here is 1200 money.
        gold_bonus = Mathf.Clamp(whole_hours, 0, 12) * 100;
        money += gold_bonus;

        // The effect only plays when the flag is set; the money is already added either way.
        if (draw_bonus&&gold_bonus != 0) Give_money();

        if (Application.platform == RuntimePlatform.Android)
        {
        }
        // SKUs are built as prefix plus list index ("car.0", "perso.2"), and
        // OnProcessingPurchasedProduct parses that index back, so reordering these lists changes
        // what a SKU unlocks.
        if (inapp) {
            AndroidInAppPurchaseManager.Client.AddProduct("new.all");
            if (me.car.Count > 0) {
                for (int i2 = 0; i2 < me.car.Count; i2++)
                {
                    GoogleProductTemplate product = new GoogleProductTemplate();
                    product.SKU = "car." + i2.ToString();
                    string titi = "News Cars";
                    // Items with an empty name get the generic title for their category.
                    if (me.car[i2].name != string.Empty)
                    {
                        titi = me.car[i2].name;
                    }
                    product.Title = (titi);
                    product.Description = (titi);
                    AndroidInAppPurchaseManager.Client.AddProduct(product);
                }
            
            }

            if (me.perso.Count >0)
            {
                for (int i2 = 0; i2 < me.perso.Count; i2++)
                {
                    GoogleProductTemplate product = new GoogleProductTemplate();
                    product.SKU = "perso." + i2.ToString();
                    string titi = "News Heros";
                    if (me.perso[i2].name != string.Empty)
                    {
                        titi = me.perso[i2].name;
                    }
                    product.Title = (titi);
                    product.Description = (titi);
                    AndroidInAppPurchaseManager.Client.AddProduct(product);
                }
                
            }

            if (me.weapon.Count > 0)
            {
                for (int i2 = 0; i2 < me.weapon.Count; i2++)
                {
                    GoogleProductTemplate product = new GoogleProductTemplate();
                    product.SKU = "weapon." + i2.ToString();
                    string titi = "News GUNS";
                    if (me.weapon[i2].name != string.Empty)
                    {
                        titi = me.weapon[i2].name;
                    }
                    product.Title = (titi);
                    product.Description = (titi);
                    AndroidInAppPurchaseManager.Client.AddProduct(product);
                }
              
            }
            // Handlers are attached before Connect so the setup-finished callback is not missed.
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
            AndroidInAppPurchaseManager.Client.Connect();
        }
    }

    /// <summary>
    /// Money is granted whenever the rewarded video closes, and another video is requested right
    /// away.
    /// </summary>
    private void HandleOnRewardedVideoAdClosed()
    {
        IsRewardedVideoAdReady = false;
        gold_bonus = 5000;
        money += gold_bonus;
        Give_money();
        AndroidAdMobController.Instance.LoadRewardedVideo();
    }
    void HandleOnRewardedVideoLoaded()
    {
        IsRewardedVideoAdReady = true;
    }

    public void ShowRewardVideo()
    {
        AndroidAdMobController.Instance.ShowRewardedVideo();
    }

    void OnApplicationQuit()
    {
        Debug.Log("Application ending after " + Time.time + " seconds");
    }

    /// <summary>
    /// The effect is loaded from Resources by name and destroyed after five seconds.
    /// </summary>
    public void Give_money() {
        GameObject FX = (GameObject)Instantiate(Resources.Load("gold_bonus"), Vector3.zero, Quaternion.identity);
        Destroy(FX, 5f);
    }
    public void CacheAdz() {
        Debug.Log("Cache ADz");
        AndroidAdMobController.Instance.LoadInterstitialAd();
    }
    public void Show_Pub() {
        Advertisement.Show();
    }

    public List<Adztype> pub_type;
    public int pub_now = 0;

    public bool pub_ready = true;
    /// <summary>
    /// pub_now wraps through pub_type by modulo, so with three types the fourth call shows the
    /// first type again; an empty list makes the modulo throw.
    /// </summary>
    public void adz_cycle() {
        Adztype cur = pub_type[pub_now % pub_type.Count];
        ShowAd_unity(cur);
    }


    /// <summary>
    /// Only the charboost branch does anything; every call still advances pub_now, moving the
    /// rotation on.
    /// </summary>
    public void ShowAd_unity(Adztype pub) {

         Debug.Log("PUB ADZ" + pub.ToString());
        if(pub == Adztype.admob){
      
        }
        
        if(pub == Adztype.charboost){
            AndroidAdMobController.Instance.ShowInterstitialAd();
        }
        if(pub == Adztype.unity){
          
        }

        if(pub == Adztype.vungle){
           
        }

        pub_now++;
        
    }

    /// <summary>
    /// Resets the flag so the next ad may be shown.
    /// </summary>
    public void after_pub(){
        Debug.Log("pub_ready");
        pub_ready = true;
    }

 // INAPPS
  
    public bool inapp_debug_mod =true;
    /// <summary>
    /// Routes a completed purchase: the bundle SKU unlocks everything, otherwise the index after
    /// the prefix selects the item to mark as owned.
    /// </summary>
    public void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        if(purchase.SKU == "new.all"){
            unlock_all_game();
        }else{
        // For "perso.3", stripping the prefix leaves "3", so perso[3].igot becomes true.
        if (purchase.SKU.Contains("perso."))
        {
            string last32 = purchase.SKU.Replace("perso.", string.Empty);
            int number = int.Parse(last32);
            me.perso[number].igot = true;
        }
        if (purchase.SKU.Contains("car."))
        {
            string last32 = purchase.SKU.Replace("car.", string.Empty);
            int number = int.Parse(last32);
            me.car[number].igot = true;
        }
        if (purchase.SKU.Contains("weapon."))
        {
            string last32 = purchase.SKU.Replace("weapon.", string.Empty);
            int number = int.Parse(last32);
            me.weapon[number].igot = true;
        }
        // Started by name; this finds the public saveProgress coroutine on this component.
        StartCoroutine("saveProgress");
        }
    }

    /// <summary>
    /// Marks every car, hero and weapon owned, sets both currencies to 999999 and saves. The
    /// counters i are only incremented, never read.
    /// </summary>
    public void unlock_all_game(){
        int i = 0;
        foreach (Stuff o in car) {
            o.igot = true;
            i++;
        }
        i = 0;
        foreach (Stuff p in perso) {
            p.igot = true;
            i++;
        }
        i = 0;
        foreach (Stuff p in weapon) {
            p.igot = true;
            i++;
        }

        money = 999999;
        gemme = 999999;
        StartCoroutine(me.saveProgress());
    }

    public void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {
     
    }

    /// <summary>
    /// Shows a debug dialog only when inapp_debug_mod is set; Menu.me.ready is set after success or
    /// failure alike.
    /// </summary>
    public void OnProductPurchased(BillingResult result) {
        if (result.IsSuccess)
        {
            if (inapp_debug_mod)
            {
                AndroidMessage.Create("Product Purchased", result.Purchase.SKU + "\n Full Response: " + result.Purchase.OriginalJson);
            }
            OnProcessingPurchasedProduct(result.Purchase);
        }
        else
        {
            if (inapp_debug_mod)
            {
                AndroidMessage.Create("Product Purchase Failed", result.Response.ToString() + " " + result.Message);
            }
        }
        Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
        Debug.Log(result.Purchase.OriginalJson);
        Menu.me.ready = true;
    }

    public void OnProductConsumed(BillingResult result) {
        if (result.IsSuccess)
        {
            if(inapp_debug_mod)AndroidMessage.Create("Product Consumed", result.Purchase.SKU + "\n Full Response: " + result.Purchase.OriginalJson);
            OnProcessingConsumeProduct(result.Purchase);
        }
        else
        {
            AndroidMessage.Create("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
        }
        Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
        Menu.me.ready = true;
    }

    /// <summary>
    /// Unsubscribes itself first, so it handles only one setup result. On success it asks for
    /// product details and listens for their arrival.
    /// </summary>
    public void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.IsSuccess)
        {
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }
        if(inapp_debug_mod)AndroidMessage.Create("Connection Responce", result.Response.ToString() + " " + result.Message);
        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    /// <summary>
    /// _isInited is set only when the inventory does not already hold the "new.all" bundle.
    /// </summary>
    public void OnRetrieveProductsFinised(BillingResult result) {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.IsSuccess)
        {
            if(inapp_debug_mod)AndroidMessage.Create("Success", "Billing init complete inventory contains: " + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count + " products");
            if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("new.all"))
            {
                if(inapp_debug_mod)AndroidMessage.Create("Success", "j'ai déjà achetez le produit");
            }
            else
            {
                _isInited = true;
            }
        }
        else
        {
            if(inapp_debug_mod)AndroidMessage.Create("Connection Responce", result.Response.ToString() + " " + result.Message);
        }
      
        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    /// <summary>
    /// Locates the AudioSource through the object named "GameManager", so it depends on that object
    /// name existing.
    /// </summary>
    public void option_sound (bool Sound) {
        if (Sound)
        {
            GameObject.Find("GameManager").GetComponent<AudioSource>().volume = 0.444f;
        }
        else
        {
            GameObject.Find("GameManager").GetComponent<AudioSource>().volume = 0f;
        }
    }
    
	// 11 lang
	public int check_langue(){
		// Later checks overwrite earlier ones; any language not listed stays at 0. The values skip
		// 5 and 9.
		int i = 0;
        if (Application.systemLanguage == SystemLanguage.Arabic)
        {
			i = 1;
        }
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
			i = 2;
		}
        if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
			i = 2;
		}
        if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
			i = 2;
		}
        if (Application.systemLanguage == SystemLanguage.Dutch)
        {
			i = 3;
		}

        if(Application.systemLanguage == SystemLanguage.French)
        {
            i = 4;
        }

        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            i = 6;
        }
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            i = 7;
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            i = 8;
        }
        if(Application.systemLanguage == SystemLanguage.Russian)
        {
            i = 10;
        }
        if(Application.systemLanguage == SystemLanguage.Turkish)
        {
            i = 11;
        }
        return i;
	}

    /// <summary>
    /// LateUpdate returns early until can_quit is set. Escape does nothing in the "Menu" scene;
    /// elsewhere it goes through easy.me's finish when that exists, otherwise straight to "Menu".
    /// </summary>
    void LateUpdate() {

        if (!can_quit) return;
        if (SceneManager.GetActiveScene().name != "Menu" && Input.GetKeyDown("escape"))
        {
            if (easy.me != null) {
                easy.me.finish("GameManager Escape");
            }else {
                SceneManager.LoadScene("Menu");
            }
        }
    }

    /// <summary>
    /// Restores everything saveProgress writes, using the same keys. The per-item keys are the list
    /// index plus a suffix, so the lists must keep their length and order between a save and a
    /// load.
    /// </summary>
    public void LoadData()
    {
        
        // With no save yet, only the selection indexes are reset; other fields keep their
        // inspector defaults.
        if (!ES2.Exists("lvlb"))
        {
            me.incar = 0;
            me.inperso = 0;
            me.inlevel = 0;
            me.inweapon = 0;
            return ;
        }
        lvl = ES2.LoadList<int>("lvlb");
        lvl_star = ES2.LoadList<int>("lvlstar");
        score = ES2.Load<int>("score");
        money = ES2.Load<int>("money");
        gemme = ES2.Load<int>("gemme");
        custom_skin = ES2.LoadList<int>("custom_skin");
        pow = ES2.Load<float>("powa");
        life = ES2.Load<float>("lifea");
        // Stored as DateTime.ToBinary and rebuilt with FromBinary so the value round-trips.
        long longFromDate = ES2.Load<long>("last_time_played");
        Debug.Log("Last" + longFromDate);
        last_time_played = DateTime.FromBinary(longFromDate);
        int i = 0;
        
        foreach (Stuff o in car)
        {
            o.igot = ES2.Load<bool>(i.ToString() + "igotcar");
            o.atk = ES2.Load<int>(i.ToString() + "atkcar");
            o.def = ES2.Load<int>(i.ToString() + "defcar");
            o.speed = ES2.Load<int>(i.ToString() + "speedcar");
            o.level = ES2.Load<int>(i.ToString() + "levelcar");
            o.nitro = ES2.Load<int>(i.ToString() + "nitrocar");
            i++;
        }
        i = 0;
        foreach (Stuff p in perso)
        {
            p.igot = ES2.Load<bool>(i.ToString() + "igotperso");
            p.atk = ES2.Load<int>(i.ToString() + "atkperso");
            p.def = ES2.Load<int>(i.ToString() + "defperso");
            p.speed = ES2.Load<int>(i.ToString() + "speedperso");
            p.level = ES2.Load<int>(i.ToString() + "levelperso");
            p.nitro = ES2.Load<int>(i.ToString() + "nitroperso");
            i++;
        }
        i = 0;
        foreach (Stuff p in weapon)
        {
            p.igot = ES2.Load<bool>(i.ToString() + "igotweapon");
            p.atk = ES2.Load<int>(i.ToString() + "atkweapon");
            p.def = ES2.Load<int>(i.ToString() + "defweapon");
            p.speed = ES2.Load<int>(i.ToString() + "speedweapon");
            p.level = ES2.Load<int>(i.ToString() + "levelweapon");
            p.nitro = ES2.Load<int>(i.ToString() + "nitroweapon");
            i++;
        }
        ilvl = ES2.Load<int>("ilvl");
        atk = ES2.Load<float>("atk");
        def = ES2.Load<float>("def");
        mtk = ES2.Load<float>("mtk");
        item_bag = ES2.LoadList<int>("item_bag");
        item_stuff = ES2.LoadList<int>("item_stuff");
        fakeloot = ES2.Load<int>("fakeloot");

        inlevel = ES2.Load<int>("inlevel");
        inperso = ES2.Load<int>("inperso");
        incar = ES2.Load<int>("incar");
        inweapon = ES2.Load<int>("inweapon");
        Debug.Log("LOAD FINISH");
    }

    /// <summary>
    /// Spreads the writes over several frames by yielding at the end of a frame between groups and
    /// after each item, so saving a long list takes that many frames.
    /// </summary>
    public IEnumerator saveProgress()
    {
        // Cleared first, so a bonus already granted is not treated as pending after a save.
        me.gold_bonus = 0;
        yield return new WaitForEndOfFrame();
        ES2.Save<int>(lvl_star, "lvlstar");
        ES2.Save<int>(score, "score");
        ES2.Save<int>(money, "money");
        ES2.Save<int>(gemme, "gemme");
        ES2.Save<int>(inperso, "inperso");
        ES2.Save<int>(incar, "incar");
        ES2.Save<int>(inweapon, "inweapon");
        yield return new WaitForEndOfFrame();

        ES2.Save<float>(pow, "powa");
        // Life is raised to 100 before being written, so the saved value is never below 100.
        if(life < 100) life = 100;
        ES2.Save<float>(life, "lifea");
        ES2.Save<int>(custom_skin, "custom_skin");
        // This timestamp drives the offline bonus on the next launch.
        last_time_played = DateTime.Now;
        ES2.Save<long>(last_time_played.ToBinary(), "last_time_played");
        int i = 0;
        foreach (Stuff o in car)
        {
            ES2.Save<bool>(o.igot, i.ToString() + "igotcar");
            ES2.Save<int>(o.atk, i.ToString() + "atkcar");
            ES2.Save<int>(o.def, i.ToString() + "defcar");
            ES2.Save<int>(o.speed, i.ToString() + "speedcar");
            ES2.Save<int>(o.level, i.ToString() + "levelcar");
            ES2.Save<int>(o.nitro, i.ToString() + "nitrocar");
            yield return new WaitForEndOfFrame();
            i++;
        }
        i = 0;
        foreach (Stuff p in weapon) {
            ES2.Save<bool>(p.igot, i.ToString() + "igotweapon");
            ES2.Save<int>(p.atk, i.ToString() + "atkweapon");
            ES2.Save<int>(p.def, i.ToString() + "defweapon");
            ES2.Save<int>(p.speed, i.ToString() + "speedweapon");
            ES2.Save<int>(p.level, i.ToString() + "levelweapon");
            ES2.Save<int>(p.nitro, i.ToString() + "nitroweapon");
            i++;
            yield return new WaitForEndOfFrame();
        }
        i = 0;
        foreach (Stuff p in perso)
        {
            ES2.Save<bool>(p.igot, i.ToString() + "igotperso");
            // The owned flag is written twice under the same key; the second write stores the same
            // value.
            ES2.Save<bool>(p.igot, i.ToString() + "igotperso");
            ES2.Save<int>(p.atk, i.ToString() + "atkperso");
            ES2.Save<int>(p.def, i.ToString() + "defperso");
            ES2.Save<int>(p.speed, i.ToString() + "speedperso");
            ES2.Save<int>(p.level, i.ToString() + "levelperso");
            ES2.Save<int>(p.nitro, i.ToString() + "nitroperso");
            yield return new WaitForEndOfFrame();
            i++;
        }

        ES2.Save<int>(ilvl, "ilvl");
        ES2.Save<float>(atk, "atk");
        ES2.Save<float>(def, "def");
        ES2.Save<float>(mtk, "mtk");
        ES2.Save<int>(item_stuff, "item_stuff");
        ES2.Save<int>(item_bag, "item_bag");
        ES2.Save<int>(fakeloot, "fakeloot");
        yield return new WaitForEndOfFrame();
        // Written in the last step, so on a first run LoadData only sees a save once a full pass
        // has finished.
        ES2.Save<int>(lvl, "lvlb");
        ES2.Save<int>(inlevel, "inlevel");

        Debug.Log("SAVE FINISH");
    }

    /// <summary>
    /// One option entry: a list of strings and an int named active.
    /// </summary>
    [System.Serializable]
    public class myoption{
        
        public List<string> name;
        public int active;
    }

    /// <summary>
    /// One car, hero, weapon or level entry; igot is the owned flag that purchases and saves use,
    /// and atk, def, speed, level and nitro are the saved stats.
    /// </summary>
    [System.Serializable]
	public class Stuff{
		public bool igot;
        public bool inapp;
        public GameObject iam;
        public GameObject iampresent;
		public string name;
		public int cost;
		public int atk;
		public int def;
		public int speed;
        public int nitro;
		public int level;
        public int group;
        public int score;
        public int best;
        public int play;
        public float multi_atk;
        public float multi_speed;
        public Texture2D texture;
        public int point;
        public Sprite texture_sprite;

		/// <summary>
		/// Stats and cost start at 1 so that a new entry never has zero stats.
		/// </summary>
		public Stuff(){
			atk = 1;
			def = 1;
			speed = 1;
			cost = 1;
            nitro = 1;
		}

		/// <summary>
		/// Sets stats, cost, prefab, name and ownership in one call; the other fields keep their
		/// defaults.
		/// </summary>
		public Stuff(int natk,int ndef,int nspeed,int ncost,int nnitro,GameObject niam,string nname,bool nigot){
			atk = natk;
			def = ndef;
			speed = nspeed;
			cost = ncost;
            nitro = nnitro;
			iam = niam;
			name = nname;
			igot = nigot;	
		}
	}
/// <summary>
/// Inventory values, saved and loaded with keys that match the field names.
/// </summary>
[Header("INVENTAIRE")]
public List<int> item_bag;
public List<int> item_stuff;
public int ilvl;
public float atk;
public float def;
public float mtk;
public int fakeloot = 0;
    public int cost = 25000;
    public float cost_multplicateur = 1.2f;

    List<string> myNum;
    /// <summary>
    /// Starting balances; LoadData replaces money and gemme once a save exists.
    /// </summary>
    public int money = 10000;
    public int gemme = 100;
    public int wood = 100;
    public int food = 100;

    /// <summary>
    /// Divides by 1000 until the value is below 1000 and picks the suffix by the number of
    /// divisions; past the list it uses "X". Values above 1000 that shrink to one or two digits get
    /// extra decimals: 1500 becomes "1.50 K" and 25300 becomes "25.3 K". Exactly 1000 gives "1 K".
    /// </summary>
    public string txt_int(float txt)
    {
        float original = txt;
        myNum = new List<string>();
        myNum.Add(string.Empty);
        myNum.Add("K");
        myNum.Add("M");
        myNum.Add("B");
        myNum.Add("T");
        myNum.Add("G");
        myNum.Add("Q");
        myNum.Add("S");
        myNum.Add("A");
        myNum.Add("H");
        myNum.Add("W");
        myNum.Add("Z");
        myNum.Add("E");
        myNum.Add("D");

       
        string suffix = string.Empty;
        int count = 0;
        while (txt >= 1000)
        {

            txt = txt / 1000;
            count++;
        }
        if (myNum.Count <= count)
        {
            suffix = "X";
        }
        else
        {
            suffix = myNum[count];
        }

        string ts = txt.ToString("n0");
        // Makes zero print as "0" whatever the culture formatting gives.
        if (txt == 0)
        {
            ts = "0";
        }
        if (original > 1000)
        {
            if (ts.Length == 1) ts = txt.ToString("n2");
            if (ts.Length == 2) ts = txt.ToString("n1");
        }
        return string.Format("{0} {1}", ts, suffix);
    }


    /// <summary>
    /// Each case builds on another: boss and bot attack divide Player_life, boss and bot life
    /// multiply Player_dmg. Computing Player_life also writes me.life.
    /// </summary>
    public float Calcul(cc doo)
    {
        float result = 0;
        float base_dmg = 1;


        // tt is inlevel divided by 5 until it drops below 5: inlevel 30 gives 6, then 1.2. Only
        // Bot_life reads it.
        float tt = me.inlevel;
        int count = 0;
        while (tt >= 5)
        {
            tt = tt / 5;
            count++;
        }

        if(doo == cc.Player_life)
        {
            if (me.perso.Count != 0)
            {
                // Example: inperso 0, hero def 1, level 0, me.def 0, ilvl 0 gives 0 + 20 + 10 + 0
                // + 0 = 30.
                me.life = 100 * me.inperso + (me.perso[me.inperso].def + 1) * 10 + (me.perso[me.inperso].level + 1) * 10 + me.def + me.ilvl * 100;
                result = life;
            }
        }

        // Hero level 0 and atk 1 give base 1 + 1 + 20 = 22. With inweapon 1 the base doubles to
        // 44, me.atk is added, then the sum doubles again: 88 when atk is 0.
        if (doo == cc.Player_dmg)
        {
            if(me.perso.Count > me.inperso)
            {
                base_dmg += me.perso[me.inperso].level + 1;
                base_dmg += (me.perso[me.inperso].atk+1) * 10;
            }
                base_dmg *= me.inweapon + 1;
                if (me.weapon.Count > me.inweapon)
                {
                }
                float dmg = me.atk + base_dmg;

             dmg *= me.inweapon + 1;
            result = dmg;
        }

        if(doo == cc.Boss_atk)
        {
            // The divisor stays between 10 and 40: inlevel 0 gives 30, and inlevel 25 gives 10,
            // since 5 is raised to the floor.
            result = (Calcul(cc.Player_life)/ Mathf.Clamp(30 - me.inlevel, 10, 40));
        }

        if(doo == cc.Boss_Life)
        {
            // Integer Random.Range excludes its upper bound, so at level 0 the multiplier is 25 to
            // 49; def added here is this class's float field.
            int capped_level = Mathf.Clamp(me.inlevel, 0, 25);
            result = Calcul(cc.Player_dmg) * UnityEngine.Random.Range(25 + capped_level, 50 + capped_level) + def;
        }
        if (doo == cc.Bot_life)
        {
            // With tt 1.2 the float range is 10.2 to 25.2, and truncating gives 10 to 25; after
            // subtracting inweapon it is kept between 10 and 50.
            int i = (int)UnityEngine.Random.Range(9.0f + tt, 24.0f + tt);
            i = Mathf.Clamp(i - inweapon, 10, 50);
            result = Calcul(cc.Player_dmg) * i;
        }

        if (doo == cc.Bot_atk)
        {
            // Same as Boss_atk but with a cap of 50, plus 1, so the result is always at least 1
            // when life is not negative.
            result = (Calcul(cc.Player_life)/ Mathf.Clamp(30 - me.inlevel, 10, 50));
            result += 1;
        }

        return result;
    }

}
