/*
 * Shows a count as a row of child Image icons: the first N are made white and the rest fully
 * transparent, with the object's own Image left untouched. Each frame it reads player life or
 * energy from easy.me, depending on doo, and redraws only when the value differs from the last one
 * drawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
public class GroupUi : MonoBehaviour {
	[SerializeField]
	public enum Do{
		life,
		energie,
		score,
		money,
		nothing
	}
	public Do doo;

	public int count;
	public Image[] all;
	public bool active_at_end;
	// Use this for initialization
	void Start () {
		// The object's own Image is dropped here so that only child images count as icons.
		all = GetComponentsInChildren<Image>();
		if ( gameObject.GetComponent<Image>() != null ) {
			List<Image> images = all.ToList ();
			images.Remove (gameObject.GetComponent<Image> ());
			all = images.ToArray ();
		}
	}
	public int max;
	public int last= -1;
	public void change(int amount)
	{
		if (all.Length == 0) {
			all = GetComponentsInChildren<Image> ();
		}
		count = amount;
		for (int i = 0; i < all.Length;i++) {
			if ( all[i].gameObject != gameObject){
				all [i].color = new Color (0,0,0,0);
			}
		}

		// For example, a count of 3 with 5 icons lights icons 0 to 2, a negative count lights
		// none, and a count above 5 lights all 5.
		max = Mathf.Clamp(count, 0, all.Length);
		int p = 0;
		for (int i = 0; i < all.Length;i++) {
			if (all [i].gameObject != gameObject) {
				if (p >= max) {
					break;
				}
				p++;
				all [i].color = Color.white;
			}
		}
		last = amount;
	}

	
	void Update () {
		int amount = last;

		if (easy.me != null) {
			if ( easy.me.isfinish ){
				gameObject.SetActive ( active_at_end );
			}
		}

		if ( doo == Do.life ) {
			if ( easy.me.scriptplayer != null ) {
				amount = (int)easy.me.scriptplayer.life;
			}
		}
		else if ( doo == Do.energie ) {
			if ( easy.me.scriptplayer != null ) {
				amount = easy.me.scriptplayer.Energie;
			}
		}
		// Other modes keep amount equal to last, so only an outside call to change redraws them.
		if ( last != amount && doo != Do.nothing ){
			change (amount);
		}
	}
}
