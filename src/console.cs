/*
 * Debug text showing the watched Basic_anim's can_move flag followed by its Target's name, updated
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class console : MonoBehaviour {
	
		public Text tt;
	public Basic_anim basic;

	// Update is called once per frame
	void Update () {
		if(basic!=null)
			tt.text=basic.can_move.ToString()+basic.Target.name;
	}
}
