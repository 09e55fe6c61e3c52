/*
 * Grows the player by one level per easy click, up to level 50. Each frame it eases the player's
 * uniform scale toward the level at 15 units per second and moves vv to that level's camera
 * offset.
 */
using UnityEngine;
using UnityEngine.UI;
public class Growup : MonoBehaviour {
	public float y;
	public float z;
	public float g;
	public Text txt;
	public Vector3[] camvv ;
	public Transform vv;
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable (){
		easy.OnClicked += new easy.ClickAction (clicked);
	}

	void OnDisable (){
		easy.OnClicked -= new easy.ClickAction (clicked);
	}


	void clicked (){
		grow ();
	}

	public int lvl ;
	// Update is called once per frame
	void Update () {

		txt.text = "Level " + lvl.ToString ();
		if (easy.me.scriptplayer == null) {
			return;
		}

		// camvv[k] holds the offset for step k+1, e.g. y=2 and z=3 give camvv[4] = (0, 10, -15);
		// camvv needs at least 51 slots.
		for (int i = 1; i < 52; i++) {
			camvv[i - 1] = new Vector3 (0, y * i, z * i * -1);
		}

		float x = easy.me.scriptplayer.gameObject.transform.localScale.x;

		if (x != lvl) {
			x = Mathf.MoveTowards (x, lvl, Time.deltaTime * 15);
			easy.me.scriptplayer.gameObject.transform.localScale = new Vector3 (x, x, x);
		}

		vv.transform.localPosition = camvv [lvl];

	}

	public void grow (){
		if (lvl == 50) {
			return;
		}
		lvl++;
		easy.me.scriptplayer.transform.root.BroadcastMessage ("use_by_name","grow",SendMessageOptions.DontRequireReceiver);
	}
}
