/*
 * Builds a checkerboard of Block tiles, spawns five units per team on random tiles of each side,
 * and runs the match. A player tap is raycast onto a tile to select a unit of the side in who_play
 * or to move the selected one, while a timed ia routine moves a team 1 bot every 1.5 to 3 seconds
 * next to the weakest team 0 unit. Units report deaths through Check_end, which ends the match
 * when a side is empty. up_score shows each team's summed life every 0.15 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine.UI;

using System; 
using DG.Tweening;

public class damier : MonoBehaviour {
	
	public delegate void Resest(); 
	public static event Resest OnResest; 

	public int select;
	public int state;

	public int who_play;

	public rpg select_unit ;
	
	public GameObject block;
	public Transform parent;
	
	public List<Block> allbock = new List<Block>();
	public List<Block> onlyblock = new List<Block>();
	public List<rpg> onlyunit = new List<rpg>();

	public int x;
	public int y;
	
	public Text console;
	
	public GameObject obj_action;
	public GameObject text_dmg;
	public GameObject obj_select;
	
	/// <summary>
	/// Per-side data: create holds tiles still free for spawning, inplay the living units, color
	/// tints that side's damage text, and txt shows the summed life.
	/// </summary>
	[System.Serializable]
	public class Team{
		
		public List<Block> create = new List<Block>();
		
		public GameObject king;
		public GameObject[] unit;
		
		public List<rpg> inplay = new List<rpg>();

		public Color color;
		
		public Text txt;

		
	}

	public List<Team> team = new List<Team>();

	public Material[] mat;

	public Button myButton;


	public GameObject bot_Ia;


	// Use this for initialization
	void Start () {
	
		Debug.Log(UnityEngine.Random.Range(30,155));

		// Create_Unit reads onlyblock, which Action fills, so the board must already exist when
		// Start runs.
		Create_Unit();

		Invoke("ia",UnityEngine.Random.Range(1.5f,3f));
		InvokeRepeating("up_score",0.15f,0.15f);

	
	}

	public void up_score(){

		int t = 0;
		
		for (int e = 0; e <team[0].inplay.Count; e++) {
			
			t+= team[0].inplay[e].life;
		}

		team[0].txt.text = t.ToString();

		   t=0;
		
		for (int e = 0; e <team[1].inplay.Count; e++) {
			
			t+= team[1].inplay[e].life;
		}

		team[1].txt.text =t.ToString();

	}

	public void ia (){

		rpg ia = null;
		rpg ia_stategy = null;
		foreach( rpg r in team[1].inplay){

			// Prefers a bot with no targets that is not moving; if several qualify, the last one
			// in inplay wins.
			if(r.target_all.Count == 0 && !r.iplay == true){
				ia = r;
			}				
		}

		// Otherwise any bot is picked at random; Range(0, Count) never returns Count.
		if (ia == null){
			ia = team[1].inplay[ UnityEngine.Random.Range(0,team[1].inplay.Count)].GetComponent<rpg>();
		}
		
		rpg[]bots = team[1].inplay.ToArray();
		
		
		  GameObject near_bot = null;
		if(bots.Length > 1){
		   near_bot = proche( bots.Select(o => o.gameObject).ToList() ,ia.transform.position);
		   
		}	
		if(near_bot!= null){
		  ia_stategy = near_bot.GetComponent<rpg>();
		}
		
		rpg[]players = team[0].inplay.ToArray() ;
		
		// The player unit with the lowest life is the one the bot tries to approach.
		rpg cible =players.OrderBy(b => b.life).FirstOrDefault();
		
	

		GameObject near_player = null;

		 if(players.Length > 0){
		  near_player = proche( players.Select(o => o.gameObject).ToList() ,ia.transform.position);
		 
		}

		
		// close returns a random free neighbour of that unit's tile; if there is none, the search
		// falls back to the player unit nearest the bot.
		Block block = close(cible.pos);

		if(block == null){

			 block = close( near_player.GetComponent<rpg>().pos);

		}
		ia.move(block);

		// Reschedules itself, so the bot keeps acting until Check_end cancels the invoke.
		Invoke("ia",UnityEngine.Random.Range(1.5f,3f));
	}

	public void fast(){


		OnResest();
	}

	/// <summary>
	/// Rebuilds the board: removes old tiles and units, then lays out x by y tiles at height -1.
	/// </summary>
	public void Action(){
		
		foreach(Block b in onlyblock){
			DestroyImmediate(b.gameObject);
		}
		
		
		foreach( rpg r in onlyunit){
			DestroyImmediate(r.gameObject);
		}
		
		allbock.Clear();
		onlyblock.Clear();
		
		onlyunit.Clear();
		
		// allbock is padded with nulls to x*10*y entries so it can be indexed directly by tile id.
		for(int j = 0; j < (x*10*y); j++){
			
			allbock.Add(null);
		}
		
		
		for(int i = 0; i < x ; i++){
			for(int a = 0; a < y ; a++){
				
				GameObject block  = Instantiate(this.block,new Vector3(i,-1,a) , Quaternion.identity);
				block.transform.parent = parent;
				
				block.GetComponent<Block>().dam =this;
				
				// Tile id is i*10 + a, so tile (3,4) gets id 34; the same id names the object and
				// is stored in iam.
				allbock[(i*10) +a ] = block.GetComponent<Block>();
				onlyblock.Add(block.GetComponent<Block>());
				
				(block.name) = ((i*10) +a).ToString();
				
				
				block.GetComponent<Block>().iam = (i*10) +a;
				
				// Even i+a gets mat[0] and odd gets mat[1], giving the checker pattern.
				if((i+ a)%2 == 0){
					block.GetComponentInChildren<Renderer>().material = mat[0]; 
				}else{
					
					block.GetComponentInChildren<Renderer>().material = mat[1]; 
				}
				
				
				block.SetActive(true);
				
			}
		}
		
		
		
	}
	
	
	public void Create_Unit(){
		
		// Team 0 may spawn only on tiles with id above 50, team 1 only below 20, which keeps the
		// two sides apart.
		team[0].create = onlyblock.Where(b => b.iam >50).ToList();
		team[1].create = onlyblock.Where(b => b.iam <20).ToList();
		
		team[0].inplay.Clear();
		team[1].inplay.Clear();
		
		for(int j = 0; j<2 ;j++){
			for(int i = 0; i < 5;i++){
				
				// Each chosen tile is removed from create after use, so no two units of a side
				// start on the same tile.
				int n = UnityEngine.Random.Range(0,team[j].create.Count);
				
				// Player unit i comes from the i-th GameManager character entry; team 1 always
				// uses the bot prefab.
				GameObject unit=GameManager.me.perso[i].iam;
				
				if(j == 1){
					unit = bot_Ia;
				}
				
				GameObject clone =    Instantiate(unit,
				                                  new Vector3(team[j].create[n].transform.position.x,0,team[j].create[n].transform.position.z)
				                                  , Quaternion.identity);
				
				
				clone.GetComponent<rpg>().team = j;
				clone.GetComponent<rpg>().dam = this;
				
				clone.GetComponent<rpg>().pos= team[j].create[n];
				
				team[j].create[n].unit = clone.GetComponent<rpg>();
				
				team[j].create[n].team = j;
				
				team[j].inplay.Add(clone.GetComponent<rpg>());
				
				team[j].create.RemoveAt(n);
				
				onlyunit.Add(clone.GetComponent<rpg>());
				
				
				// set_iam delivers i before the unit's Start, where rpg uses it to read its
				// character stats.
				clone.BroadcastMessage("set_iam",i,SendMessageOptions.DontRequireReceiver);
				
				clone.GetComponent<rpg>().enabled = true;
				
			}
		}
		
		
		// Preselects the first player unit so a tap on a free tile moves it at once.
		select_unit=  team[0].inplay[0];

	}

	/// <summary>
	/// Called by rpg.take_dmg after a unit leaves inplay; an empty team 1 means the player wins.
	/// </summary>
	public void Check_end(){

		if (team[0].inplay.Count == 0 || team[1].inplay.Count == 0){
			if(team[1].inplay.Count == 0){

				easy.me.youwin = true;
			}

			CancelInvoke("ia");

			for(int i = 0 ; i< team[0].inplay.Count ; i++){
				
				// Each surviving player unit raises the level of its GameManager character,
				// indexed by iam.
				GameManager.me.perso[team[0].inplay[i].iam].level++;

			}
			easy.me.finish("DAmier Check End");

		}
	}
	
	// Update is called once per frame
	void Update () {

		if(console != null){
			console.text = select.ToString();
		}

		if(select_unit!= null){
			obj_select.transform.position = select_unit.transform.position;

		}else{
			// With nothing selected, the marker is parked far below the board.
			obj_select.transform.position = new Vector3(0,-100,0);
			   
		}   
		
	}

	/// <summary>
	/// Picks a random tile from the given tile's block_hit list whose team is -1 (unoccupied);
	/// returns null when none is free, and move ignores null.
	/// </summary>
	public Block close( Block block){
		
		Debug.Log("Close");
		
		List<Block>free = block.block_hit.Where( b => b.team == -1).ToList();
		
		if(free.Count != 0){
			Block pos = free[UnityEngine.Random.Range(0,free.Count)];

			
			return pos;
		}
		
		return null;
	}
	
	
	public virtual void  On_TouchDown(Gesture gesture){





		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(gesture.position);

		if (Physics.Raycast(ray, out hit,5000, layer_ground.value))
		{	

		
			down = true;

			// bocker de damier 
			hitblock = hit.collider.gameObject.GetComponent<Block>();
			hitunit = hitblock.unit; // unit selon le block cliquer
			
			select = hitblock.iam;

			// Only a unit of the side in who_play becomes selected; tapping another of your units
			// reselects it without moving, since select_unit then equals hitblock.unit.
			if (hitunit!= null && who_play== hitunit.team){
				select_unit = hitunit;

			}

			if(select_unit!= null){
				
				if(hitblock.unit ==null){
						select_unit.move(hitblock);

				}
					
				else if(select_unit!= hitblock.unit){
		
						// Tapping an occupied tile, such as an enemy's, moves the selected unit to
						// a random free neighbour of that tile.
						select_unit.move(close(hitblock));
	
				}

			}
			
		}else{
			
			down = false;
		}
		
	}
	
	
	
	
	
	void OnEnable(){
		// Removed again in both OnDisable and OnDestroy; removing a freshly built delegate works
		// because delegates compare equal by target and method.
		EasyTouch.On_TouchDown += new EasyTouch.TouchDownHandler(On_TouchDown);

	}
	
	
	void OnDisable(){
		UnsubscribeEvent();
		
	}
	
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	
	void UnsubscribeEvent(){
		EasyTouch.On_TouchDown -= new EasyTouch.TouchDownHandler(On_TouchDown);

	}



	
	public Block hitblock;
	public rpg hitunit;
	
	
	public LayerMask layer_ground ;
	
	
	public bool down;
	
	
	
	public GameObject proche(List<GameObject> arrayPlayers, Vector3 pos)   
	{
		GameObject tMin =  null;
		// Objects 1000 or more away are never chosen, so proche returns null if none is closer.
		float minDist =  1000;
		
		foreach(GameObject player in arrayPlayers)   
		{
			float dist = Vector3.Distance(player.transform.position,pos); 
			if (dist < minDist) 
			{
				minDist = dist;
				tMin = player;
			}
		}
		return tMin;
	 }	

}
