/*
 * Moves a NavMesh character between Respawn-tagged points and ties it to a stats entry in
 * GameManager.me.perso indexed by iam, where -1 means no entry. Start adds the agent, snaps onto
 * the NavMesh and picks a random label and speed; for indexed characters it also randomizes stats
 * and starts periodic drift. Run sends the agent to a random spawn point every 5 s unless
 * ordre/action has set a destination. OnTriggerStay hands the character to a Use component on
 * arrival, and animend restores the agent afterwards. Update drives the boss indicator, the
 * defense wave, the magnitude parameter and death when atk reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;




public class Patient : MonoBehaviour
{
    public int iam;
    public bool dead;
    public int type;
    public NavMeshAgent nav;
    public GameObject[] Spawnpos;
    public RuntimeAnimatorController run;
    //info
    public GameObject pub;
    public string info;
    public string consol;
    public int atk;
    public string[] ran = new string[] { "happy", "hungry", "hanted", "stress", "danger", "critical", "low", "heart attack", "psy noob", "old teacher", "Police", "Full", "Brain", "Look cool", "Check", "Amazing", "Wonderfull", "revolted", "wanted", "skilled", "Super", "Tox", "Armed", "Serious" };

    public GameObject[] bonus1;
    public bool wait=false;
    public bool order=false;
  Animator meca;
    Vector3 calcul_velocity;
    Vector3 last_pos;
    float Magnitude;
    public bool onetime;
    IEnumerator Start()
    {
        nav = gameObject.AddComponent<NavMeshAgent>();
        // The snap runs after the first frame end; SamplePosition searches up to 500 units and the
        // position is left as is if nothing is found.
        yield return new WaitForEndOfFrame();
        NavMeshHit hit;
        if (NavMesh.SamplePosition(transform.position, out hit, 500.0f, NavMesh.AllAreas))
        {
            transform.position = hit.position;
        }

      
        info = ran[Random.Range(0, ran.Length)];
        Spawnpos=GameObject.FindGameObjectsWithTag("Respawn");
        meca = gameObject.GetComponent<Animator>();
        // The Animator must be on this same object; its controller is replaced before any trigger
        // is set.
        meca.runtimeAnimatorController = run;
   
        nav.speed = Random.Range(1.5f, 4f);
        InvokeRepeating("Run", 5f, 5f);
        if (iam != -1)
        {
            // heal runs on two schedules, every 60 s and every 7 s, so stats drift on both.
            InvokeRepeating("heal", 60f, 60f);
            InvokeRepeating("heal", 7f, 7f);
            // type is 0 to 3 and is fired as a trigger named by that digit, e.g. "2".
            type = Random.Range(0, 4);
            meca.SetTrigger(type.ToString());
            // The int Random.Range gives 30 to 79 for each stat.
            GameManager.me.perso[iam].atk = Random.Range(30, 80);
            GameManager.me.perso[iam].def = Random.Range(30, 80);
            GameManager.me.perso[iam].nitro = Random.Range(30, 80);
            GameManager.me.perso[iam].speed = Random.Range(30, 80);
            GameManager.me.perso[iam].level = Random.Range(30,80);
            GameManager.me.perso[iam].best = Random.Range(30,80);
        }
    }
    public void heal()
    {
        // Each stat moves by a fresh integer from -2 to 1 and is clamped to 0–100; e.g. atk 1 with
        // change -2 becomes 0, which Update treats as death.
        int change= Random.Range(-2, 2);
        change= Random.Range(-2, 2);
         
        GameManager.me.perso[iam].atk = Mathf.Clamp(GameManager.me.perso[iam].atk + change, 0, 100);
        change= Random.Range(-2, 2);
        GameManager.me.perso[iam].def = Mathf.Clamp(GameManager.me.perso[iam].def + change, 0, 100);
        change= Random.Range(-2, 2);
        GameManager.me.perso[iam].speed = Mathf.Clamp(GameManager.me.perso[iam].speed + change, 0, 100);
        change= Random.Range(-2, 2);
        GameManager.me.perso[iam].nitro = Mathf.Clamp(GameManager.me.perso[iam].nitro + change, 0, 100);
        change= Random.Range(-2, 2);
        GameManager.me.perso[iam].level = Mathf.Clamp(GameManager.me.perso[iam].level + change, 0, 100);
        change= Random.Range(-2, 2);
        GameManager.me.perso[iam].best = Mathf.Clamp(GameManager.me.perso[iam].best + change, 0, 100);
        change= Random.Range(-2, 2);
    }
    public void Run()
    {
        // Ignored while an order is active or the character is dead.
        if (!order)
        {
            if (!dead)
            {
                nav.SetDestination(Spawnpos[Random.Range(0, Spawnpos.Length)].transform.position);
            }
        }
    }
    public void ordre(int doo)
    {
        // The tag is "Bonus" plus the number, e.g. doo 2 gives Bonus2; the nearest match found by
        // easy.me.proche becomes the destination.
        bonus1 = GameObject.FindGameObjectsWithTag("Bonus" + doo);
        action(easy.me.proche(bonus1.ToList(), this.transform.position));
    }
    public void action(GameObject ici)
    {
        // order keeps Run from overriding this destination until OnTriggerStay meets a Use object
        // and clears it.
        wait = true;
        nav.SetDestination(ici.transform.position);
        order = true;
    }
    /// <summary>
    /// Publishes this character's index and details to GameManager, then replaces easy.me.car with
    /// a copy placed at objend. The foreach moves only the copy's direct children to layer 5.
    /// </summary>
    public void hitme()
    {

        GameManager.me.inperso = iam;
       
        GameManager.me.info = info;
        GameManager.me.consol = consol;
        GameManager.me.atk = atk;
        nav.speed = Random.Range(3f, 4f);
        if(easy.me.car!=null)
        {
             Destroy(easy.me.car);
        }
        easy.me.car = Instantiate(gameObject, easy.me.objend.transform.position, easy.me.objend.transform.rotation);
        // Removed at once rather than at frame end, so the copy holds no Patient logic.
        DestroyImmediate(easy.me.car.GetComponent<Patient>());
        easy.me.car.tag = "Untagged";
        foreach (Transform child in easy.me.car.transform)
        {
            child.gameObject.layer = 5;
        }

    }
  /// <summary>
  /// Run as a coroutine: wait turns false after 7 s and onetime turns true after 21 s.
  /// </summary>
  public IEnumerator after()
    {
        yield return new WaitForSeconds(7f);
        wait=false;
        yield return new WaitForSeconds(7f);
        yield return new WaitForSeconds(7f);
        onetime=true;
    }

    // Update is called once per frame
    void Update()
    {

        // A dead character only hides the boss object when it is easy.me.iam, then skips the rest.
        if (dead)
        {
            if (easy.me.iam == gameObject)
            {
                 easy.me.boss.SetActive(false);
               
            }
            return;
        }
      if (easy.me.iam == gameObject)
        {
            if (order)
            {
                easy.me.boss.SetActive(false);
            }
            else
            {
                easy.me.boss.SetActive(true);
            }
        }
        // PingPong over 0–50 minus 25 gives a wave from -25 to 25 that repeats every 100 s, so def
        // swings between 25 and 75.
        int wave = (int)Mathf.PingPong(Time.time, 50) - 25;
        if (iam != -1)
        {
            GameManager.me.perso[iam].def = Mathf.Clamp(50 + wave, 0, 100);
            float dist = Vector3.Distance(transform.position, nav.destination);
            if (wait && dist < 5)
            {
            }
        }

        // Speed comes from the last frame's position change, and the magnitude parameter eases
        // toward it at a rate of deltaTime×50.
        calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
        Magnitude = calcul_velocity.magnitude;
        last_pos = transform.position;
        if (meca != null)
        {
            meca.SetFloat("magnitude", Mathf.Lerp(meca.GetFloat("magnitude"), Magnitude, Time.deltaTime * 50f));
        }


        // Death stops the agent and sets the dead bool; from the next frame the early return in
        // the dead branch stops this block.
        if (iam != -1 && GameManager.me.perso[iam].atk == 0)
        {
            nav.Stop();
            dead = true;
            meca.SetBool("dead", true);
             atk++;
       
        }
    }
    public void Used()
    {

    }
    public Vector3 bpos;
    public bool buse;
    /// <summary>
    /// Re-enables the agent turned off in OnTriggerStay, returns to the bpos saved there and heads
    /// to a new spawn point.
    /// </summary>
    public void animend()
    {
        nav.enabled = true;
        transform.position = bpos;
        Run();
        Debug.Log(" ENd ");
    }
    private void OnTriggerStay(Collider other)
    {
        // Only indexed characters under an order react. On touching a Use component, the agent is
        // turned off, the position saved and the order ended. The index, Animator and this object
        // are then passed to Use before after_hit.
        if (iam != -1)
        {
            if (order)
            {
                if (other.gameObject.GetComponent<Use>() != null)
                {
                    Debug.Log(" PLAY ");
                    Use use = other.gameObject.GetComponent<Use>();
                    nav.enabled = false;
                    bpos = transform.position;
                    order = false;
                    use.iam = iam;
                    use.meca = meca;
                    use.send_Obj = this.gameObject;
                    use.after_hit();

                }
            }
        }
    }
}
