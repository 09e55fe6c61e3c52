/*
 * Seeds Random with the level number, so a level always gets the same layout, and shifts each obj
 * by a whole amount from -100 to 99 in x. After 1 s it counts "Finish" objects. Update shows
 * remaining/total and calls easy.me.finish("se") when none remain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Position_by_level : MonoBehaviour {

	public GameObject[] obj;
	public Text txt;
	int total;
	public bool ready;



	IEnumerator Start () {

		Random.InitState(GameManager.me.inlevel);



		foreach (GameObject g in obj) {
		

			Vector3 p = g.transform.position;
			p.x += Random.Range(-100,100);
			// Range(0, 0) returns 0, so y and z stay put.
			p.y +=  Random.Range(0,0);
			p.z += Random.Range(0,0);

			g.transform.position  = p;

		} 

		yield return new WaitForSeconds(1);
		// Until this runs, total is 0 and the text reads "n/0".
		total = GameObject.FindGameObjectsWithTag ("Finish").Length;
	}
	public void ok(){
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
		int left = GameObject.FindGameObjectsWithTag ("Finish").Length;
		txt.text = left.ToString() +"/"+total.ToString();

		// Called every frame while zero remain.
		if (left == 0) {
		
			easy.me.finish ("se");

		}

	}
}
