/*
 * Picks random entries from arrays and lists. ApplyPerso builds copies of car that each carry one
 * character body as a child, either from body alone or from every entry in bodys.
 */
using UnityEngine;
using System.Collections.Generic;
public static class MyExtentionMethod
{       
	/// <summary>
	/// Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can come up;
	/// an empty collection throws.
	/// </summary>
	public static GameObject Rand(this GameObject[] ts)
	{
		return ts[Random.Range(0, ts.Length)];
	}
	public static GameObject Rand(this List<GameObject> ts)
	{
		return ts[Random.Range(0, ts.Count)];
	}
}
public class ApplyPerso : MonoBehaviour {
	public GameObject car;
	public GameObject body;
	public GameObject[] bodys;
	public Vector3 offset_rotation;
	public List<GameObject> gg;
	public AnimationCurve curve;
	public void one()
	{
		create (body);
	}
	public void all()
	{
		foreach (GameObject g in bodys) {
			create(g);
		}
	}
	public void check()
	{
		Animator p = car.GetComponentInChildren<Animator>();
	}
	public void create( GameObject o)
	{
		// Each call makes a new copy of car. The body copy takes the car's position, becomes its
		// child with world rotation offset_rotation, and gives its clone name to the car copy.
		GameObject car2 = Instantiate (car);
		GameObject Personnage  = Instantiate (o);
		Personnage.transform.position= car2.transform.position;
		Personnage.transform.parent= car2.transform;
		Personnage.transform.eulerAngles = offset_rotation;
		car2.name = Personnage.name;
		
	}
	/// <summary>
	/// Returns the entry whose local position is nearest to pos, counting only distances under
	/// 1000. Returns null when the list is empty or every entry is farther away.
	/// </summary>
	public GameObject proche (List<GameObject> arrayPlayers, Vector3 pos )
	{ 

		GameObject closest = null; 
		float distance = 1000; 

		foreach (GameObject go in arrayPlayers) { 
			float curDistance = Vector3.Distance (go.transform.localPosition, pos); 
			if (curDistance < distance) { 
				distance = curDistance; 
				closest = go; 
			} 
		} 
		return closest; 
	} 
}
