/*
 * Holds a unit's health, attack and team state and handles its damage and death. Start registers
 * the unit in easy.me's lists, spawns optional UI and skill objects and finds child components.
 * After one frame it runs setup, attaches a weapon and sets layer and tag from team. takedmg,
 * takethis and takedmgb all end in Hit, which adds random spread and a critical bonus, grants a
 * short invulnerability and calls check_if_life. check_if_life turns a unit at zero life into a
 * corpse and reports bot deaths to easy.me and GameManager.me.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Use;

public class info : MonoBehaviour {
    public GameObject Canvas;
    public GameObject Skill;
    /// <summary>
    /// dosetup makes Start call setup, create_weapon makes it spawn a weapon on the right hand
    /// bone, and end_on_dead makes this unit's death call easy.me.finish.
    /// </summary>
    public bool dosetup,force_easy,create_weapon,end_on_dead;
    public bool bot;
    public bool boss;
    public float life=5;
    public int max_life= 5;
    public float pow_atk=5;
    public int Energie;
    /// <summary>
    /// Set by Hit and cleared 0.1 seconds later by after_hit, so several hits in that window count
    /// once.
    /// </summary>
    public bool invu=false;
    public bool dead = false;
    /// <summary>
    /// Negative keeps the corpse; zero or more destroys the root object that many seconds after
    /// death.
    /// </summary>
    public float destroy_after;
    public bool see_txt;
    [HideInInspector]
    public Basic_anim basic;
    [HideInInspector]
    public Animator meca;
    public zmeca fast;
    public setup_class Setup;
    [HideInInspector]
    public deplace dep;
    [HideInInspector]
    public cible cib;
    [Header("DMG")]
    public float critique=1f;
    public float critique_factor=1.1f;
    [HideInInspector]
    public bool canmove=true;
    public bool select;
    public int iam;
    /// <summary>
    /// team indexes easy.me.team in Start and OnDisable, so it must be a valid index. Team 0 is
    /// handled as the player side.
    /// </summary>
    public int team;
    public int lvl;

    [System.Serializable]
    public class setup_class {
        public Stat life;
        public Stat pow_atk;
    }

    public void Set_bot(bool bo){bot=bo;}
    public void Set_boss(bool bo){boss=bo;}

    
    public void Set_team(int i){team=i;}
    public void Set_iam(int i){iam=i;}
    
    /// <summary>
    /// Raises the cap by 50 on each call and refills to it: life 20 of 100 becomes 150 of 150.
    /// </summary>
    public void heal(){
        max_life+=50;
        life =  max_life ;
    }
    /// <summary>
    /// Makes this object the selection that team-0 units compare against in Update.
    /// </summary>
    public void hitme(){
        easy.me.iam=this.gameObject;
    }

    
    public void Awake(){
         
    }
    /// <summary>
    /// Undoes the registration made in Start; nothing is removed when easy.me is null.
    /// </summary>
    public void OnDisable(){
        if(easy.me!=null){
            easy.me.all_info.Remove(this);
            easy.me.team[team].unit.Remove(this.gameObject);
        }
    }
    IEnumerator Start () {
       
        // Registration happens before the first yield, so the unit is listed from its first frame.
        easy.me.all_info.Add(this);
        easy.me.team[team].unit.Add(this.gameObject);

        if(Canvas!=null){
            GameObject canvas= GameObject.Instantiate(Canvas,transform.position,Quaternion.identity);
            canvas.transform.SetParent(transform);
            canvas.SetActive(true);
        }

        if(Skill!=null){
            // Skill is overwritten with its spawned copy, so from here on it refers to the
            // instance.
            Skill= GameObject.Instantiate(Skill,transform.position,transform.rotation);
            Skill.transform.SetParent(transform);
            Skill.SetActive(true);
        }
     
        // An Animator assigned beforehand is kept; otherwise the first one found among the
        // children is used.
        if(meca==null && this.gameObject.GetComponentInChildren<Animator>()!=null){
            meca= this.gameObject.GetComponentInChildren<Animator>();
        }

        if(this.gameObject.GetComponentInChildren<Basic_anim>()!=null){
            basic=this.gameObject.GetComponentInChildren<Basic_anim>();
        }
        if(this.gameObject.GetComponentInChildren<cible>()!=null){
            cib=this.gameObject.GetComponentInChildren<cible>();
        }
        
        if(this.gameObject.GetComponentInChildren<deplace>()!=null){
            dep=this.gameObject.GetComponentInChildren<deplace>();
        }
       
        // Defers setup and the weapon to the end of the first frame, after every Start in that
        // frame has run.
        yield return new WaitForEndOfFrame();
      
        if(dosetup){setup();}
        
        // meca must be set here, since the weapon is parented to its right hand bone.
        if(create_weapon){
            GameObject hand= meca.GetBoneTransform(HumanBodyBones.RightHand).gameObject;
            int addtenemy=0;if(bot){addtenemy=1;}
            // Bots take the weapon one place after the player's choice, wrapping with the modulo:
            // with 3 weapons and inweapon 2, a bot gets index 0.
            GameObject which_weapon=GameManager.me.weapon[(GameManager.me.inweapon + addtenemy)%GameManager.me.weapon.Count].iam;
            // Position and rotation are zeroed after parenting so the weapon sits exactly on the
            // hand bone.
            Transform sword= Instantiate(which_weapon.transform , hand.transform.localPosition, Quaternion.identity);
            sword.transform.parent =hand.transform;
            sword.transform.localEulerAngles = Vector3.zero;
            sword.transform.localPosition = Vector3.zero;
        }

        if(bot==true){
              yield return new WaitForSeconds(0.1f);
        }
        
        // Team 0 gets the Player layer and tag. Any other team gets GameController, which the
        // check below turns into bot = true.
        if(team==0){
            gameObject.layer = LayerMask.NameToLayer("Player");
            gameObject.tag="Player";
        
        }else{
            gameObject.layer = LayerMask.NameToLayer("GameController");
            gameObject.tag="GameController";
        }

        if(this.gameObject.CompareTag("GameController")){
               bot=true;
        }
    }
    public void Upgrade(){
        
        lvl++;
    }
    /// <summary>
    /// Bosses and bots take life and attack from GameManager.me.Calcul. The player path also writes
    /// GameManager.me.life, truncates life to an int, sets max_life to match and adds the selected
    /// perso's speed and nitro to dep.
    /// </summary>
    public void setup(){

        if(boss){
            life =  GameManager.me.Calcul( cc.Boss_Life);
           pow_atk = GameManager.me.Calcul( cc.Boss_atk);

            
            Debug.Log("Boss life "+life);
            Debug.Log("Boss atk "+pow_atk);
        }else{
            if(bot==true){
                life =  GameManager.me.Calcul( cc.Bot_life);
                pow_atk = GameManager.me.Calcul( cc.Bot_atk);
                
            }else{
              GameManager.me.life =  GameManager.me.Calcul( cc.Player_life );
              life = (int)GameManager.me.Calcul( cc.Player_life );
              max_life=(int)life;
              pow_atk = GameManager.me.Calcul( cc.Player_dmg );
              if(dep!=null){
                // These add to dep's current values, so each call to setup raises the limits
                // again.
                dep.max_speed.y+= GameManager.me.perso[GameManager.me.inperso].speed;
                dep.max_speed.z += GameManager.me.perso[GameManager.me.inperso].speed;
                dep.boost.y += GameManager.me.perso[GameManager.me.inperso].nitro;
              }
              
            }
            Debug.Log("Player life "+life);
            Debug.Log("Player atk "+pow_atk);
            
        
        }
        
    }
    public void takedmgb(){Hit(50);}
      public void takethis(float dmg){Hit(dmg);}
    /// <summary>
    /// A unit passed itself is ignored while alive. Otherwise the attacker's pow_atk is scaled by
    /// its fast.Dmg_Multiplier, or by 1 when it has none.
    /// </summary>
    public void takedmg(info action){

        if(action==this && dead==false){
            return;
        }
        float m=1f;
        if(action.fast!=null){m=action.fast.Dmg_Multiplier;}

        Debug.Log("Info takedmg"+ gameObject.name);
        Hit(action.pow_atk*m);

    }
    public void Hit(float dmg){

        // Nothing happens while fast.invu or invu is set, or once the unit is dead.
        if(fast!=null && fast.invu==true){return;}

            
        if(invu==false && dead==false){
           
            invu=true;
              bool is_critique=false;
            Debug.Log(dmg+"Info takedmg" + gameObject.name);
             

            // Adds up to 10% random spread: 50 damage becomes between 50 and 55.
            dmg += Random.Range(0, dmg *0.1f);
            if( Random.Range(0, 100)<critique){
                is_critique=true;
                dmg *=critique_factor;
            }
           
            // Only whole points come off life: 54.7 damage removes 54. Damage taken by a non-bot
            // unit is also added to easy.me.score.
            life -= (int)dmg;
           
            if(bot==false){easy.me.score += (int)dmg;}

            // Each component under the root with a hit method receives this; DontRequireReceiver
            // avoids an error when none has one.
            transform.root.BroadcastMessage("hit", SendMessageOptions.DontRequireReceiver);
            if(see_txt==true){
            // The floating number and the easy.me.Calcul_dmg call both happen only when see_txt is
            // set.
            GameObject txt= (GameObject) GameObject.Instantiate(Resources.Load("txt_dmg"), this.transform.position, Quaternion.identity);

            easy.me.Calcul_dmg(dmg);
            txt.GetComponent<txtdmg> ().st = GameManager.me. txt_int(dmg);
            if(is_critique==true){
                txt.GetComponent<txtdmg> ().iscritique=true;
            }
            }

            if(meca!=null && meca.isInitialized==true){
                // The hit flag is set only when layer 0 is not already in the Base Layer.hit
                // state.
                int hashCourant = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
                if(hashCourant != Animator.StringToHash("Base Layer.hit")){
                    meca.SetBool("hit", true);

                }
            }
            check_if_life();
          
            // Clears invu after 0.1 seconds; hits arriving before then are dropped by the check
            // above.
            Invoke("after_hit",0.1f);
        }
    }
    public void check_if_life(){
        // dead is set inside this block, so the death handling runs once and later calls fall
        // through.
        if(life<=0 && dead==false){


            if(end_on_dead==true){
                easy.me.finish(this.name + " End ");
            }

            dead =true;
            // Untagging the root takes the corpse out of tag-based lookups such as
            // FindGameObjectsWithTag.
            transform.root.tag="Untagged";
            transform.root.BroadcastMessage("Set_dead", true, SendMessageOptions.DontRequireReceiver);
            if(meca!=null && meca.isInitialized==true){
                meca.SetBool("dead", true);
            }

            // A child instance_Random is detached, and the first MeshRenderer under it gets a
            // convex MeshCollider. The child also gets a Rigidbody pushed by an explosion at its
            // own position, so it breaks off as loose debris.
            if(this.gameObject.GetComponentInChildren<instance_Random>()!=null){
                instance_Random inst_con = this.gameObject.GetComponentInChildren<instance_Random>();
                inst_con.transform.parent=null;
                MeshRenderer mesh= inst_con.transform.GetComponentInChildren<MeshRenderer>();
                mesh.gameObject.AddComponent<MeshCollider>();
                mesh.gameObject.GetComponent<MeshCollider>().convex=true;

                inst_con.gameObject.AddComponent<Rigidbody>();
                inst_con.gameObject.GetComponent<Rigidbody>().AddExplosionForce(10f, inst_con.transform.position, 10f);
            }

            // Disables every script on this object and its children, this one included, so this
            // Update stops running.
            if(this.gameObject.GetComponentsInChildren<MonoBehaviour>().Length>0){
            foreach(MonoBehaviour starscript in this.gameObject.GetComponentsInChildren<MonoBehaviour>()){
                if(starscript!=null){
                starscript.enabled = false;
                }
            }
            }
           
            // Bodies are halted and stop falling, so the corpse stays where it died.
            foreach(Rigidbody rb in this.gameObject.GetComponentsInChildren<Rigidbody>()){
                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
                rb.useGravity = false;
            }

           
            // Movement and control components are destroyed rather than disabled; only the
            // CapsuleCollider is merely switched off.
            if(this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>()!=null){
                this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop(); 
                Destroy ( this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>());
            }
            if(this.gameObject.GetComponent<CapsuleCollider>()!=null){
                this.gameObject.GetComponent<CapsuleCollider>().enabled=false; 
            }
            if(this.gameObject.GetComponent<deplace>()!=null){
                Destroy ( this.gameObject.GetComponent<deplace>());
            }
            if(this.gameObject.GetComponent<cible>()!=null){
                Destroy ( this.gameObject.GetComponent<cible>());
            }
            if(this.gameObject.GetComponent<MecaBot>()!=null){
                Destroy ( this.gameObject.GetComponent<MecaBot>());
            }
            if(this.gameObject.GetComponent<MecaMagnitude>()!=null){
                Destroy ( this.gameObject.GetComponent<MecaMagnitude>());
            }
            if(this.gameObject.GetComponent<CharacterController>()!=null){
                Destroy ( this.gameObject.GetComponent<CharacterController>());
            }

            if(basic!=null){
               if(basic.car!=null){ Destroy (basic.car); }
               if(basic.fake_target!=null){ Destroy (basic.fake_target.gameObject); }
               
            }
            
           
            if(destroy_after>=0){Destroy(this.gameObject.transform.root.gameObject,destroy_after);}
         
            // A bot's death raises the selected perso's level by one when any perso exists. A boss
            // then sets youwin, adds 2500 to 4999 score (the integer Random.Range excludes 5000),
            // and raises ilvl and fakeloot. An ordinary bot calls easy.me.bot_dead instead.
            if(bot==true){


                  if(GameManager.me.perso.Count >0){  GameManager.me.perso[GameManager.me.inperso].level+=1; }
            
                if(boss==true){
                      easy.me.youwin = true;

                        easy.me.score+=Random.Range(2500, 5000);
                        GameManager.me.ilvl++;
                           GameManager.me.fakeloot++;
                          

                }else{
                    easy.me.bot_dead();
                }
                         
           
          }
          
          
          
        }
    }
     public void after_hit(){
        invu=false;
     }
    /// <summary>
    /// Only team-0 units track selection: select mirrors whether easy.me.iam is this object. On the
    /// frame it turns from true to false, cible's target becomes the newly selected object, if
    /// there is one.
    /// </summary>
    void Update(){
       
       if(team==0){

            bool before=select;

            if(easy.me.iam==this.gameObject){
                select=true;
            }else{
                select=false;
            }

            if(select==false && before==true && cib!=null){
                Debug.Log("Info have Deselect "+ name);
                if(easy.me.iam!=null){
                    cib.Target = easy.me.iam;
                }
            }
       }

        
    }
}
