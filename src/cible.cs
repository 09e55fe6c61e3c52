/*
 * Picks and tracks a target GameObject for this character. Start reads info from the root and
 * creates the fake_target helper. It defaults an Untagged tt to Player for bots or GameController
 * otherwise. After a second it calls ChangeTarget and, if allowed, repeats it every second. Update
 * measures the flat distance to the target and re-picks at change_min or change_max. ChangeTarget
 * chooses a NavMesh edge point nearby, the nearest info on another team, or an object tagged with
 * tt, with an override for easy.me.iam within cible_player.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;



public class cible : MonoBehaviour
{
    [SerializeField]
    public enum TargetType
    {
        nothing,
        Player,
        Zone,
        RandTag
    }
    info inf;

    public GameObject Target;
    GameObject fake_target;
    /// <summary>
    /// Read by MecaBot and deplace to gate attacks and movement; it keeps its last value while
    /// Target is null.
    /// </summary>
    public float target_distance = 0;
    public float change_min = 0;
    public float change_max = 1000;
    public bool can_change_target = true;
    public bool cible_proche = false;
    public bool cible_random = false;
    public float cible_player = 0;
    public bool cible_nav_mesh = false;
    public bool cible_info = false;

    [Header("info")]
    public float Distance_from_Player;
    public Tagg tt;

    IEnumerator Start()
    {

        inf = transform.root.GetComponentInChildren<info>();

        yield return new WaitForEndOfFrame();

        fake_target = new GameObject();
        fake_target.name = "fake_target_ " + name;
        // Enum.GetName turns the Tagg value into its name, which is then used directly as a Unity
        // tag.
        string tag_name = Tagg.GetName(typeof(Tagg), tt);
        if (tag_name == "Untagged")
        {
            if (inf.bot)
            {
                tt = Tagg.Player;
            }
            else
            {
                tt = Tagg.GameController;
            }
        }

        yield return new WaitForSeconds(1f);
        ChangeTarget();


        if (can_change_target)
        {
            InvokeRepeating("Check_Close_Target", 1, 1);
        }
    }

    public void Check_Close_Target()
    {
        ChangeTarget();
    }

    // Update is called once per frame
    void Update()
    {
        if (Target != null)
        {
            Vector3 a = transform.position;
            Vector3 b = Target.transform.position;
            a.y = 0f;
            b.y = 0f;
            // y is zeroed on both points, so height differences do not count toward the distance.
            target_distance = Vector3.Distance(a, b);
            if (target_distance <= change_min)
            {
                ChangeTarget();
            }
            if (target_distance >= change_max)
            {
                ChangeTarget();
            }
        }
    }
    public void Special_Target(Tagg t)
    {
        tt = t;
        ChangeTarget();
    }
    public void ChangeTarget()
    {
        NavMeshHit hit;
        if (cible_nav_mesh)
        {
            // A random point within 5 units is moved to the nearest NavMesh edge, and the single
            // shared fake_target is placed there.
            Vector3 randompos = transform.position + Random.insideUnitSphere * 5f;
            NavMesh.FindClosestEdge(randompos, out hit, NavMesh.AllAreas);
            fake_target.transform.position = hit.position;
            Target = fake_target;
        }

        else if (cible_info)
        {
            List<info> infos = easy.me.all_info;
            List<GameObject> enemies = new List<GameObject>();
            for (int i = 0; i < infos.Count; i++)
            {
                // Candidates are all entries of easy.me.all_info on another team; with none,
                // Target keeps its previous value.
                if (infos[i].team != inf.team)
                {
                    enemies.Add(infos[i].gameObject);
                }
            }
            if (enemies.Count > 0)
            {
                Target = easy.me.proche(enemies, transform.position);
            }
        }
        else
        {
            string tag_name = Tagg.GetName(typeof(Tagg), tt);
            if (GameObject.FindGameObjectsWithTag(tag_name).Length > 0)
            {
                GameObject[] tagged = GameObject.FindGameObjectsWithTag(tag_name);
                // cible_proche is applied after cible_random, so with both set the nearest wins;
                // with neither, Target changes only through the rule below.
                if (cible_random)
                {
                    Target = tagged[Random.Range(0, tagged.Length)];
                }
                if (cible_proche)
                {
                    Target = easy.me.proche(GameObject.FindGameObjectsWithTag(tag_name).ToList(), transform.position);
                }

                if (easy.me.iam != null)
                {
                    // A nonzero cible_player acts as a radius: easy.me.iam 3 units away with
                    // cible_player 5 overrides the choice made above.
                    if (cible_player != 0)
                    {
                        Distance_from_Player = (this.transform.position - easy.me.iam.transform.position).magnitude;
                        if (Distance_from_Player <= cible_player)
                        {
                            Target = easy.me.iam;
                        }
                    }
                }

            }
        }
    }
}
