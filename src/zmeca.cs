/*
 * A StateMachineBehaviour on animator states that configures the character while the state runs.
 * On the first entry it finds the root's info, gWeapon and any Use whose name matches use_action.
 * Each entry then broadcasts the configured messages to the whole hierarchy, registers itself as
 * info.fast, rolls the "random" parameter and plays a sound. Each update mirrors shoot, canmove
 * and idle into the weapon, info and animator, and clears setbool early in every loop. On exit it
 * stops shooting, rerolls "random" and broadcasts use_at_end.
 */
using UnityEngine;



public class zmeca : StateMachineBehaviour
{
    public Paction use_action;
      public Use use;
    public gWeapon weapon;

    public float after;
    public bool onetime;

    public string use_at_start;
    public string use_at_end;

    public int game_life;
    public string setbool;

    public bool shoot;

    public bool action_random;
    public string[] rname;

    public bool speed;
    public bool canmove;

    public Sonnore son;

    public info action;
    public bool isinvu;
    public int set_random;

    public int send_int;

    public string use_action_name;

    public string set_txt_info;

    [Header("Combat")]
    public bool reset_all;
  
    public bool idle;
    public bool score;
    public bool invu;

    public bool atk = true;
    
    public string animation_end = string.Empty;

    public bool issetup;

    /// <summary>
    /// Myik reads this through info.fast and forces its rspeed to 0.5 when this is exactly 0.5.
    /// </summary>
    public float Rpseed = 1f;
    public float Dmg_Multiplier = 1f;

    public void next()
    {

    }

    public void Setup(Animator animator)
    {

        action = animator.gameObject.transform.root.gameObject.GetComponentInChildren<info>();
        action = animator.transform.root.GetComponentInChildren<info>();
        weapon = animator.transform.root.GetComponentInChildren<gWeapon>();

        // Paction.nothing skips the lookup; otherwise the enum name is compared case-insensitively
        // with each Use's object name, and the last match wins.
        if (use_action != Paction.nothing)
        {
            use_action_name = use_action.ToString().ToLower();
            foreach (var item in animator.transform.root.GetComponentsInChildren<Use>())
            {
                if (use_action.ToString().ToLower() == item.transform.name.ToLower())
                {
                    use = item;
                }
            }
        }
  
        issetup = true;
    }

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


        // The lookups run once, on the first entry, and are reused afterwards.
        if (!issetup)
        {
            Setup(animator);
        }


        onetime = false;
        if (reset_all)
        {
          
        }

        if (use != null)
        {
            use.after_hit();
        }

        if (use_at_start != string.Empty)
        {
            // DontRequireReceiver keeps the broadcast from logging an error when no component
            // handles the message.
            animator.transform.root.BroadcastMessage("use_by_name", use_at_start, SendMessageOptions.DontRequireReceiver);
        }

        if (send_int != 0)
        {
            animator.transform.root.BroadcastMessage("send_int", send_int, SendMessageOptions.DontRequireReceiver);
        }

        if (action != null)
        {
            // Making this the current state lets other components read its settings, such as
            // Rpseed and canmove.
            action.fast = this;
      
        }
        if (set_random != 0)
        {

            // With int bounds the roll is whole: set_random 3 stores 0, 1 or 2.
            animator.SetFloat("random", Random.Range(0, set_random));
        }

        if (action_random)
        {

            // Runs after the roll above, so a fresh value picks the name: random 2 with 3 names
            // selects rname[2].
            animator.transform.root.BroadcastMessage("use_by_name", rname[(int)animator.GetFloat("random") % (rname.Length)], SendMessageOptions.DontRequireReceiver);
        }

        if (atk)
        {
            animator.transform.root.BroadcastMessage("ready_to_fight", true, SendMessageOptions.DontRequireReceiver);
         
        }


        if (shoot)
        {
            animator.transform.root.BroadcastMessage("oneshoot", SendMessageOptions.DontRequireReceiver);
           
        }
        if (son != Sonnore.nothing)
        {
            Sonman.me.play_sound(son, animator.transform.position);

        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (weapon != null)
        {
            weapon.shoot = shoot;
        }

        // The fractional part of normalizedTime is the progress through the current loop: 2.1
        // gives 0.1, which falls within the first 15%.
        if (stateInfo.normalizedTime % 1 < 0.15f)
        {
            if (setbool != string.Empty)
            {

                animator.SetBool(setbool, false);
            }
        }


        if (set_txt_info.Length!=0)
        {
            easy.me.info = set_txt_info;

        }
        if (action != null)
        {
            action.canmove = canmove;
          
        }
        // Written every frame; Myik multiplies its rspeed by 12 while "idle" is true.
        animator.SetBool("idle", idle);

    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        onetime = false;

        if (weapon != null)
        {
            // Shooting is turned off on exit even for states that set it, so the weapon stops when
            // the state ends.
            weapon.shoot = false;
        }
        if (set_random != 0)
        {

            // Rerolling on exit gives the next state a new value.
            animator.SetFloat("random", Random.Range(0, set_random));
        }

        if (use_at_end != string.Empty)
        {
            animator.transform.root.BroadcastMessage("use_by_name", use_at_end, SendMessageOptions.DontRequireReceiver);
        }

    }
}
