/*
 * Subtracts each hit from Life. Once Life reaches zero or below, spawns obj at the current
 * position, removes that copy after five seconds, and destroys this object after destoyafter
 * seconds. Gravity turns on one second after start.
 */
using UnityEngine;
using System.Collections;

public class Fast_Take_Dmg : MonoBehaviour {
	public GameObject obj;
	public float destoyafter;
	public bool dead;
	public float Life =100;
	public void takethis(float dd)
	{
		Life -= dd;
		if (Life <= 0 && !dead) {
			dead = true;
			Transform tt =  transform;
			
			GameObject g  =  Instantiate(obj, tt.position, Quaternion.identity);
			Destroy(g, 5);
			Destroy (gameObject, destoyafter);
		}
	}
	IEnumerator Start () {
		yield return new WaitForSeconds(1);
		this.GetComponent<Rigidbody> ().useGravity = true;
	}
	void Update () {
	
	}
}
