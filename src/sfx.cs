/*
 * sf spawns obj at this position with no rotation and destroys the copy after 3 seconds.
 */
using UnityEngine;

public class sfx : MonoBehaviour {
    public GameObject obj;
	void Start () {
	
	}
	
	void Update () {
	
	}
    public void sf(){
       GameObject o= GameObject.Instantiate(obj,this.transform.position,Quaternion.identity);
       Destroy(o,3);
    }
}
