/*
 * A checkpoint: it tags itself "Fast", hides when a Player-rooted collider enters, and calls
 * easy.me.finish("ALLCHECK") once no active "Fast" objects remain.
 */
using UnityEngine;

public class EndCheck : MonoBehaviour {
	 void Start () {
		this.transform.tag = "Fast";
	}
	
	void Update ()
	{

	}

	   void OnTriggerEnter(Collider other) {
		if (other.transform.root.tag == "Player") {
			
			this.gameObject.SetActive (false);

			if(GameObject.FindGameObjectsWithTag ("Fast").Length ==0){
			easy.me.finish ("ALLCHECK");
			}
		
		
		}
	}
}
