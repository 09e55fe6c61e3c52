/*
 * On Awake, snaps the object ooo to this object's position and rotation and, when meca is set,
 * sets its child Animator's Speed float to 0.6.
 */
using UnityEngine;

public class fast_move : MonoBehaviour
{
    public GameObject ooo;
    public bool meca;
    public float after;


    void Awake()
    {
        if (ooo != null)
        {
            ooo.transform.position = transform.position;
            ooo.transform.rotation = transform.rotation;
            if (meca)
                ooo.GetComponentInChildren<Animator>().SetFloat("Speed", 0.6f);
        }
    }




    // Update is called once per frame
    void Update()
    {

    }


}
