/*
 * Animates a rideable mount. FixedUpdate measures velocity from the change in position, feeds it
 * into a smoothed "magnitude" float, and, while not mounted, eases the body down toward the ground
 * below. Update copies perso's bh and bv into the Horizontal and Vertical parameters and drives
 * jump from ETCInput, fetching perso from easy.me.player until one is found.
 */
using UnityEngine;


public class Cheval : MonoBehaviour
{
	public Animator meca;
	public Collider colli;
	public Basic_anim perso;
	public bool isMount;
	public Rigidbody rig;
	public Vector3 calcul_velocity;
	Vector3 last_pos;
	// Use this for initialization
	void Start ()
	{
		
	}  
	public void FixedUpdate(){
		// last_pos starts at zero, so the first step can yield a huge velocity; the clamp below
		// limits it to 5.
		calcul_velocity = (this.transform.position - last_pos) / Time.deltaTime;
		last_pos = transform.position;


		float speed = Mathf.Clamp (calcul_velocity.magnitude, 0, 5);
		// Blends 2 * deltaTime of the gap per step: at a 0.02 s step it moves 4 % toward the new
		// speed.
		meca.SetFloat ("magnitude", Mathf.Lerp (meca.GetFloat ("magnitude"), speed, Time.deltaTime * 2));



		if (!isMount) {

			RaycastHit hit;
			int layerMask = 1 << this.gameObject.layer;
			layerMask = ~layerMask;
			Debug.DrawLine (this.transform.position,this.transform.position - (this.transform.up * .5f),Color.green,1);
			if (Physics.Raycast (this.transform.position, Vector3.down, out hit, 100)) {
				// Eases only the height, by deltaTime of the gap per step (2 % at 0.02 s), toward
				// the first hit within 100 units straight down.
				this.transform.position = Vector3.Lerp (this.transform.position,new Vector3(this.transform.position.x,hit.point.y,this.transform.position.z),Time.deltaTime);
			}
		}

	}

	// Update is called once per frame
	void Update ()
	{

		if (perso != null) {

			meca.SetFloat ("Horizontal", this.perso.bh);
			meca.SetFloat ("Vertical", this.perso.bv);

			if (ETCInput.GetButtonDown ("Jump")) {
				// GetButtonDown is true only on the press frame, so jump is a one-frame pulse.
				meca.SetBool ("jump", true);
			} else {
				meca.SetBool ("jump", false);
			}
		} else {
			if (easy.me.player != null) {
				perso = easy.me.player.GetComponent<Basic_anim> ();
			}
		}

	}
}
