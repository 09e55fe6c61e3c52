/*
 * Floating damage number: shows Dmg on a TextMesh, then destroys itself after one second.
 */
using UnityEngine;
using UnityEngine.UI;



public class Txt: MonoBehaviour {

	public UnityEngine.TextMesh txt;
	public int Dmg;
	

	void Start () 
	{
		txt.text=Dmg.ToString();
		Destroy(this.gameObject,1);
	}
	
	void Update ()
	{
	}
}
