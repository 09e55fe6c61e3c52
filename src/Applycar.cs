/*
 * Assembles vehicle prefabs from a copy of car and a copy of a body model. The model goes under
 * the car's child named body, and the four model parts nearest the suspensions move onto the wheel
 * tires. one builds from body, and all builds from every entry in bodys. create needs the car to
 * hold body and suspensionFL, FR, RL and RR, each with wheel/rim/tire. It also fills the roue
 * fields and gg as a side effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Applycar : MonoBehaviour {
	public GameObject car;
	public GameObject body;
	public GameObject[] bodys;
	public GameObject roue_Bd;
	public GameObject roue_Bg;
	public GameObject roue_Ad;
	public GameObject roue_Ag;
	public Vector3 vv;
	public Vector3 vr;
	public Vector3 vs;
	public string sroue_Bd;
	public string sroue_Bg;
	public string sroue_Ad;
	public string sroue_Ag;
	public Vector3 vA;
	public Vector3 vB;
	public Vector3 vC;
	public Vector3 vD;
	public bool translate_roue;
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
	public void allRccar()
	{
		foreach (GameObject g in bodys) {
			Rccar(g);
		}
	}
	public void Rccar_one()
	{

		Rccar (car);
	}
	/// <summary>
	/// Instantiates the given object and a copy of body, activating only the body copy; both copies
	/// are left independent at the scene root.
	/// </summary>
	public void Rccar(GameObject o)
	{
		GameObject copy  = Instantiate (o);
		GameObject body_copy = Instantiate (body);
		
		body_copy.SetActive (true);
	}
	public void create( GameObject o)
	{
		  
		GameObject car2 = Instantiate (car);
		GameObject Personnage  = Instantiate (o);
		Transform car_body = car2.transform.Find("body"); 
		GameObject parent = car_body.gameObject;
		// Hides break_L and break_R when present; Find without a path looks only among the model's
		// direct children.
		if (Personnage.transform.Find ("break_L") != null) {
			Personnage.transform.Find("break_L").gameObject.SetActive(false);
		}
		if (Personnage.transform.Find ("break_R") != null) {
			Personnage.transform.Find("break_R").gameObject.SetActive(false);
		}
		car2.name = o.name;
		// roue_Bd holds the front-left tire, roue_Bg the rear-right, roue_Ad the front-right and
		// roue_Ag the rear-left, matching r1 to r4 below.
		roue_Bd = car2.transform.Find("suspensionFL/wheel/rim/tire").gameObject;
		roue_Bg = car2.transform.Find("suspensionRR/wheel/rim/tire").gameObject;
		roue_Ad = car2.transform.Find("suspensionFR/wheel/rim/tire").gameObject;
		roue_Ag = car2.transform.Find("suspensionRL/wheel/rim/tire").gameObject;
		// The model is parented before its local values are set, so vv, vr and vs are relative to
		// the car's body child.
		Personnage.transform.parent= parent.transform;
		Personnage.transform.localPosition= vv;
		Personnage.transform.localEulerAngles = vr;
		Personnage.transform.localScale= vs;
		GameObject r1= car2.transform.Find("suspensionFL").gameObject;
		GameObject r2= car2.transform.Find("suspensionRR").gameObject;
		GameObject r3= car2.transform.Find("suspensionFR").gameObject;
		GameObject r4= car2.transform.Find("suspensionRL").gameObject;
		// Every descendant of the model, but not the model itself, becomes a candidate wheel part.
		List<Transform> trans  = Personnage.GetComponentsInChildren<Transform>() .ToList();
		gg = new List<GameObject>();
		foreach (Transform tt in trans) {
			if (tt.gameObject != Personnage) {
				gg.Add (tt.gameObject);
			}
		}
		// Each match is removed before the next search so one part can't serve two wheels. Parts
		// are compared by their local positions against each suspension's local position in the
		// car.
		GameObject part1= proche (gg, r1.transform.localPosition);
		gg.Remove (part1);
		GameObject part2= proche (gg, r2.transform.localPosition);
		gg.Remove (part2);
		GameObject part3= proche (gg, r3.transform.localPosition);
		gg.Remove (part3);
		GameObject part4= proche (gg, r4.transform.localPosition);
		Debug.Log(""+o.name);

		// With translate_roue, each suspension moves in world space to its matched part, so the
		// car's wheel layout follows the model.
		if(translate_roue)
		{
			r1.transform.position = part1.transform.position;
			r2.transform.position = part2.transform.position;
			r3.transform.position = part3.transform.position;
			r4.transform.position = part4.transform.position;

		}
		// Each part then becomes a child of its tire, centred on it, and takes its own rotation
		// from vA to vD.
		part1.transform.parent = roue_Bd.transform;
		part2.transform.parent = roue_Bg.transform;
		part3.transform.parent = roue_Ad.transform;
		part4.transform.parent = roue_Ag.transform;
		part1.transform.localPosition =Vector3.zero;
		part2.transform.localPosition =Vector3.zero;
		part3.transform.localPosition =Vector3.zero;
		part4.transform.localPosition =Vector3.zero;
		part1.transform.localEulerAngles = vA;
		part2.transform.localEulerAngles = vB;
		part3.transform.localEulerAngles = vC;
		part4.transform.localEulerAngles = vD;
	}
	/// <summary>
	/// Picks the candidate with the smallest local-position distance under 1000, keeping the first
	/// one on a tie, and returns null when none qualifies.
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
