/*
 * Estimates the object's speed from its frame-to-frame position change. It emits puffs from a
 * spawned child smoke system when that speed passes big, and scales an optional sound with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticuleMagnitude : MonoBehaviour {
	bool ready;
	public Vector3 last_pos;
	public Vector3 calcul_velocity;
	public float Magnitude;

	public ParticleSystem party;
	public float big;
	public int cout;
	public AudioSource son;
	public string str="magnitude";
	  IEnumerator Start () {
		GameObject smoke=(GameObject)GameObject.Instantiate(Resources.Load("Smoke"),transform.position, Quaternion.identity);
		smoke.transform.parent=transform;
		smoke.transform.localPosition=new Vector3(0,0.5f,-5);

		party=smoke.GetComponent<ParticleSystem>();

		yield return new WaitForSeconds(1);
		ready=true;
		
	}
	
	void Update () {
		if(ready==false){return;}
		
		// The check uses Magnitude from the previous frame, since the new value is computed below.
		if(party!=null && Magnitude> big){

			party.Emit(cout*2);
		}
		calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
		Magnitude =calcul_velocity.magnitude;

		last_pos= transform.position;

		if(son!=null){
			// Volume and pitch reach 1 at a speed of 0.4 units per second (0.4 × 2.5 = 1) and stay
			// clamped there.
			son.volume=Mathf.Clamp01(Magnitude*2.5f);
			son.pitch=Mathf.Clamp01(Magnitude*2.5f);
		}
	}
}
