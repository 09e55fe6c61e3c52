/*
 * Handles the button for getting into or out of a car. The button works only while ready is true;
 * ready turns false while anything stays in the trigger and true when it leaves, both only while
 * easy.me.is_on. Each press flips incar and toggles every object in Obj_Set_Active, and getting
 * out places the player at this object's position.
 */
using UnityEngine;



public class check_if_can_out : MonoBehaviour {

	public bool ready;
	public GameObject obj;

	public GameObject[] forcar;
	public GameObject[] forplayer;

	public GameObject[] Obj_Set_Active;

	public bool secure;

	public bool incar;

	public GameObject player;

	public void bouton()
	{
		if(ready==false)
		{
			return;
		}

		incar=!incar;
		Debug.Log("CHECKPOSe"+incar);


		if(Obj_Set_Active.Length!=0)
		{
			foreach(GameObject ob in Obj_Set_Active)
			{
				ob.SetActive(!ob.activeInHierarchy);
			}
		}



		if(incar==true)
		{


		}
		else if(incar==false)
		{
			player.transform.position=this.transform.position;
		}

	}
	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(easy.me.pos_out!=null)
		{
		}
		// Shows the obj prompt exactly while ready is true.
		if(ready)
		{
			obj.SetActive(true);
		}
		else
		{
			obj.SetActive(false);
		}
	}

	void OnTriggerStay(Collider Other)
	{
		if(easy.me.is_on)
		{
			ready=false;
		}
	}

	void OnTriggerExit(Collider Other)
	{
		if(easy.me.is_on)
		{
			ready=true;
		}
	}

}
