/*
 * Rotates a UI arrow so it points toward easy.me.objend as seen from the main camera, and hides it
 * when there is no target or no player. With look_all set, it re-picks objend every half second as
 * the nearest object tagged Finish.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class flechelook : MonoBehaviour
{
    public RectTransform rec;
    public Image img;
    public string na;
    public bool look_all;
    public bool check_boss;
    // Use this for initialization
    void Start()
    {
        rec = gameObject.GetComponent<RectTransform>();
        img = gameObject.GetComponent<Image>();
        if (look_all)
        {
            InvokeRepeating("check", 0.5f, 0.5f);
        }
    }
    void check()
    {
        easy.me.objend = easy.me.proche(GameObject.FindGameObjectsWithTag("Finish").ToList(), easy.me.iam.transform.position);
        na = easy.me.objend.name;
    }
    // Update is called once per frame
    void LateUpdate()
    {
        if (easy.me.objend && easy.me.iam != null)
        {
            Vector3 toRotation = rec.eulerAngles;
            Vector3 toPos = easy.me.objend.transform.position;

            Vector3 localTarget = Camera.main.gameObject.transform.InverseTransformPoint(toPos);
            // Gives the angle from the camera's forward axis, positive to the right. A target
            // straight to the right gives 90, so the z rotation becomes -90, a clockwise turn.
            float angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
            toRotation.z = -angle;
            rec.eulerAngles = toRotation;
            img.enabled = true;
        }
        else
        {
            img.enabled = false;
        }
    }
}
