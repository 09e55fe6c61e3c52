/*
 * Moves and turns the object each physics step by value_transform and value_rotation per second,
 * and sets any Rigidbody's velocity from velocity. With grow set, Start runs a fixed timeline that
 * drops value_transform.y from 0 through -4.5 to -8.5. At each change it switches the follow
 * component mono off and turns it back on a few seconds later, while FixedUpdate keeps mono.min.x
 * at this object's x.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class fastvelocity : MonoBehaviour
{
    public Vector3 velocity;
    Rigidbody rig;
    public Vector3 value_transform;
    public Vector3 value_rotation;
    public Space space = Space.Self;
    public bool ignoreTimescale;
    private float m_LastRealTime;
    public bool grow;
    public follow mono;
    // Use this for initialization
    IEnumerator Start()
    {
        m_LastRealTime = Time.realtimeSinceStartup;
        rig = GetComponent<Rigidbody>();

        if (grow)
        {

            value_transform.y = 0f;
            yield return new WaitForSeconds(2f);
            yield return new WaitForSeconds(10f);
            mono.enabled = false;
            value_transform.y = -4.5f;
            yield return new WaitForSeconds(5f);
            mono.enabled = true;
            yield return new WaitForSeconds(10f);
            mono.enabled = false;
            value_transform.y = -5.5f;
            yield return new WaitForSeconds(3f);
            mono.enabled = true;
            yield return new WaitForSeconds(10f);
            mono.enabled = false;
            value_transform.y = -6.5f;
            yield return new WaitForSeconds(3f);
            mono.enabled = true;
            yield return new WaitForSeconds(10f);
            mono.enabled = false;
            value_transform.y = -7.5f;
            yield return new WaitForSeconds(3f);
            mono.enabled = true;
            yield return new WaitForSeconds(20f);
            mono.enabled = false;
            value_transform.y = -8.5f;
            yield return new WaitForSeconds(20f);
        }
        yield return new WaitForSeconds(2f);
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        float delta = Time.deltaTime;


        if (ignoreTimescale)
        {
            // Measures real elapsed time instead, so movement continues even when Time.timeScale
            // is 0.
            delta = (Time.realtimeSinceStartup - m_LastRealTime);
            m_LastRealTime = Time.realtimeSinceStartup;
        }
        transform.Translate(value_transform * delta, space);
        transform.Rotate(value_rotation * delta, space);
        if (rig != null)
        {
            // The velocity vector is scaled by the step length rather than applied unchanged.
            rig.velocity = velocity * delta;
        }
        if (grow)
        {
            // Runs every step, so mono's lower x bound follows this object even while mono is
            // disabled.
            mono.min.x = transform.position.x;
        }
    }
    public void OnColliderEnter(Collision other)
    {
    }
}
