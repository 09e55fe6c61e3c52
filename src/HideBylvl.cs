/*
 * On start, activates one mat element chosen by the current level modulo its length, another
 * chosen at random, or both, and one obj element by level.
 */
using UnityEngine;

public class HideBylvl : MonoBehaviour {
	public GameObject[] mat;
	public bool bylvl = true;
	public bool mat_by_random;
	public int plus;
	public int onmat;

	public bool obj_by_lvl;
	public GameObject[] obj;
	// Use this for initialization
	void Start () {
		if (bylvl) {
			// For example, inlevel 7 with three materials activates mat[1].
			mat [GameManager.me.inlevel % mat.Length].SetActive (true);
		}
		if (mat_by_random) {
			mat [Random.Range (0, mat.Length)].SetActive (true);
		}
		if (obj_by_lvl) {
			obj [GameManager.me.inlevel % obj.Length].SetActive (true);
		}
	}


	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = UnityEngine.Random.Range(0, i);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
