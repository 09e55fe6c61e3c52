/*
 * Turns this object toward a target. Check_target picks the nearest living info whose bot flag
 * differs from ours, using easy.me.proche. Update faces a point 1 unit above the target, kept at
 * our own height when fix_y is set. Without a target it takes inf.cib.Target.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class LookAt :
	
	MonoBehaviour {

	public float speed_look = 15f;
	public bool fix_y = true;

	public info inf;
	public GameObject  target;
	public GameObject child;
	// Use this for initialization
	void Start () {
		// The info in our own root marks our side and is removed from the candidates.
		inf = this.transform.root.GetComponentInChildren<info> ();
	}


	public void Check_target()
	{
		
				List<info> enemies = new List<info> (FindObjectsOfType<info> ());
				enemies.Remove (inf);
				enemies = enemies.Where(item => item.bot != inf.bot && !item.dead).ToList();
				List<GameObject> candidates = new List<GameObject>();
				candidates.AddRange(enemies.Select(item => item.gameObject));
				if (candidates.Count != 0) {
					target = easy.me.proche (candidates , this.transform.position);
				
				}



	}



	
	// Update is called once per frame
	void Update () {

		if (target != null)
		{
			
	


		// With fix_y, a target at (3,0,4) seen from height 2 gives look (3,2,4), so only yaw
		// changes.
		Vector3 look = target.transform.position + new Vector3(0,1,0);
		if(fix_y)
			look.y = this.transform.position.y;


		if( Vector3.Distance(target.transform.position , this.transform.position) >30f)
			{
				this.transform.LookAt(look);
			}
		
		else
		{
				this.transform.LookAt(look);
		}



		} else {

			// The fallback is only assigned here, and turning starts next frame.
			target = inf.cib.Target;
		}

	}
}
