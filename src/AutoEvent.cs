/*
 * Runs timed spawn loops. For each Option, a coroutine waits its initial wait once and then a
 * random delay within auto, invokes eve, and restarts itself. It also spawns a random obj prefab,
 * with its team, at a random object tagged with the name of tt, through easy.me.Create_new. Start
 * stops every loop after stop seconds if stop is set, and Update stops them once easy.me.isfinish
 * is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoEvent : MonoBehaviour
{
	[System.Serializable]
	public class Option{
		public Vector2 auto = new Vector2 (1, 1);
		public float wait;
		public Tagg tt;
		public GameObject[] obj;
		public UnityEngine.Events.UnityEvent eve;
		public int team;
		public bool destroy_pos;
	}
	[SerializeField]
	public List<Option> op;
	/// <summary>
	/// -1 means the loops run until the game finishes.
	/// </summary>
	public int stop = -1;
	// Use this for initialization
	IEnumerator Start ()
	{
		for (int i = 0; i < op.Count; i++) {
			StartCoroutine ("routine", i);
		}
		if (stop != -1) {
			yield return new WaitForSeconds (stop);
			// Ends every routine loop, not just the waits that Start itself began.
			this.StopAllCoroutines ();
		}

	}

	public IEnumerator routine(int i ){
		yield return new WaitForSeconds(this.op[i].wait);
		// Zeroed so the restarted loops skip the initial wait.
		this.op [i].wait = 0;
		// The float Random.Range includes both ends: auto (2, 5) waits between 2 and 5 seconds.
		float delay = Random.Range (op [i].auto.x, op [i].auto.y);
		yield return new WaitForSeconds(delay);
		op [i].eve.Invoke();
		// The next cycle starts now and waits on its own, while this run goes on to finish the
		// spawn.
		StartCoroutine ("routine",i);
		if (op[i].obj != null && op[i].obj.Length != 0) {

			// The tag searched is the enum member's name, so the scene's tags must be spelled the
			// same.
			string tag_name = System.Enum.GetName (typeof(Tagg), op [i].tt);
		
			if (GameObject.FindGameObjectsWithTag (tag_name).Length != 0) {
				GameObject[] points = GameObject.FindGameObjectsWithTag (tag_name);
				GameObject point = points [Random.Range (0, points.Length)];


				easy.me.Create_new (op [i].obj [Random.Range (0, op [i].obj.Length)], point.transform.position, Quaternion.identity, true, op[i].team);
				if (op [i].destroy_pos) {
					// Removing the spawn point means each tagged point is used only once.
					Destroy (point);
				}
					
			}

		}
	}
	// Update is called once per frame
	void Update ()
	{
	
		if (easy.me.isfinish) {
		
			this.StopAllCoroutines ();
		}

	}
}
