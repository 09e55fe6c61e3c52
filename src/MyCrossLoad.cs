/*
 * The first instance persists across scenes and later copies destroy themselves. Start spawns the
 * "Promo" resource when no MyCrossPromo exists. Each level load shows the promo and broadcasts
 * "promo" in scene 0, and hides it elsewhere.
 */
using UnityEngine;

public class MyCrossLoad : MonoBehaviour {

	public GameObject promo;

	public static MyCrossLoad instance = null;

	public void Awake () {
		if (instance){
			DestroyImmediate(this.gameObject);
		} else {
			DontDestroyOnLoad(this.gameObject);
            instance = this;
		}
	}


	// Use this for initialization
	void Start () {

		if (FindObjectOfType<MyCrossPromo>() == null) {
			
			promo = (GameObject)Instantiate(Resources.Load("Promo"));
		}
	}
	
	void OnLevelWasLoaded (int level) {
		
		if (level == 0) {
			if (promo != null){

				promo.SetActive (true); 
				// DontRequireReceiver lets the broadcast pass without error when no child handles
				// promo.
				promo.BroadcastMessage("promo",SendMessageOptions.DontRequireReceiver);
			}
		} else if (promo != null) {
			promo.SetActive (false);}
			
	}

	void Update () {
	
	}
}
