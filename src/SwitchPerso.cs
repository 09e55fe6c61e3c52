/*
 * Switches the player between walking and riding a vehicle. Start waits for easy.me.player to
 * exist and then calls ENTRER once. After that, the "change" button or Change_automatique calls
 * ENTRER or SORTIE depending on inperso. While inperso is false, the player is pinned to
 * easy.me.car on every frame and every physics step. ENTRER and SORTIE flip inperso and toggle the
 * scriptPlayer and scriptCheval lists rather than setting them, so they must be called alternately
 * to stay in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SwitchPerso : MonoBehaviour
{
    /// <summary>
    /// True while the player is on foot. False while riding, which is when Update and FixedUpdate
    /// hold the player at the car.
    /// </summary>
    public bool inperso;
    /// <summary>
    /// Gates the switch button. Each press clears it and after restores it one second later, so
    /// presses closer together than that are ignored.
    /// </summary>
    public bool ready;
    public Animator Perso;
    public Collider colide;
    public Rigidbody rig;
    public Animator Beast;
    public GameObject[] UIcheval;
    public GameObject[] UIperso;
    public List<MonoBehaviour> scriptPlayer;
    public List<MonoBehaviour> scriptCheval;
    public follow fol;
    public AudioClip clip;
    public GameObject RunBouton;
    public AudioSource son;

    public Tagg Tag_out;
    /// <summary>
    /// Offset from the car's position at which the riding player is held.
    /// </summary>
    public Vector3 off;

    public GameObject Car;
    /// <summary>
    /// Index into GameManager.me.car of the prefab to spawn for Car, read from the Box's info.iam.
    /// </summary>
    public int Car_iam;
    public bool Check_Car;
    public GameObject bouton_switch;
    /// <summary>
    /// When set, a switch made while ready is true calls easy.me.finish("show_end"). Button presses
    /// clear ready first, so from Update only Change_automatique can trigger it.
    /// </summary>
    public bool show_end;

    bool check()
    {
        if (easy.me.player!=null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Waits for the player because Perso and every later switch read easy.me.player. ready stays
    /// false during this first ENTRER, so it never calls finish. With Check_Car set, checkCar has
    /// not yet run, so unless Car was assigned beforehand this ENTRER returns at once.
    /// </summary>
    IEnumerator Start(){
        yield return new WaitUntil(() => check());
        Perso=easy.me.player.GetComponentInChildren<Animator>();

        if(Check_Car){InvokeRepeating("checkCar",1f,1f);}
         ENTRER();
        yield return new WaitForSeconds(0.5f);
        ready=true;
    }

    /// <summary>
    /// Freezes the vehicle after leaving it. Scripts, including those on inactive children, and
    /// audio are disabled, and rigidbodies become kinematic without gravity so the car stays where
    /// it was left.
    /// </summary>
    public void desactive_car()
    {
        if(easy.me.car==null)return;
        if (easy.me.car.GetComponentsInChildren<MonoBehaviour>(true).Length > 0)
        {
            foreach (MonoBehaviour s2 in easy.me.car.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (s2 != null) {s2.enabled = false;}
                ;
            }
        }
        if (easy.me.car.GetComponentsInChildren<Rigidbody>().Length > 0)
        {
            foreach (Rigidbody s in easy.me.car.GetComponentsInChildren<Rigidbody>())
            {
                s.useGravity = false; s.isKinematic = true;
            }
        }
        if (easy.me.car.GetComponentsInChildren<AudioSource>().Length > 0)
        {
            foreach (AudioSource s1 in easy.me.car.GetComponentsInChildren<AudioSource>())
            {
                if (s1 != null) {s1.enabled = false;}
            }
        }
    }

    /// <summary>
    /// Mirrors desactive_car for entering. Audio sources on inactive children are re-enabled too,
    /// but only rigidbodies on active children get physics back.
    /// </summary>
    public void Active_car()
    {
        if(easy.me.car==null)return; 
        if (easy.me.car.GetComponentsInChildren<MonoBehaviour>(true).Length > 0)
        {
            foreach (MonoBehaviour s2 in easy.me.car.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (s2 != null) {s2.enabled = true;}
            }
        }
        if (easy.me.car.GetComponentsInChildren<AudioSource>(true).Length > 0)
        {
            foreach (AudioSource s1 in easy.me.car.GetComponentsInChildren<AudioSource>(true))
            {
                if (s1 != null) {s1.enabled = true;}
            }
        }
        if(easy.me.car.GetComponentsInChildren<Rigidbody>().Length>0){foreach (Rigidbody s in easy.me.car.GetComponentsInChildren<Rigidbody>()) { s.useGravity = true; s.isKinematic = false; }}
    }

    public void after()
    {
        ready=true;
    }

    /// <summary>
    /// Holds the rider at the car's position plus off, with the car's rotation, in physics steps.
    /// Update repeats this for rendered frames.
    /// </summary>
    public void FixedUpdate()
    {
        if(easy.me.player!=null && easy.me.car!=null && !inperso)
        {
            easy.me.player.transform.position=easy.me.car.transform.position+off;
            easy.me.player.transform.rotation=easy.me.car.transform.rotation;
        }
    }
    /// <summary>
    /// Runs every second when Check_Car is set. Takes the nearest "Box"-tagged object from
    /// easy.me.proche and keeps it as Car only within 5 units: at 4.2 units it is kept, at 5.0 Car
    /// is cleared.
    /// </summary>
    public void checkCar()
    {
        GameObject[] boxes = GameObject.FindGameObjectsWithTag("Box");
        GameObject result = easy.me.proche (boxes.ToList<GameObject>(),easy.me.player.transform.position);   
        if (Vector3.Distance (easy.me.player.transform.position, result.transform.position) < 5f)
        {
            Car = result;
            Car_iam=Car.GetComponent < info >(). iam ;
        } else {
         
            Car=null;;
        }
    }

    public void ENTRER()
    {
        // With Check_Car, entering needs a nearby Box. The Box is replaced by a new instance of
        // the matching GameManager.me.car prefab at the same position and rotation, and that
        // instance becomes easy.me.car.
        if(Check_Car)
        {
            if(Car!=null)
            {
                GameObject VehicleToSpawn = GameManager.me.car[Car_iam].iam;
                GameObject newCar = Instantiate(VehicleToSpawn, Car.transform.position,Car.transform.rotation);
                easy.me.car=newCar;
                Destroy(Car);
                // Records which vehicle index the player is now in.
                GameManager.me.incar=Car_iam;
            }
            else{return;}
        }
       // easy.me.iam now points at the car, so code reading it treats the vehicle as the
       // controlled object.
       easy.me.iam=easy.me.car;
        if(easy.me.car.GetComponent<info>()!=null){easy.me.scriptplayer=easy.me.car.GetComponent<info>();}
        inperso=!inperso;
        Debug.Log("Switch I ");
        foreach(GameObject g in UIperso){g.SetActive(false);}
        foreach(GameObject g in UIcheval){g.SetActive(true);}
        // These lists are toggled, not set, so they must start in the on-foot state for entering
        // to leave them correct.
        foreach(MonoBehaviour g in scriptPlayer){g.enabled=!g.enabled;}
        foreach(MonoBehaviour g in scriptCheval){g.enabled=!g.enabled;}
        Perso.SetBool("mount",true);
        // Disables every script on the player, including inactive children. Its rigidbodies become
        // kinematic and its capsules become triggers, so the pinned rider neither drives itself
        // nor collides with the car.
        if (easy.me.player.GetComponentsInChildren<MonoBehaviour>(true).Length > 0)
        {
            foreach (MonoBehaviour s2 in easy.me.player.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (s2 != null) {s2.enabled = false;}
                ;
            }
        }
        if (easy.me.player.GetComponentsInChildren<Rigidbody>().Length > 0)
        {
            foreach (Rigidbody s in easy.me.player.GetComponentsInChildren<Rigidbody>())
            {
                s.useGravity = false; s.isKinematic = true;
            }
        }
        if (easy.me.player.GetComponentsInChildren<CapsuleCollider>().Length > 0)
        {
            foreach (CapsuleCollider s3 in easy.me.player.GetComponentsInChildren<CapsuleCollider>()){s3.isTrigger=true;}
        }
        

        Active_car();
        if(show_end && ready){easy.me.finish("show_end");}
    }

    public void SORTIE()
    {
         easy.me.iam=easy.me.player;
        inperso=!inperso;
        
        if(easy.me.player.GetComponent<info>()!=null){easy.me.scriptplayer=easy.me.player.GetComponent<info>();}
        // Exit point is the nearest object tagged with Tag_out's name, measured from easy.me.iam.
        // That is now the player, still held at the car. With Tagg.nul, the player is placed two
        // units above the car instead.
        if(Tag_out!=Tagg.nul){
            GameObject[] exits = GameObject.FindGameObjectsWithTag(Tag_out.ToString());
            GameObject result = easy.me.proche (exits.ToList<GameObject>(),easy.me.iam.transform.position);   
            easy.me.player.transform.position=result.transform.position;
        }else{
             easy.me.player.transform.position=easy.me.car.transform.position+new Vector3(0,2,0);
        }
        // Freezes the car, then restores the player's scripts, gravity and solid capsule
        // colliders, undoing what ENTRER did.
        desactive_car();
        if (easy.me.player.GetComponentsInChildren<MonoBehaviour>(true).Length > 0)
        {
            foreach (MonoBehaviour s2 in easy.me.player.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (s2 != null) {s2.enabled = true;}
                ;
            }
        }
        if (easy.me.player.GetComponentsInChildren<Rigidbody>().Length > 0)
        {
            foreach (Rigidbody s in easy.me.player.GetComponentsInChildren<Rigidbody>())
            {
                s.useGravity = true; s.isKinematic = false;
            }
        }
        if (easy.me.player.GetComponentsInChildren<CapsuleCollider>().Length > 0)
        {
            foreach (CapsuleCollider s3 in easy.me.player.GetComponentsInChildren<CapsuleCollider>()) { s3.isTrigger = false; }
        }

        Debug.Log("Switch out ");
        Perso.SetBool("mount",false);
        foreach(GameObject g in UIperso){g.SetActive(true);}
        foreach(GameObject g in UIcheval){g.SetActive(false);}
        foreach(MonoBehaviour g in scriptPlayer){g.enabled=!g.enabled;}
        foreach(MonoBehaviour g in scriptCheval){g.enabled=!g.enabled;}
        Perso.SetBool("mount",false);
        if(show_end && ready){easy.me.finish("show_end");}
    }

   /// <summary>
   /// Switches in the direction given by inperso, without the button's sound or one-second lockout.
   /// Because ready is left untouched, it can trigger show_end.
   /// </summary>
   public void Change_automatique(){
     if(inperso){ENTRER();}
     else{SORTIE();}
    }

    void Update()
    {
        if(easy.me.player!=null && easy.me.car!=null && !inperso)
        {
             easy.me.player.transform.position=easy.me.car.transform.position+off;
             easy.me.player.transform.rotation=easy.me.car.transform.rotation;
        }

       // The button is hidden only when the player is on foot and no Car is in range. While riding
       // it always shows.
       if(bouton_switch!=null)
       {
         if(inperso && Car==null){bouton_switch.SetActive(false);}
         else if(inperso && Car!=null){bouton_switch.SetActive(true);}
         else{bouton_switch.SetActive(true);}
         if(bouton_switch.activeSelf && ready && ETCInput.GetButtonDown("change"))
         {
            // Clearing ready before switching blocks repeat presses and suppresses finish inside
            // ENTRER or SORTIE. The after call restores ready one second later.
            ready=false;
            Invoke("after",1);
            if(son!=null){son.Play();}
            if (inperso) {ENTRER();}else{SORTIE();}
         }
       }     
    }
}
