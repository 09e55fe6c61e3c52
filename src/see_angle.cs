/*
 * Aims a child object at enemies. Every 0.1 s, check picks the nearest "Enemy"-tagged object
 * within 35 degrees of this object's forward direction. Update turns the first child to look just
 * above that target, or eases it back toward this object's own rotation when no target is found.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class see_angle : MonoBehaviour
{
    public Vector3 rota_start;
    public Transform child;

    public float distance;
    public float angle;
    public GameObject target;

    void Start()
    {
        rota_start = transform.eulerAngles;

        // Searching ten times a second rather than every frame limits the cost of the tag lookup.
        InvokeRepeating("check",0.1f,0.1f);
    }

    public void check()
    {
        target = proche((from x in GameObject.FindGameObjectsWithTag("Enemy")
                             select x).ToList<GameObject>(),transform);
    }

    public GameObject proche(List<GameObject> arrayPlayers, Transform pos)
    {
        GameObject closest = null;
        // Starting at 1000 means enemies at 1000 units or more are never picked; the field ends
        // holding the chosen distance, or 1000 if none qualifies.
        distance = 1000f;
        foreach (GameObject player in arrayPlayers)
        {

            float curDistance = Vector3.Distance(player.transform.position, pos.position);
            if (curDistance < distance)
            {

                // Vector3.Angle is unsigned (0 to 180), so the 35-degree test covers a cone on
                // either side of forward.
                float curAngle = Vector3.Angle(transform.forward, player.transform.position - pos.transform.position);

                if (Mathf.Abs(curAngle) < 35)
                {
                    distance = curDistance;
                    closest = player;
                    angle = curAngle;
                }
            }

        }
        return closest;
    }

    void Update()
    {
        // The child is taken lazily as the first child, and the frame that finds it returns before
        // any aiming.
        if (child==null)
        {
            if (transform.childCount!=0)
            {
                child = transform.GetChild(0);

            }
           
            return;
        }
        if (target!=null)
        {
            // Aims 1 unit above the target's pivot.
            child.transform.LookAt(target.transform.position + new Vector3(0,1,0));
        } else
        {
            // Each Euler component moves at most 120 degrees per second toward this object's
            // angles.
            child.transform.eulerAngles = Vector3.MoveTowards(child.transform.eulerAngles, transform.eulerAngles ,Time.deltaTime*120);
        }
    }
}
