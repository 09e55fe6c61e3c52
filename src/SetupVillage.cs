/*
 * Ticking ready renames each GameController-tagged object to its index in the search result (0, 1,
 * 2…). ready is cleared first so the renaming runs once per tick.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetupVillage : MonoBehaviour {

    public bool ready;
    public GameObject[] oo;
    public GameObject bt;
	void Start () {
	
	}
	
	void Update () {
        if(ready == true){
            ready=false;
            oo= GameObject.FindGameObjectsWithTag("GameController");
            for (int i = 0; i < oo.Length; i++) {
                oo[i].name = i.ToString();
            }
        }
	}
}
