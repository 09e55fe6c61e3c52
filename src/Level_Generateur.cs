/*
 * Fills another Level's wave list the way Level.go does, but with count waves and every life set
 * to 1. The last wave, drawn from Obj_boss, therefore ends with life 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level_Generateur : MonoBehaviour {
	public Level lvl;
	public List<GameObject> Spawn;
	public List<GameObject> obj;
	public List<GameObject> Obj_boss;
	public int count;
	public Vector2 vlife;
	public Vector2 vcount;

	public void go () {
		lvl.lvl.Clear ();
		float deb = UnityEngine.Random.Range (1, 3);
		int lasti = 0;

		for (int i = 0; i < count; i++) {
			lvl.lvl.Add (new Level.niveau ());
			lvl.lvl [i].spawn = Spawn [UnityEngine.Random.Range (0, Spawn.Count)];
			lvl.lvl [i].obj = obj [UnityEngine.Random.Range (0, obj.Count)];
			lvl.lvl [i].time = deb;
			lvl.lvl [i].speed = UnityEngine.Random.Range (4, 8);
			lvl.lvl [i].life = UnityEngine.Random.Range (1, 1);
			lvl.lvl [i].count = UnityEngine.Random.Range (i, i * 2) + 1;
			deb += UnityEngine.Random.Range (1, 3);
			lasti = i;
		}

		// count must be at least 1, or indexing lvl.lvl[0] throws.
		lvl.lvl [lasti].boss = true;
		lvl.lvl [lasti].obj = Obj_boss [UnityEngine.Random.Range (0, Obj_boss.Count)];
		lvl.lvl [lasti].life *= 2;
	}
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
