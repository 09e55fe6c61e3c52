using UnityEngine;
using System.Collections;

public class Reactive : MonoBehaviour {
    public float reac=1.5f;
	IEnumerator Start () {
        this.gameObject.SetActive(false);
        
        yield return new WaitForSeconds(reac);
        this.gameObject.SetActive(true);
    }
    void Update () {
        
	}
}
