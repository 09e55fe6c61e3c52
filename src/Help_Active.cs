/*
 * Holds an action choice and two integers set through Set_iam and Set_type; calcul returns 0
 * whatever they hold.
 */
using UnityEngine;

public class Help_Active : MonoBehaviour {
	public bool active;
	[SerializeField]
	public enum Do{
		Money,
		Gemme,
		Dollar,
		Igot,
		GameEnd,
		GameStart
	}
	public Do doo;
	public bool its;

	public int iam;
	public int type;
	public bouton bt;
	public void Set_iam (int m){
		iam = m;
	}
	public void Set_type (int t){
		type = t;
	}

	void Awake (){
	}

	public int calcul (){
		return 0;
	}
	// Update is called once per frame
	void Update () {
	}


}
