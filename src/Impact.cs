/*
 * Ignores collisions for 3 s after Start. After that, hitting a Deco-tagged object plays the bonus
 * sound and particle 0, then ignores further hits for another 3 s.
 */
using UnityEngine;

public class Impact : MonoBehaviour {
	public bool ready;
	public ForceMode forceMode;
	public float minForce = 25f;
	public float maxForce = 50f;
	// Use this for initialization
	void Start () {
		Invoke ("after", 3f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void after (){
		ready = true;
	}

	public void OnCollisionEnter (Collision Other){
		if (!ready) {
			return;
		}
		Debug.Log ("Impact" + Other.gameObject.tag);
		if (Other.gameObject.tag == "Deco") {
			ready = false;
			Invoke ("after", 3f);
			Sonman.me.play_sound(Sonnore.bonus,transform.position);
			easy.me.Draw_Particule (transform, 0);
		}
	}
}
