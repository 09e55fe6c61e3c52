/*
 * Fills the GameManager's perso, car and weapon lists from two parallel prefab lists, making one
 * entry per element of objiampresent. create either pairs the lists in name order or draws indices
 * at random without repeats. Each enabled category then gets the same prefab pair, its own
 * generated name and, when stat is set, random stats. Existing entries are overwritten in place,
 * and a list grows only when it is shorter than the slot being filled.
 */
using System.Collections.Generic;
using UnityEngine;
using Lexic;
using System.Linq;
public class GenerationGameMan : MonoBehaviour {
	public GameManager gg;
	public List<GameObject> objiam;
	public List<GameObject> objiampresent;
	public List<string> namelist;
	public Lexic.NameGenerator namegen;
	public GameObject obj;
	public int Count;
	public string base_name;
	public int evry10;
	public int g;


	public bool Perso;
	public bool Car;
	public bool Weapon;
	public bool stat;

	public List<int> intlist;
	public bool Rand;


	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = UnityEngine.Random.Range(0, i + 1);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}



	/// <summary>
	/// objiam is indexed with the same j as objiampresent, so it must be at least as long, or the
	/// indexer throws.
	/// </summary>
	public void create (){
		if (Rand) {
			intlist.Clear ();
			for(int i = 0;i<objiampresent.Count;i++){
				intlist.Add (i);
			}
			// Rand path: intlist holds 0..n-1 in GUID order, so for n=3 it is some permutation of
			// {0,1,2}.
			intlist = intlist.OrderBy (a => System.Guid.NewGuid()).ToList ();
		} else {
			// Sorting both lists by name makes index k pair the k-th name of each list, so prefabs
			// line up only when both lists hold matching names.
			objiampresent = objiampresent.OrderBy(a => a.name).ToList();
			objiam = objiam.OrderBy(a => a.name).ToList();
		}

		for (int count = 0; count < objiampresent.Count; count ++) {
			int j = count;
			if (Rand) {
				// Picks one index still left in intlist; the Remove at the end of the pass drops
				// it, so over the n passes each index is used once.
				j = intlist [UnityEngine.Random.Range (0, intlist.Count)];
			}


			if (Perso) {
				// A Stuff is created only when slot count is missing; an existing entry keeps any
				// prefab field whose source entry below is null.
				if (gg.perso.Count < count + 1) {
					gg.perso.Add (new GameManager.Stuff ());
				}
				if (objiam [j] != null) {
					gg.perso [count].iam = objiam [j];
				}
				if (objiampresent [j] != null) {
					gg.perso [count].iampresent = objiampresent [j];
				}
				// Each enabled category draws from the generator separately, so perso, car and
				// weapon in the same slot each get their own draw.
				gg.perso [count].name = namegen.GetNextRandomName ();
				if (stat) {
					// Integer Range excludes its max, so each stat is 1 to 9.
					gg.perso [count].atk = UnityEngine.Random.Range (1, 10);
					gg.perso [count].def = UnityEngine.Random.Range (1, 10);
					gg.perso [count].speed = UnityEngine.Random.Range (1, 10);
					gg.perso [count].nitro = UnityEngine.Random.Range (1, 10);
				}
			}
			if (Car) {
				if (gg.car.Count < count + 1) {
					gg.car.Add (new GameManager.Stuff ());
				}
				if (objiam [j] != null) {
					gg.car [count].iam = objiam [j];
				}
				if (objiampresent [j] != null) {
					gg.car [count].iampresent = objiampresent [j];
				}
				gg.car [count].name = namegen.GetNextRandomName ();
				if (stat) {
					gg.car [count].atk = UnityEngine.Random.Range (1, 10);
					gg.car [count].def = UnityEngine.Random.Range (1, 10);
					gg.car [count].speed = UnityEngine.Random.Range (1, 10);
					gg.car [count].nitro = UnityEngine.Random.Range (1, 10);
				}
			}
			if (Weapon) {
				if (gg.weapon.Count < count + 1) {
					gg.weapon.Add (new GameManager.Stuff ());
				}
				if (objiam [j] != null) {
					gg.weapon [count].iam = objiam [j];
				}
				if (objiampresent [j] != null) {
					gg.weapon [count].iampresent = objiampresent [j];
				}
				gg.weapon [count].name = namegen.GetNextRandomName ();
				if (stat) {
					gg.weapon [count].atk = UnityEngine.Random.Range (1, 10);
					gg.weapon [count].def = UnityEngine.Random.Range (1, 10);
					gg.weapon [count].speed = UnityEngine.Random.Range (1, 10);
					gg.weapon [count].nitro = UnityEngine.Random.Range (1, 10);
				}
			}
			// Runs in both modes; in the sorted mode it only removes values left in intlist from
			// an earlier call.
			intlist.Remove (j);
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
