/*
 * Runs one timed battle between team 0 (the player's side) and team 1 (the bots). Start sets each
 * side's money from GameManager stats, spawns both armies and then starts three timed loops:
 * bot_play, botshoot and SuperEnd. Spawning, bosses and grenades share the per-team lists in Team,
 * and Mobu units read those lists to find targets. The level ends through easy.me.finish: from
 * SuperEnd after 60 seconds, from checkend, or from dead once a side's basic list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class moba : MonoBehaviour {
		public UnityEvent action;
		public int Count_Unit;
		public List<Team>  team;
		public List<GameObject>  obj;
		/// <summary>
		/// Set in Awake, so other scripts can reach it from their Start, which runs later.
		/// </summary>
		public static moba me{get;private set;}
    	public GameObject[] spell;
    	void Awake () {
        		me = this ;
    }
    	public float speed_cam = 1.5f;
    	public ChangeLook[]   change;
    	public GameObject[] boss_life;
    	public GameObject grenadier;
    	public Vector3  Vmax;
    	public Vector3  Vmin;
    	public Vector3  Lmin;
    	public Vector3  Lmax;
    	public Vector3  look;
       
    	public float mov;
    	public float fial;

    	[System.Serializable]
    	public class Team{
          public LayerMask layer;
          public Text txt_score;
          public Text txt_money;
    	    public List<GameObject>  all;
          public List<GameObject>  unit;
          public List<Basic_anim>  basic;

    			public GameObject[]  pos;
    			public Transform goal;
    			public int score;
    			public int money;
    			public GameObject atk_pos;
    			public int unit_count;
    	}
    

    	IEnumerator Start(){
    			// Worked example for starting money: atk 200 gives 1200 for team 0, and def 150 at
    			// inlevel 12 gives 1000 + 150 + 60 = 1210 for team 1.
    			team[0].money = 1000 + (int)GameManager.me.atk;
    			team[1].money = 1000 + (int)GameManager.me.def + GameManager.me.inlevel * 5;
    			// Each threshold passed adds two units per side, so inlevel 12 adds 4 and inlevel
    			// 30 or more adds 12.
    			if (GameManager.me.inlevel >= 5) {Count_Unit += 2;}
    			if (GameManager.me.inlevel >= 10) {Count_Unit += 2;}
    			if (GameManager.me.inlevel >= 15) {Count_Unit += 2;}
    			if (GameManager.me.inlevel >= 20) {Count_Unit += 2;}
    			if (GameManager.me.inlevel >= 25) {Count_Unit += 2;}
    			if (GameManager.me.inlevel >= 30) {Count_Unit += 2;}
         	yield return new WaitForSeconds(0.5f);
          // The goals are looked up after the wait, so they must exist in the scene by then. Units
          // spawned below read team[t].goal in Set_Team.
          team[0].goal = GameObject.Find("PLAYER").transform;
          team[1].goal = GameObject.Find("FLAG BOSS").transform;
          for (int i = 0; i < Count_Unit; i++) {
              bot_create( 0 );
              player_create  (  0  );
          }
          // Money is reset after the initial spawn, so the free starting armies do not reduce the
          // budget.
          team[0].money = 1000 + (int)GameManager.me.atk;
          team[1].money = 1000 + (int)GameManager.me.def + GameManager.me.inlevel * 5;
          yield return new WaitForSeconds(0.5f);
          // With integer arguments the upper bound is exclusive, so this delay is always 1 second
          // and botshoot waits 3, 4 or 5 seconds.
          Invoke("bot_play",Random.Range(1,2));
          Invoke("botshoot",Random.Range(3,6));
          Invoke("SuperEnd",60f);
    }
    /// <summary>
    /// Repeats every 1 to 1.5 seconds until the level finishes. Each round fires the action event
    /// and runs use_def for team 1.
    /// </summary>
    public void bot_play(){
    				if (easy.me.isfinish) {return;}
    				action.Invoke();
    				StartCoroutine("use_def",1);
    				Invoke("bot_play",Random.Range(1,1.5f));
    }
    public void botshoot(){
    				create_fleche(1);
    				if (easy.me.isfinish) {return;}
    				Invoke("botshoot",Random.Range(3,6));
    }
    public void SuperEnd(){
    				// Team 0 wins only with strictly more units than team 1; a tie ends the game
    				// without setting youwin.
    				if (team[0].unit_count > team[1].unit_count) {
    						easy.me.youwin = true;
    						easy.me.finish(" Super End");
    				}else{
    						easy.me.finish(" Super End");
    				}
    }
    	public void checkend(){
    				if (easy.me.isfinish) {return;}
    				if (team[1].unit_count == 0) {
    						easy.me.youwin = true;
    						easy.me.finish(" Super End");
    				}
    				if (team[0].unit_count == 0) {
    						easy.me.finish(" Super End");
    				}
    	}
    public void player_create(int unit_type){
    				// unit_type costs (unit_type+1)*10, so type 0 costs 10 and type 2 costs 30. With
    				// too little money nothing happens.
    				if (team[0].money >= (unit_type +1) * 10	) {
    				}else{return;}
    				team[0].money -= (unit_type+1) * 10;
            // At least one object tagged Respawn must exist, otherwise the index into points is
            // out of range.
            GameObject[] points = GameObject.FindGameObjectsWithTag("Respawn");
            GameObject point = points[Random.Range(0,points.Length)];
            team[0].unit_count ++;
            GameObject spawned = Instantiate(team[0].unit[unit_type].gameObject,point.transform.position,point.transform.rotation);
            spawned.SetActive(true);
            spawned.SendMessage("Set_Team",0,SendMessageOptions.DontRequireReceiver);
            spawned.layer  = 8;
            spawned.name  = "pla";
            team[0].all.Add(spawned);
    }
    public void bot_create(int unit_type){
    	if (team[1].money >= (unit_type +1) * 10) {

    	}else{return;}
    	team[1].money -= (unit_type+1) * 10;
      GameObject[] points = GameObject.FindGameObjectsWithTag("Finish");
      GameObject point = points[Random.Range(0,points.Length)];
      // This extra deduction makes a bot unit cost one more than the matching player unit, so type
      // 0 costs 11.
      team[1].money --;
      team[1].unit_count ++;
      GameObject spawned = Instantiate(team[1].unit[unit_type].gameObject,point.transform.position,point.transform.rotation);
      spawned.SetActive(true);
       spawned.SendMessage("Set_Team",1,SendMessageOptions.DontRequireReceiver);
      spawned.layer  = 9;
      spawned.name = "bot";
        team[1].all.Add(spawned);
    }
    public void invoque_boss(int t){
    	// Each boss slot t holds at most one live boss, and the slot stays taken while
    	// boss_life[t] still references it.
    	if(boss_life [t] != null) {return;}
        // The modulo keeps the stuff id inside obj, so item_stuff 7 with 3 prefabs selects obj[2].
        GameObject prefab = obj[GameManager.me.item_stuff[t]%obj.Count];
        GameObject[] points = GameObject.FindGameObjectsWithTag("Respawn");
        GameObject point = points[Random.Range(0,points.Length)];
        team[0].money --;
        team[0].unit_count ++;
        GameObject spawned = Instantiate(prefab,point.transform.position,point.transform.rotation);
        spawned.SendMessage("Set_Boss",t,SendMessageOptions.DontRequireReceiver);
        spawned.SendMessage("Set_Team",0,SendMessageOptions.DontRequireReceiver);
        spawned.SetActive(true);
        boss_life[t] = spawned;
       // Dims the matching ChangeLook image to half alpha while the boss is alive.
       change  [t].GetComponent<Image>().color = new Color(1,1,1,0.5f);
        team[0].all.Add(spawned);
    }
    
    public void create_fleche(int t){
        // The grenade starts at a random unit of team t, so team[t].all must not be empty.
        Vector3 pos = team[t].all	[	Random.Range(0,team[t].all.Count)	].transform.position;
    		Vector3 goal = team[(t+1)%2].goal.position;
    				// The integer Range gives an offset of -30 to 29 on x and z around the enemy
    				// goal, on the ground plane.
    				goal.x += Random.Range(-30,30);
    				goal.y = 0;
    				goal.z += Random.Range(-30,30);
                GameObject go = Instantiate(grenadier,pos,Random.rotation);
                ggrenade grenade = go.GetComponent<ggrenade>();
                grenade.target = goal;
    }
    public void player_def(){
    			StartCoroutine("use_def",0);
    }
    /// <summary>
    /// Calls ondef four times, 0.15 seconds apart, on random members of team t. The same unit can
    /// be picked more than once.
    /// </summary>
    public IEnumerator use_def(int t){
    	for (int i = 0; i < 4; i++) {
            GameObject unit = team[t].all[	Random.Range(0,team[t].all.Count)	];
            	Mobu perso = unit.GetComponent<Mobu>();
            	perso.ondef(t);
            yield return new WaitForSeconds(0.15f);
        }
    }
    public void BossDead(){
        foreach(ChangeLook item in change){
            if (item == null) {continue;}
            if (boss_life[System.Array.IndexOf(change, item)] == null) {
                item.GetComponent<Image>().color = new Color(1,1,1,1);
            }else{
                item.GetComponent<Image>().color = new Color(1,1,1,0.5f);
            }
        }
    }
    /// <summary>
    /// The opposing side gets one unit of money per death. The match ends as soon as either side's
    /// basic list is empty.
    /// </summary>
    public void dead(Basic_anim d ){
          if (d.team == 1) {
            team[0].money ++ ;
          }
          if (d.team == 0) {
            team[1].money ++ ;
          }
        team [ d.team].basic.Remove	(	d	);
        if (	team [ 0].basic.Count == 0	) {
        		easy.me.finish(" Super End");
        }
        if (	team [ 1].basic.Count == 0	) {
        		easy.me.finish(" Super End");
        }
    }
		void Update () {
				// Team 0's goal follows easy.me.hit_pos every frame, so team 0 units steer toward
				// that point.
				if(	team[0].goal != null) {	team[0].goal.transform.position = easy.me.hit_pos.position;}
				team [ 1].txt_score.text = team [ 1].score.ToString();
				team [ 0].txt_score.text = team [ 0].score.ToString ();
		}
}
