/*
 * Hides its object once at Start, based on the atstart mode: time since level load, local x
 * position, whether the level is finished, or GameManager pow. The other modes and inupdate do
 * nothing in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Sactive : MonoBehaviour {

	[SerializeField]
	public enum Do
	{
		time,
		Distance,
		rand,
		isfinish,
		pow,
		life,
		nothing,
	}
	public   Do atstart;
	public   Do inupdate;
	void Start () {
				InvokeRepeating("fake",0.1f,0.1f);
				if (atstart == Do.time) {
						// With the time mode, the object shows only when this Start runs within
						// the first 2.5 seconds after the level loads.
						if (Time.timeSinceLevelLoad > 2.5f) {
							gameObject.SetActive(false);
						}else{
							gameObject.SetActive(true);
						}
				}
				if (atstart == Do.Distance) {
						// Anything placed right of local x = -10 is hidden.
						if (transform.localPosition.x > -10) {
							gameObject.SetActive(false);
						}
				}
				if (atstart == Do.isfinish) {
						if (easy.me.isfinish) {
							gameObject.SetActive(false);
						}
				}
				if (atstart == Do.pow) {
						if (GameManager.me.pow == 0) {
							gameObject.SetActive(false);
						}
				}
	}

	void fake(){

	}

}
