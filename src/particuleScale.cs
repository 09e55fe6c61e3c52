/*
 * On Awake, scales every child particle system's start size by Growup's lvl plus one: lvl 2
 * triples it.
 */
using UnityEngine;
using static Use;

public class particuleScale : MonoBehaviour {

	void Awake () {

		var party = gameObject.GetComponentsInChildren<ParticleSystem>();

		float lvl = FindObjectOfType<Growup>().lvl;
		foreach (var p in party) {
			p.startSize*=(lvl+1);

		
		}
		
	}
	
	void Start () {

	}
	
	void Update () {
		
	}
}
