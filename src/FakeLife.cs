/*
 * Counts hits down from life, lets an optional Use react to each one, and calls easy.me.finish
 * once life is zero or below.
 */
using UnityEngine;

public class FakeLife : MonoBehaviour {
	public int life;
	public Use u;
	void Start () {
		
	}
	public void hit()
	{
		life--;
		if (u != null) {
			u.after_hit ();
		}
		if (life <= 0) 
		{
			easy.me.finish ("FakeLife ");
		}
	}
	void Update () {
	
	}
}
