/*
 * Deactivates its object on Start and schedules show, which reactivates it, reac seconds later.
 */
using UnityEngine;
using System.Collections;

public class Reactive : MonoBehaviour {
    public float reac=1.5f;
	void Start () {
        this.gameObject.SetActive(false);
        Invoke("show", reac);
    }
    void show () {
        this.gameObject.SetActive(true);
    }
    void Update () {
        
	}
}
