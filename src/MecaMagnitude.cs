/*
 * Feeds the object's measured speed into an Animator float. Update finds the Animator, then
 * derives velocity from the position change since the last frame. It eases the parameter named by
 * str toward that speed.
 */
using UnityEngine;



public class MecaMagnitude : MonoBehaviour
{
    public Animator meca;
    public Vector3 last_pos;
    public Vector3 calcul_velocity;
    public float Magnitude;
    public string str = "magnitude";
    // Use this for initialization
    void Start()
    {
        last_pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (meca == null)
        {
            meca = gameObject.GetComponentInChildren<Animator>();
        }

        else if (Time.deltaTime > 0)
        {
            calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
            Magnitude = calcul_velocity.magnitude;

            last_pos = transform.position;
            meca.SetFloat(str, Mathf.Lerp(meca.GetFloat(str), Magnitude, Time.deltaTime * 35f));
        }


    }
}
