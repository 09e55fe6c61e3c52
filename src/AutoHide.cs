/*
 * Each frame, keeps obj active only while Menu.me reports igot and is not loading. Separately, any
 * after value other than -1 makes Start schedule this object's own deactivation after that many
 * seconds.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour {

	public GameObject obj;
	public bool active;
	public bool ifigot;
	public bool ifloading;

	public float after = -1;
	// Use this for initialization
	void Start () {
	if (after != -1) {
			Invoke("hide",after);
		}
	
	}


	public void hide () {

		this.gameObject.SetActive (false);
	
	}

	// Update is called once per frame
	void Update () {

		if (Menu.me != null) {
		
			if (Menu.me.igot) {
				active = true;
			} else {
				active = false;
			}

			// Loading wins over igot, so obj stays hidden while both are set.
			if (Menu.me.isloading) {
		
				active = false;
			}


			obj.SetActive (active);
		}
	}


}
