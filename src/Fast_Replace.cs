/*
 * Moves an object, or its root, onto a random or level-indexed object carrying the tag named by
 * tt, and zeroes the velocities of every rigidbody under the root. Replace runs after the start
 * delay and on an optional random repeat. It also runs when a Player-rooted collider enters the
 * trigger, on the reset button, below height OnY, or beyond Distance from easy.me.iam. The ready
 * flag is set only after a second wait, so the optional Use is moved and notified only on later
 * replacements.
 */
using UnityEngine;
using System.Collections;

public class Fast_Replace : MonoBehaviour {
	public bool ready;
	public bool button_easy;
	public bool bylvl;
	public bool OnTrigger;
	public int OnY;
	public int Distance;
	public Tagg tt;
	public bool hide_spawn;
	public GameObject Last_Pos;
	public Vector2 evrytime;
	public bool set_parent;
	public float wait = 0.1f;
	public bool UseRoot = true;
	public Use use;
	int fake;
	IEnumerator Start () {
		yield return new WaitForSeconds(wait);
		
		// A zero wait skips the first placement; a nonzero wait places the object after that
		// delay.
		if (wait != 0) {
			Replace ();
		}
		if (evrytime!= Vector2.zero) {
			// Float Random.Range includes both ends, so with evrytime (2, 5) the next call comes 2
			// to 5 seconds later; repeat then reschedules itself without end.
			Invoke("repeat", Random.Range (evrytime.x, evrytime.y));

		}
		yield return new WaitForSeconds(wait);
		ready = true;
	}
	public void repeat()
	{
		Replace ();
		Invoke("repeat", Random.Range (evrytime.x, evrytime.y));
	}
	public void Replace()
	{

		if (ready &&use!=null) {
			use.transform.position = this.transform.position;
			use.after_hit();
		}
		GameObject [] spawns= GameObject.FindGameObjectsWithTag(tt.ToString() ); 
		if (spawns.Length == 0 && Last_Pos != null)
			spawns = new GameObject[] { Last_Pos };
		if (spawns.Length == 0)
			return;
		// With bylvl the level number wraps over the spawn points, so level 7 with three points
		// picks index 1.
		int i =Random.Range(0, spawns.Length);
		if (bylvl)
			i = GameManager.me.inlevel % spawns.Length;
		if (UseRoot) {
			transform.root.position = spawns [i].transform.position;
			transform.root.rotation = spawns [i].transform.rotation;
		} else {
			transform.position = spawns[i].transform.position;
			transform.rotation = spawns [i].transform.rotation;
		}
		if (hide_spawn) {
			spawns[i].SetActive(false);
		}
		// FindGameObjectsWithTag returns only active objects, so with hide_spawn the point just
		// used can't be picked again while another is left. The previous point is shown again
		// before the new one is recorded.
		if (Last_Pos != null) {
			Last_Pos.SetActive(true);
		}
		Last_Pos = spawns [i];
		Rigidbody[] rds = transform.root.gameObject.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rd in rds)
		{
			rd.velocity = Vector3.zero;
			rd.angularVelocity = Vector3.zero;
		}
		if (GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}
		if (set_parent) {
			transform.parent = spawns [i].transform;
		}
	}
	public void OnTriggerEnter(Collider other)
	{
		if (!OnTrigger)
			return;
		Transform pNode = other.gameObject.transform.root;
		if(pNode.tag ==("Player"))
		{
			Replace();
		}
	}
	void Update () {
		if (button_easy)
		{
			if (ETCInput.GetButtonDown ("reset"))
				Replace ();
		}
		// A zero OnY or Distance turns that check off.
		if(OnY!=0)
		{
			if(transform.position.y<OnY)
			{
				Replace();
			}
		}
		if (Distance != 0) {
			if (easy.me.iam != null) {
				if (Vector3.Distance (transform.position, easy.me.iam.transform.position) > Distance) {
					Replace ();
				}
			}
		}
	}
}
