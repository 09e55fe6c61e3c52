/*
 * Try_Jump picks the second-nearest object tagged Easy from transform_pos, sets the Animator's
 * atka flag and sends this object there in a single DOTween jump lasting durer.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine.Serialization;

public class mijump : MonoBehaviour
{

    public Vector3 move_to;
    public float hauteur = 5f;
    public float durer;
    public bool destroy;
    public Animator meca;
    // Use this for initialization
    public Transform transform_pos;
    public Ease eas;
    IEnumerator Start()
    {
        meca = gameObject.GetComponentInChildren<Animator>();

        yield return new WaitForSeconds(durer);
    }
    public void Try_Jump()
    {
        Debug.Log("Send_Jump");
        var tmp_list = GameObject.FindGameObjectsWithTag("Easy").ToList();
        // The nearest result is removed and the search repeated, so the jump target is the second
        // nearest.
        GameObject best_first = easy.me.proche(tmp_list.ToList(), transform_pos.position);
        tmp_list.Remove(best_first);
        best_first = easy.me.proche(tmp_list.ToList(), transform_pos.position);
        if (best_first != null)
        {
            meca.SetBool("atka", true);
            move_to = best_first.transform.position;
            float dist = Vector3.Distance(best_first.transform.position, transform.position);
            // hauteur is overwritten with its own scaled value, so it compounds between calls.
            // Starting at 5 with dist 0.5 gives 2.5, and a second call at dist 0.5 gives 1.25.
            hauteur = Mathf.Clamp(dist * hauteur, 1f, 5f);
            DOTween.Init();
            Sequence mysequence = DOTween.Sequence();
            mysequence.SetEase(eas);
            mysequence.Append(transform.DOJump(move_to, hauteur, 1, durer));
            mysequence.SetLoops(0);

            mysequence.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {


    }
}
