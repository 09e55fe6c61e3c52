/*
 * On start, replaces the material in slot onmat of the renderer with one from mat, picked either
 * by level number offset by plus or at random.
 */
using UnityEngine;

public class matbylvl : MonoBehaviour {
	public Material[] mat;
	public bool bylvl;
	public int plus;
	public int onmat;
	void Start () {
		Material[] mats = gameObject.GetComponent<Renderer> ().materials;
		if (bylvl) {
			// Level 4 with plus 1 and three materials gives (4+1)%3, which uses mat[2].
			mats [onmat] = mat [(GameManager.me.inlevel+plus) % mat.Length];
		} else {
			mats [onmat] = mat [UnityEngine.Random.Range (0, mat.Length)];

		}
		// Renderer.materials hands back a copy of the array, so the edited array has to be
		// assigned back.
		gameObject.GetComponent<Renderer>().materials = mats;
	}
	public static void ShuffleArray<T>(T[] arr) {
		for (int i = arr.Length - 1; i > 0; i--) {
			int r = UnityEngine.Random.Range(0, i);
			T tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}
	void Update () {
		
	}
}
