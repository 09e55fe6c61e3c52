/*
 * Controls one food item that glides back to food_pos whenever it is not being dragged. When it is
 * dropped, it feeds the nearest object in evo.me.bigone, raising that unit type's bigdef by one.
 * It then destroys itself and asks evo to spawn the next food from stock.
 */
using System.Collections.Generic;
using UnityEngine;

public class food : MonoBehaviour
{

    public List<Sprite> spr;
    // Use this for initialization
    void Start()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = spr[Random.Range(0, spr.Count)];
    }

    // Update is called once per frame
    void Update()
    {
        if (evo.me.Select != this.gameObject)
        {
            // Moves back at 6 units per second, so a drop away from any target returns it to its
            // spot.
            transform.position = Vector3.MoveTowards(transform.position, evo.me.food_pos.transform.position, Time.deltaTime * 6);
        }
    }

    public void drop()
    {
        GameObject nearest = proche(evo.me.bigone, this.transform.position);
        Debug.Log("drop food");
        if (nearest != null)
        {
            evo.me.bigdef[nearest.GetComponent<unit>().iam]++;
            evo.me.son_food.Play();
            Destroy(this.gameObject);
            // Cleared before create_food because Destroy is deferred, and create_food spawns only
            // when food_obj is null.
            evo.me.food_obj = null;
            evo.me.create_food();
        }
    }

    public GameObject proche(List<GameObject> arrayPlayers, Vector3 pos)
    {
        GameObject result = null;
        // Starting at 1000 means an object 1000 or more units away is never chosen; an empty list
        // yields null.
        float d = 1000;
        foreach (GameObject player in arrayPlayers)
        {
            if (player != null)
            {
                float ddist = Vector3.Distance(player.transform.position, pos);
                if (ddist < d)
                {
                    d = ddist;
                    result = player;
                }
            }

        }
        return result;
    }
}
