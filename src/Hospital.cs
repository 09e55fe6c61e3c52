/*
 * Runs the hospital scene: Start spawns one patient per GameManager perso entry at a random
 * Respawn point, 0.75 s apart, then sets up the camera and timers. win resets money from the
 * team's stats every 10 s, save runs every 60 s, and gm nudges money every 3 to 6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Hospital : MonoBehaviour {
	public GameObject[] Spawnpos;
	public int dead;

	public GameObject menu;
	public GameObject Obj_pub;
	public GameObject[] campos;
	public int incam ;
	// Use this for initialization
	IEnumerator Start () {
		menu.SetActive (false);
		Spawnpos = GameObject.FindGameObjectsWithTag ("Respawn");
		int count  = 0;
		foreach (var item in GameManager.me.perso) {
			GameObject patient = Instantiate (item.iam , Spawnpos [UnityEngine.Random.Range (0, Spawnpos.Length)].transform.position, Quaternion.identity);
			// Patient.iam gets the perso index, so spawn order matches list order.
			patient.GetComponent<Patient> ().iam = count;
			count++;
			if (count == 0) {
				next_cam ();
			}
			yield return new WaitForSeconds (0.75f);
		}
		next_cam ();
		InvokeRepeating ("win",10f,10);
		InvokeRepeating ("save", 60f, 60);
		Invoke ("gm",UnityEngine.Random.Range (3, 7));
	}

	public void save (){
		GameManager.me.StartCoroutine ("saveProgress");
	}

	public void show_menu (){
		menu.SetActive (!menu.activeSelf);
	}
	public void gm (){
		// The change is -80 to 79 and is clamped to 0..9999999; gm reschedules itself, which keeps
		// the loop running.
		GameManager.me.money = Mathf.Clamp(GameManager.me.money + Random.Range (-80, 80), 0, 9999999);
		Invoke ("gm",UnityEngine.Random.Range (3, 7));
	}
	public IEnumerator showpub(){
		yield return new WaitForSeconds (15f);
		Obj_pub.SetActive (false);
	}


	public void Action () {

	}

	public void scan () {
		
	}

	public void piqure () {
		
	}

	public void win () {
		int total = 0;

		foreach (var item in GameManager.me.perso) {
			
			total += item.nitro;
			total += item.atk;
			total += item.def;
			total += item.speed;
		}

		// Overwrites instead of adding: two patients with stats 1, 2, 3 and 4 give money 20.
		GameManager.me.money = total;
	}

	public void clic () {
	}


	public void next_cam () {
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");

		// Needs at least one Player-tagged object; with three, incam goes 1, 2, 0, 1.
		incam = (incam + 1) % players.Length;
		easy.me.iam = players [incam];
		players [incam].GetComponent<Patient> ().hitme ();

		Camera.main.GetComponent<follow> ().target = players [incam];
	}

	public void bonus (int bonus) {
		easy.me.iam.GetComponent<Patient> ().ordre (bonus);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
