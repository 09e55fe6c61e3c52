/*
 * Plays son on start. After a 1 s warm-up, it also plays sounds on destroy and disable, and
 * whenever the integer in its Text changes. It goes quiet for good once easy.me.isfinish is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class soundmaker : MonoBehaviour {

	public Text txt;
	public bool ready;


	public Sonnore son_ondestroy;
	public Sonnore son_ondisable;
	public Sonnore son;
	public int old;
	// Use this for initialization
	IEnumerator Start () {

		txt = GetComponent <Text>();
		Sonman.me.play_sound (son,transform.position);

		yield return new WaitForSeconds (1f);
		ready = true;

	}
	
	void OnDestroy() {

		if (ready) {

			Sonman.me.play_sound (son_ondestroy , transform.position);
		}
	}

	void OnDisable() {
		
		if (ready) {

			Sonman.me.play_sound (son_ondisable , transform.position);
		}
	}


	void Update () {

		if (txt != null) {

			// The text must be a plain integer, or int.Parse throws a FormatException.
			int val =  int.Parse(txt.text);
		
			if (val != old && ready == true ){
		
					Sonman.me.play_sound (son	,transform.position);
				
			}
			// old updates even before ready, so changes during the warm-up never sound later.
			old = val;
		}

		if (easy.me.isfinish) {
		

			// Start has already run, so ready stays false from here on.
			ready = false;
		}
	
	}


}
