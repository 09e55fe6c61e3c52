/*
 * Controls an egg that counts itself in evo.count_oeuf once it starts. When dropped after
 * dragging, it hatches a level-1 unit of its type at its position, rolls a gem drop and plays a
 * sound. It then untags itself and is destroyed one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class oeuf : MonoBehaviour {
	public Animation anime;
	public int iam;
	public bool create;
    public Vector3 fix_rot;
    public Vector3 fix_scale;

    // Use this for initialization
    void Start () {
        evo.me.count_oeuf++;
        anime = gameObject.GetComponentInChildren<Animation>();
        transform.eulerAngles = fix_rot;
        transform.localScale = fix_scale;
        // The int overload of Random.Range excludes the maximum, so rnd is always 1 and the scale
        // ends up (1, 1, 1), replacing fix_scale.
        float rnd = Random.Range(1, 2);
        this.transform.localScale = new Vector3(rnd, rnd, rnd);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void drop(){
        Debug.Log("drop oeuf");
        evo.me.count_oeuf--;
		evo.me.create_dino (this.iam,1,this.transform.position);
        evo.me.chance_loot(this.transform.position);
        evo.me.play_sound();
        // Untagging at once keeps the hatching egg out of the egg cap and out of touch selection
        // during its one-second animation.
        gameObject.tag = ("Untagged");
        anime.Play("hatch");
        Destroy(this.gameObject,1f);
	}
}
