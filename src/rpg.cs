/*
 * One board unit with stats, a tile position, movement and automatic attacks. move claims a new
 * Block and lists enemy units on neighbouring tiles; Update then slides the unit there and, once
 * it stops, calls oneshoot on a timer. take_dmg lowers life and at zero frees the tile, leaves
 * inplay and asks damier to check for the end. Start adds stats from the GameManager character
 * chosen by iam.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class rpg : MonoBehaviour {

	public int life = 50;
	public int atk = 5;
	public int def = 2;
	public int mtk =3;
	public int spd = 4;

	public float nextFire = 1f;
	public float fireRate = 1.5f;
	
	public damier dam;
	public Block pos;

	public int team;

	// ia
	public bool iplay;
	public int skill;

	public GameObject[] obj_shoot;

	public List<rpg> target_all;
	
	public int iam;
	
	
	public int total_dmg_take;
	public int total_dmg_make;
	
	public int level;
	public int xp;
	
	public int bonus_atk;
	public int bonus_def;
	public int bonus_spd;
	public int bonus_mtk;


	public bool dead;


	public Animator meca;

	public List<Block> bb;
	// Use this for initialization
	void Start () {
		
		meca = gameObject.GetComponentInChildren<Animator>();
		
		// Attaches a dam.obj_action instance as a child so it follows the unit.
		GameObject oi = Instantiate(dam.obj_action,transform.position , Quaternion.identity);
		
		oi.transform.parent = transform;
		
		// pos was set by Create_Unit; moving onto the same tile registers the unit there and
		// computes its first targets.
		move(pos);
		
		// iam is set by the set_iam broadcast before Start, so it selects this unit's character; a
		// speed of 3 adds 15 life.
		life += GameManager.me.perso[iam].speed*5;
		atk +=  GameManager.me.perso[iam].atk;

		def +=  GameManager.me.perso[iam].def;

		mtk +=  GameManager.me.perso[iam].nitro;

		level += GameManager.me.perso[iam].level;

	}
	
	public void set_iam(int i){
		
		iam =i ;
	}
	
	void OnEnable(){
		
		// Each handler is removed again in OnDisable, so disabled or destroyed units are not
		// called when fast raises the event.
		damier.OnResest += reset; 
		damier.OnResest += satk; 
		damier.OnResest += sheal; 
		damier.OnResest += sdef; 
		damier.OnResest += sboost; 
		
	}
	
	void OnDisable(){
		
		damier.OnResest -= reset; 
		damier.OnResest -= satk; 
		damier.OnResest -= sheal; 
		damier.OnResest -= sdef; 
		damier.OnResest -= sboost; 
		
	}
	
	void reset(){
		
		if(dam.select == pos.iam){
			
		}
	}
	
	public void satk(){
		
		
		
		
	}
	
	public void sheal(){
		
		
	}
	
	public void sboost(){
		
		
	}
	
	public void sdef(){
		
		
	}

	public void move(Block here){


		if(here == null){
			Debug.Log("Move Null");
			return;
		}

		// The old tile is cleared before the new one is claimed, so moving onto the same tile
		// still leaves it owned.
		pos.unit = null;
		pos.team = -1;
		
		pos= here;
		
		pos.team = team;

		pos.unit = this;

		// Sets iplay so Update slides the unit onto the tile and holds its fire until it arrives.
		iplay = true;

		target_all.Clear();
		
		// Enemy neighbours are block_hit tiles whose team is neither -1 (free) nor this unit's
		// team.
		bb =pos.block_hit.Where(b => b.team !=-1 && b.team != team).ToList();

		target_all = bb.Select(b => b.unit).ToList();

		for(int i = 0 ; i <  bb.Count ; i++)
			
		{

				if(bb[i].unit!= null){
					target_all.Add(bb[i].unit);
					
				}
		}
	

	}


	
	public void oneshoot(){
		
		
		
		target_all.Clear();
		bb =pos.block_hit.Where(b => b.team !=-1 && b.team != team).ToList();
		
		for(int i = 0 ; i <  bb.Count ; i++)
			
		{
			
			if(bb[i].unit!= null){

				// Enemies that are still moving are skipped.
				if(!bb[i].unit.iplay){
					target_all.Add(bb[i].unit);
					
				}
			}
			
		}


		if(target_all.Count != 0){
			
			  target = target_all[UnityEngine.Random.Range(0,target_all.Count)];
			if(target!= null){
				
				Vector3 pos1 = target.gameObject.transform.position;
				
				pos1.y= transform.position.y;
				transform.LookAt(pos1);
				

				target.meca.SetBool("hit",true);
				meca.SetBool("atk",true);
				
				
				GameObject dmg = Instantiate(dam.text_dmg,target.transform.position , Quaternion.identity);
				
				
				TextMesh txt = dmg.GetComponentInChildren<TextMesh>();
				
				
				txt.color = dam.team[team].color;
				
				
				
				// Damage is atk minus the target's def, floored at 0, plus 1 or 2: atk 5 against
				// def 2 deals 4 or 5.
				int amount = Mathf.Max(atk-target.def, 0)+ UnityEngine.Random.Range(1,3);
				
				txt.text = amount.ToString();
				
				target.take_dmg(amount);
				
				
				total_dmg_make += amount;
				
				
				Destroy(dmg,1.5f);
				
			}
		}
		
		
		// The next attack waits fireRate plus 1.5 to 7 seconds, even when no target was found.
		nextFire = Time.time + fireRate+ UnityEngine.Random.Range(1.5f,7f);
		
	}


/// <summary>
/// Picks a random entry of the given list, launches obj_shoot[skill] toward a point half a unit
/// above this unit's height, and applies damage at once with the same formula as oneshoot.
/// </summary>
public void shoot(List<rpg> target_all){



		target = target_all[UnityEngine.Random.Range(0,target_all.Count)];
		if(target!= null){
			
			Vector3 pos1 = target.gameObject.transform.position;
			
			pos1.y= transform.position.y+ 0.5f;
			

			GameObject shot = Instantiate(obj_shoot[skill],transform.position + new Vector3( 0f,0.5f,0),Quaternion.identity);	

			shot.GetComponent<mijump>().move_to = pos1;

			pos1.y= transform.position.y;
			transform.LookAt(pos1);
			

			meca.SetBool("shoot",true);
			target.meca.SetBool("hit",true);
			
			
			GameObject dmg = Instantiate(dam.text_dmg,target.transform.position , Quaternion.identity);


			TextMesh txt = dmg.GetComponentInChildren<TextMesh>();
			
			
			txt.color = dam.team[team].color;
			

			
			int amount = Mathf.Max(atk-target.def, 0)+ UnityEngine.Random.Range(1,3);
			
			txt.text = amount.ToString();
			
			target.take_dmg(amount);


			total_dmg_make += amount;
			

			Destroy(dmg,1.5f);
			
		}



}

	/// <summary>
	/// Every point of damage also adds to the score. On death the unit leaves inplay before
	/// Check_end runs, so the count already excludes it, and the object is removed 1.5 seconds
	/// after the dead animator flag is set.
	/// </summary>
	public void take_dmg(int amount){

		life -= amount;
		
		total_dmg_take += amount;


		easy.me.score +=amount;


		if(life <= 0){

			dead =true;

			meca.SetBool("dead",true);

			dam.team[team].inplay.Remove(this);
			
			
			pos.unit = null;
			
			pos.team = -1;

			dam.Check_end();
			
			Destroy(gameObject,1.5f);
		}

	}
	
		public Vector3 calcul_velocity;
		public Vector3 last_pos;

		public float Magnitude;
	// Update is called once per frame
	void Update () {


		if(dead){
			return;
		}

		if(iplay){
			
			
			Vector3 offset = new Vector3(0,.5f,0);
			Vector3 move =  this.pos.transform.position + offset;
			// The offset's y is overwritten, so a unit always stands at -0.5.
			move.y = -0.5f;
			transform.position = Vector3.MoveTowards( transform.position , move , Time.deltaTime * 15 );
			
			// Pushed forward on each moving frame, so the first attack comes at least fireRate
			// after arrival.
			nextFire = Time.time + fireRate;
			
			// MoveTowards lands exactly on the target point, so this test ends the move.
			if( transform.position == move){
				
				iplay = false;
			}
			
			Vector3 pos2 = calcul_velocity;
			pos2.y =  transform.position.y;
			transform.LookAt(pos2);
			
		}else{
			
			if (Time.time > nextFire  && !iplay){
				oneshoot();
				
			}
		}

		// Speed is estimated from the displacement over the frame: moving at 15 units per second
		// gives a Magnitude of 15, which drives the Animator.
		calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
		
		Magnitude  = calcul_velocity.magnitude;
		
		last_pos = transform.position;
		
		
		meca.SetFloat("Magnitude",Magnitude);


	}



	public rpg target;


}
