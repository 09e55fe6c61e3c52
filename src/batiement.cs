/*
 * Spawns a unit prefab at the pos spawn point, either on a random timer or when hit while canhit
 * is set. Each spawn costs gems from GameManager and is limited by a one-second cooldown.
 */
using UnityEngine;
using System.Collections;



public class batiement : MonoBehaviour {
	
	public Vector2 Craft_Time;
	public bool auto_craft;

	public int iam;
	public int team;

	public int type;

	public GameObject craft;
	public GameObject[] craft_random;
	public Transform pos;

	public float cooldown;
	public int cost;
	public float cd;

	public Use oncreate;

	public bool canhit;
	GameObject model;

	IEnumerator  Start () 
	{
		model=craft;
		if(pos==null)
		{
			pos=this.transform;
		}
		// The first automatic craft waits four seconds, then a random delay between Craft_Time.x
		// and Craft_Time.y.
		yield return new WaitForSeconds(4);
		if(auto_craft)
		{
			Invoke("Auto_craft",Random.Range(Craft_Time.x,Craft_Time.y));
		}
	}
	
	/// <summary>
	/// Calls create only when craft is null, then reschedules itself with a new random delay.
	/// </summary>
	public void Auto_craft()
	{
		if(craft==null)
		{
			create();
		}
		if(auto_craft)
		{
			Invoke("Auto_craft",Random.Range(Craft_Time.x,Craft_Time.y));
		}
	}
	
	void Update () 
	{
		cd-=Time.deltaTime;
	}

	public void hitme()
	{
		if(canhit)
		{
			create();
		}
	}


	public void create()
	{
		GameObject pick=model;
		if(craft_random.Length!=0)
		{
			pick=craft_random[Random.Range(0,craft_random.Length)];
		}

		// Both the cooldown and the gem balance must pass. cd is then reset to 1 and counts down
		// in Update, so there is at most one spawn per second.
		if(cd<=0)
		if(GameManager.me.gemme>=cost)
		{
			craft=Instantiate(pick,pos.position,pos.rotation);
			GameManager.me.gemme-=cost;
			cd=1;
			if(oncreate!=null)
			{
				oncreate.after_hit();
			}
		}
	}

	public void OnEgg()
	{

	}
}
