/*
 * Turns this object every late frame toward the player taken from easy.me.iam, either easing its
 * rotation toward the player's facing at Speed or, with iny set, looking at the player's position
 * at its own height.
 */
using UnityEngine;

public class fastlook : MonoBehaviour
{
    public Transform player;
    public float Speed;
    public bool iny;
    public Vector3 offset;
    public Vector3 last;
    // Use this for initialization
    void Start()
    {
        player = easy.me.iam.transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (!iny)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(player.forward), Time.deltaTime * Speed);
        }
        else
        {
            Vector3 look = new Vector3(player.position.x, transform.position.y, player.position.z);
            transform.LookAt(look);
            last = look;
        }
    }
}
