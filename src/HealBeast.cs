/*
 * While the player is inside this trigger and the game has not finished, pressing the heal button
 * plays the open animation, spawns a heal effect that lasts 5 s, and adds score and one fakeloot.
 * The collider stays off for 1.5 s, until after re-enables it, calls Fast_Replace.Replace and
 * plays the close animation.
 */
using UnityEngine;

public class HealBeast : MonoBehaviour {
	public CharacterController cc; 
	public Collider collid;
	public GameObject heal;
	public Basic_anim bas;
	public bool ready;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (ready && !easy.me.isfinish) {
			if (ETCInput.GetButtonDown("heal")) {
				GetComponent<Animation> ().Play ("open");
				GameObject[] list = GameObject.FindGameObjectsWithTag ("Respawn");
				Debug.Log (list.Length);

				GameObject obj = Instantiate (heal, transform.position, Quaternion.identity);
				Destroy (obj, 5);
				// Integer range, so the gain is 150 to 299.
				easy.me.score += Random.Range (150, 300);
				GameManager.me.fakeloot++;
				collid.enabled = false;
				Invoke ("after", 1.5f);
			}
		}
	}

	public void after (){
		collid.enabled = true;
		this.gameObject.GetComponent<Fast_Replace> ().Replace ();
		GetComponent<Animation> ().Play ("close");
	}

	public void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.CompareTag ("Player")) {
			ready = true;
		}
	}

	public void OnTriggerExit(Collider Other)
	{
		if (Other.gameObject.CompareTag ("Player")) {
			ready = false;
		}
	}
}
