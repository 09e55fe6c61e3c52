/*
 * Each frame eases value toward 1 while layer 0 of the Animator is in state atk, and toward 0
 * otherwise, at 3 per second, so a full swing takes about a third of a second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class mecaenable : MonoBehaviour
{
    public MonoBehaviour mono;
    public Animator meca;
    public string str;
    public float value;
    void Start()
    {
        meca = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        int hash = meca.GetCurrentAnimatorStateInfo(0).shortNameHash;
        if (hash == Animator.StringToHash("atk"))
            value = Mathf.MoveTowards(value, 1f, Time.deltaTime * 3f);
        else
            value = Mathf.MoveTowards(value, 0f, Time.deltaTime * 3f);
    }
}
