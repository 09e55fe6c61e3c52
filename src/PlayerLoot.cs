/*
 * Moves a loot piece toward random spots tagged by tag and lets it be dragged. rand picks a new
 * spot every second, since the int Random.Range(1, 2) always gives 1, and reloads the ZONE
 * collider. While easy.me.PickObj is this object, Update pins it to the closest point of that
 * collider's bounding box to hit_pos. When released, drop reports iam to invo, calls use.after_hit
 * and destroys the object.
 */
using UnityEngine;



public class PlayerLoot : MonoBehaviour
{
    public Tagg tag;
    public float speed;
    public int iam;
    public Collider2D coll;
    public Vector3 randpos;
    public bool select;
    public Use use;
    // Use this for initialization
    void Start()
    {
        Invoke("rand", 1);
        gameObject.tag="Player";
        name=iam.ToString();
    }
    public void rand()
    {
        GameObject spot = MyExtentionMethod.Rand(GameObject.FindGameObjectsWithTag(tag.ToString()));
        randpos = spot.transform.position;
        Invoke("rand", Random.Range(1, 2));
        coll = GameObject.Find("ZONE").GetComponent<PolygonCollider2D>();
    }
    // Update is called once per frame
    void Update()
    {

        if (gameObject == easy.me.PickObj)
        {
            select = true;
            gameObject.transform.position = coll.bounds.ClosestPoint(easy.me.hit_pos.transform.position);
        }
        else
        {
            if (select)
            {
                drop();
            }
            transform.position = Vector3.MoveTowards(transform.position, randpos, (Time.deltaTime) * speed);
        }

    }
    public void drop()
    {
        invo.me.drop_this_loot(iam);
        use.after_hit();
        Destroy(gameObject);
    }
}
