/*
 * Drives one battle unit on a NavMesh. It wanders near its team's goal, takes random and nearest
 * enemies as targets, and reacts to the static easy.onatk, ondef, onboost and onbot events. Units
 * are never destroyed on death: Set_Dead stops the agent and plays the death animation, and
 * After_Dead revives the unit in place. The enemy team is always (team+1)%2, read from moba.me's
 * lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Mobu : MonoBehaviour {
    public int iam;
    public int team;
    public bool isdead;
    public moba mob;
    public Animator meca;
    public UnityEngine.AI.NavMeshAgent nav;
    public Transform Target;
    public Transform Goal;
    public Transform Target_close;

    public Rigidbody rig;
    public float distance;
    public bool is_on_boost;
    /// <summary>
    /// Called by moba through SendMessage right after Instantiate, so team and Goal are set before
    /// Start runs.
    /// </summary>
    public void Set_Team(int t){
    				team = t;
    				Goal = moba.me.team[t].goal;
    }
    public void Setup(){
    }
    IEnumerator    Start () {
        nav = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        mob = moba.me;
        nav.SetDestination(mob.team[team].goal.position);
        // The integer Range makes Change run every 3, 4 or 5 seconds.
        Invoke("Change",Random.Range(3,6));
        yield return new WaitForSeconds(0.1f);
        meca = gameObject.GetComponentInChildren<Animator>();
        Invoke("check",Random.Range(1.1f,3.3f));
        rig  = gameObject.GetComponent<Rigidbody>();
    }
    public void check(){
      // Refreshes the enemy that onatk tests for melee range, every 1.1 to 3.3 seconds.
      Target_close = easy.me.proche(	mob.team[(team+1)%2].all,transform.position	).transform;
      Invoke("check",Random.Range(1.1f,3.3f));
    }
    public void Change(){
        // Rescheduling comes before the isdead check, so the loop keeps running through death and
        // resumes afterward.
        Invoke("Change",Random.Range(3,6));
        if(isdead) {return;}
        Target = mob.team[(team+1)%2].all[	Random.Range(0,mob.team[(team+1)%2].all.Count)	].transform;
    				// Units do not head to their Target. They wander to a random point within
    				// about 30 units of their own goal.
    				Vector3 pos = Goal.transform.position;
    				pos.x += Random.Range(-30,30);
    				pos.y = 0;
    				pos.z += Random.Range(-30,30);
    				nav.SetDestination(pos);
    }
    public void shoot(){
        if (isdead) {
            
        }
    }
    public void Set_Dead(){
        // The guard stops repeated kills from scoring twice or stacking After_Dead calls.
        if(isdead) {return;}
        isdead = true;
        nav.Stop();
        mob.team[(team+1)%2].score++;
        easy.me.score ++;
        if (meca != null) {meca.SetBool("dead",true);}
        Invoke("After_Dead",Random.Range(0.75f,3f));
    }
    public void After_Dead(){
         if (meca != null) {meca.SetBool("dead",false);}
        isdead = false;
        nav.Resume();
        CancelInvoke("Change");
        Change();
    }
    public void takexplosion(int dmg){
    		Set_Dead();
    }
    public void LateUpdate(){
    			if(rig == null) {return;}
        	Vector3 vel = rig.velocity;
        	// Bleeds off physics velocity at 5 units per second each second, so a knockback of 10
        	// fades in 2 seconds.
        	vel = Vector3.MoveTowards(vel,Vector3.zero,Time.deltaTime * 5f);
        	rig.velocity = vel;
    }
    void Update () {
    		if (Target == null) {
    				Target = mob.team[(team+1)%2].all[	Random.Range(0,mob.team[(team+1)%2].all.Count)	].transform;
    				return;
    		}
            distance = Vector3.Distance(transform.position,Target.position );
            if (distance < 3) {
            }
            if (meca != null) {meca.SetFloat("magnitude",nav.velocity.magnitude);}
    }
    public void OnEnable(){
           		easy.onatk +=   onatk;
							easy.ondef +=   ondef;
							easy.onboost +=   onboost;
							easy.onbot +=   onbot;
    }
    void OnDisable(){
            	// Unsubscribing in both OnDisable and OnDestroy is harmless, because removing a
            	// handler that is not attached does nothing.
            	easy.onatk -=   onatk;
							easy.ondef -=   ondef;
							easy.onboost -=   onboost;
							easy.onbot -=   onbot;
    }			
    void OnDestroy(){
            	easy.onatk -=   onatk;
							easy.ondef -=   ondef;
							easy.onboost -=   onboost;
							easy.onbot -=   onbot;
    }
    /// <summary>
    /// gg names the team that does not act: every living unit of another team whose nearest enemy
    /// is within 3 units kills it.
    /// </summary>
    public void onatk(int gg){
    				if (isdead) {return;}
    				if (team == gg) {return;}
    				if (Target_close == null) {return;}
            distance = Vector3.Distance(transform.position,Target_close.position);
            if (distance < 3f) {
            				meca.SetBool("atk",true);
            				easy.me.Draw_Particule(transform,1);
            				Target_close.GetComponent<Mobu>().Set_Dead();
            }
    
    }
    public IEnumerator SpecialShoot(){
    				Vector3 p = transform.position;
    				p.y += 0.75f;
    				Sonman.me.play_sound(Sonnore.bonus,transform.position);
    				for (int i = 0; i < 3; i++) {
    						yield return new WaitForSeconds(0.1f);
    						// Three random enemies are killed 0.1 seconds apart. A pick that is
    						// already dead is ignored by Set_Dead.
    						mob.team[(team+1)%2].all[	Random.Range(0,mob.team[(team+1)%2].all.Count)	].GetComponent<Mobu>().Set_Dead();
    				}
    		
    }
    public void ondef(int gg){
    				if (isdead) {return;}
    				// Only living team 0 units respond, so use_def(1) from moba has no effect
    				// here.
    				if (team != 0) {return;}
    				StartCoroutine("SpecialShoot");
    }
    public void onboost(int gg){
    				if (isdead) {return;}
    				if (team != 0) {return;}
    				// The flag prevents stacking, so stop_boost's halving restores exactly the
    				// values before the doubling.
    				if (is_on_boost) {return;}
    				is_on_boost = true;
    				nav.acceleration *= 2f;
    				nav.speed *= 2f;
    				nav.angularSpeed  *= 2f;
    				Invoke("stop_boost",0.75f);
    				
    }
    public void stop_boost(){
    				is_on_boost = false;
    				nav.acceleration /= 2f;
    				nav.speed /= 2f;
    				nav.angularSpeed  /= 2f;
    				
    }
    public void onbot(int gg){
    				if (isdead) {return;}
    				if (team == 0) {return;}
    		
    }
}
