/*
 * When a Player enters the trigger, the object removes its own Rigidbody and SphereCollider and
 * lets its child rigidbodies fall under gravity. A Player collision adds 150 to the score and
 * plays the click sound.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class hit : MonoBehaviour
{
    public float Life = 5;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator after()
    {

        yield return new WaitForSeconds(5f);


    }
    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
            Destroy(gameObject.GetComponent<SphereCollider>());

            // Turning off isKinematic hands each child's motion over to physics.
            foreach (Rigidbody childRigidbody in gameObject.GetComponentsInChildren<Rigidbody>())
            {
                childRigidbody.useGravity = true;
                childRigidbody.isKinematic = false;
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            easy.me.score += 150;
            Sonman.me.oneshot(sonone.click);
        }

    }
}
