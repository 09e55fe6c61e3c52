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
        string ss = Tagg.GetName(typeof(Tagg), tt);
        if (ss == "Untagged")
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
        NavMeshHit hit2;
        if (cible_nav_mesh)
        {
            Vector3 randompos = transform.position + Random.insideUnitSphere * 5f;
            NavMesh.FindClosestEdge(randompos, out hit2, NavMesh.AllAreas);
            fake_target.transform.position = hit2.position;
            Target = fake_target;
        }

        else if (cible_info)
        {
            List<info> aaa = easy.me.all_info;
            List<GameObject> testinf = new List<GameObject>();
            for (int i = 0; i < aaa.Count; i++)
            {
                if (aaa[i].team != inf.team)
                {
                    testinf.Add(aaa[i].gameObject);
                }
            }
            if (testinf.Count > 0)
            {
                Target = easy.me.proche(testinf, transform.position);
            }
        }
        else
        {
            string ss = Tagg.GetName(typeof(Tagg), tt);
            if (GameObject.FindGameObjectsWithTag(ss).Length > 0)
            {
                GameObject[] myass = GameObject.FindGameObjectsWithTag(ss);
                if (cible_random)
                {
                    Target = myass[Random.Range(0, myass.Length)];
                }
                if (cible_proche)
                {
                    Target = easy.me.proche(GameObject.FindGameObjectsWithTag(ss).ToList(), transform.position);
                }

                if (easy.me.iam != null)
                {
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
