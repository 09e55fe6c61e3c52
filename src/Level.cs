/*
 * Spawns enemy waves from the lvl list. Each second, once no bot remains, repeat advances count
 * and instantiates that wave's spawn object plus enemies that follow it. When auto_generation is
 * set, go replaces the list with random waves before the first repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
	[System.Serializable]
	public  class niveau
	{
		public GameObject spawn;
		public GameObject obj;
		public float time;
		public int life;
		public int count;
		public float speed;
		public bool boss;
	}
	private PoolingSystem poolingSystem;
	[SerializeField]
	public List<niveau> lvl;

	public int inlevel;
	public int count;
	public Vector3 start_pos;
	public bool active;
	public Text txt;

	[Header ("GENERATEUR")]
	public bool auto_generation;
	public List<GameObject> Spawn;
	public List<GameObject> obj;
	public List<GameObject> Obj_boss;
	public int countgg;
	public Vector2 vlife;
	public Vector2 vcount;
	public void go(){
		
		lvl.Clear ();
		// Int Range stored in a float, so deb starts at 1 or 2 and each wave's time is 1 or 2
		// later than the last.
		float deb = UnityEngine.Random.Range (1, 3);
		int lasti = 0;

		for (int i = 0; i < countgg; i++) {
			lvl.Add (new Level.niveau ());
			lvl [i].spawn = Spawn [UnityEngine.Random.Range (0, Spawn.Count)];
			lvl [i].obj = obj [UnityEngine.Random.Range (0, obj.Count)];
			lvl [i].time = deb;
			lvl [i].speed = UnityEngine.Random.Range (4, 8);
			// Exclusive max: inlevel 35 gives max 3, so life is 1 or 2.
			lvl [i].life = UnityEngine.Random.Range (1, GameManager.me.inlevel / 10);
			// Enemy count grows with the index: i=0 gives 1, and i=3 gives 4 to 6.
			lvl [i].count = UnityEngine.Random.Range (i, i * 2) + 1;
			deb += UnityEngine.Random.Range (1, 3);
			lasti = i;
		}

		// countgg must be at least 1, or lvl[lasti] throws; the final wave becomes a boss with
		// doubled life.
		lvl [lasti].boss = true;
		lvl [lasti].obj = Obj_boss [UnityEngine.Random.Range (0, Obj_boss.Count)];
		lvl [lasti].life *= 2;
	}

	// Use this for initialization
	IEnumerator Start () {
		if (auto_generation) {
			go ();
		}
		InvokeRepeating ("repeat", 1, 1);
		yield return new WaitForSeconds (1f);
		ready = true;
	}
	public bool ready;

	public void repeat () {
		
		if (!ready) {
			return;
		}

		// count is raised before indexing, so each spawn uses the next wave; once count reaches
		// the last index, nothing more spawns.
		if (count == lvl.Count - 1) {
			return;
		}

		bot[] bots = FindObjectsOfType<bot>();
		if ( bots.Length == 0) {
			count ++;
			GameObject wave = Instantiate (lvl [count].spawn.gameObject, transform.position, Quaternion.identity);

			if (lvl [count].boss) {
				GameObject prefab = lvl [count].obj;
				GameObject enemy = Instantiate (prefab, transform.position, Quaternion.identity);
				enemy.GetComponent<bot> ().follow = wave.transform;
				enemy.GetComponent<bot> ().life = lvl [count].life + GameManager.me.inlevel ;
				enemy.GetComponent<bot> ().boss = true;
			} else {
				// The <= spawns count+1 enemies; iam = i staggers each bot's start by 0.1 s.
				for (int i = 0; i <= lvl [count].count; i++) {
					
					GameObject prefab = lvl [count].obj;

					GameObject enemy = Instantiate (prefab, transform.position, Quaternion.identity);
					enemy.GetComponent<bot> ().life = lvl [count].life;
					enemy.GetComponent<bot> ().follow = wave.transform;
					enemy.GetComponent<bot> ().iam = i;
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
