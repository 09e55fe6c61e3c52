/*
 * Drives a bot's Animator by firing attack parameters on a random timer. Start finds the info,
 * cible and Animator below this object and removes the component when info marks a non-bot. It
 * then waits `wait` seconds and schedules Act. Act queues its own next call after a random delay.
 * It skips animating while the cible target is farther than `distance`, and removes the component
 * once the match is finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MecaBot : MonoBehaviour
{
    info inf;
    cible cib;
    public bool usebool = true;
    public bool usetrigger;
    /// <summary>
    /// Delay range in seconds for Random.Range(every.x, every.y), 0.5–1.5 s by default; the z of
    /// the Vector3 literal is dropped by the implicit conversion to Vector2.
    /// </summary>
    public Vector2 every = new Vector3(0.5F, 1.5F);

    public string[] strs;
    public float wait = 5;

    public string str = "atk";
    Animator meca;

    public float distance = 7.5F;

    IEnumerator Start()
    {
        inf = gameObject.GetComponentInChildren<info>();
        cib = gameObject.GetComponentInChildren<cible>();
        meca= gameObject.GetComponentInChildren<Animator>();
        if (inf)
        {
            if (inf.bot == false)
            {
                // Only bots keep this timer; if no info is found the component stays.
                Destroy(this);
            }
        }
        yield return new WaitForSeconds(wait);
        Invoke("Act", Random.Range(every.x, every.y));
    }

    public void Act()
    {
        if (cib)
        {
            // Out of range: no animation this time, but polling continues on the same random
            // interval.
            if (cib.target_distance > distance)
            {
                Invoke("Act", Random.Range(every.x, every.y));
                return;
            }
        }   
        if (easy.me.isfinish)
        {
            CancelInvoke();
            Destroy(this);
        }
        if (usebool)
        {
            if (strs.Length > 0)
            {
                // Clearing every bool first leaves only the one picked below set to true.
                for (int i = 0; i < strs.Length; i++)
                {
                    meca.SetBool(strs[i], false);
                }
                // The int Random.Range excludes its upper bound, so 3 names give an index of 0, 1
                // or 2.
                meca.SetBool(strs[Random.Range(0, strs.Length)], true);
            }
            else
            {
                meca.SetBool(str, true);
            }

        }
        // Independent of usebool; with both set, one call sets a bool and fires a trigger.
        if (usetrigger)
        {
            if (strs.Length > 0)
            {
                string this_trigger = strs[Random.Range(0, strs.Length)];
                Debug.Log("ss" + this_trigger);
                meca.SetTrigger(this_trigger);
            }
            else
            {
                meca.SetTrigger(str);
            }
        }
        //play per time
        Invoke("Act", Random.Range(every.x, every.y));
    }
    public void after()
    {
        if (easy.me.isfinish || inf.dead)
        {
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
