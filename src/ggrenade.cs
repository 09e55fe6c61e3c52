/*
 * Lobs a grenade to target with a DOTween jump and then explodes it. Start turns off gravity and
 * the collider, plays one arc lasting durer, hands control to physics at two thirds of durer, and
 * calls boom at durer. boom spawns effects and sound, sends takexplosion with 50 to the root of
 * every collider within twice SizeExplosion, and pushes each rigidbody found exactly once.
 */
using UnityEngine;
using DG.Tweening;

public class ggrenade : MonoBehaviour {
	public Vector3 velo;
	private Vector3 last_pos;
	public float hauteur=5f; 
	public float durer=2f;
	public float explosionForce=15f;
	public GameObject sfx;
	public Sonnore son;
	public bool start;
	public Collider box;
	public Rigidbody rig;
	public Vector3 target;
	public int easyparty=-1; 
	public float SizeExplosion=5f;

	public bool move=true;

	public Sequence my;

	public void boom()
	{
		if ( sfx != null) {
			GameObject fire = GameObject.Instantiate (sfx, transform.position, Quaternion.identity);
			Destroy (fire, 5f);
		}
		if ( easyparty != -1 ) {
			easy.me.Draw_Particule (transform,1);
		}
		Sonman.me.play_sound (son,transform.position );
		// A zero-delay Destroy takes effect after the current frame, so the rest of boom still
		// runs from this position.
		Destroy (gameObject, 0f);

		float mult = 2;
		float explosionRadius=SizeExplosion*mult;

		Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);
		
		// Collecting bodies in a list stops a body with several colliders from being pushed more
		// than once.
		System.Collections.Generic.List<Rigidbody> rbs = new System.Collections.Generic.List<Rigidbody>();
		
		foreach (Collider hit in colliders) {
			hit.gameObject.transform.root.SendMessage("takexplosion",50,SendMessageOptions.DontRequireReceiver);
						// check if there is a rigidbody and not already listed
						if (hit.attachedRigidbody != null && !rbs.Contains(hit.attachedRigidbody))
						{
							rbs.Add(hit.attachedRigidbody);
						}
		}
				
		foreach (Rigidbody rb in rbs) {
			rb.AddExplosionForce( explosionForce*mult, transform.position,explosionRadius,1f*mult,ForceMode.Impulse);
		}	
	}
	
	public void stop()
	{
		box.enabled = true;
		rig.useGravity = true;
		if ( move ) {
			my.Kill (false);
		}
	}

	public void Start () {
		box = gameObject.GetComponent<BoxCollider> ();
		rig = gameObject.GetComponent<Rigidbody> ();
		rig.useGravity = false;
		box.enabled = false;

		velo = transform.forward * 3f + Vector3.up*0.5f;

		if (move) {
			DOTween.Init ();
			my = DOTween.Sequence ();
			my.Append (transform.DOJump (target, hauteur, 1, durer, false));
			my.SetEase (Ease.Linear);
			my.SetLoops (0);

			my.Play ();


		}
		Invoke ("boom", durer);
		// For example, with durer 2, physics takes over at about 1.33 s and the explosion happens
		// at 2 s.
		Invoke ("stop", (durer/3*2));
	}

	// Update is called once per frame
	void Update () {

		// velo is added to the velocity each frame while its magnitude is above 1 and decays
		// toward zero at 5 per second. Once it drops below 1, it is reset to a downward 1.96 and
		// the collider is switched on.
		if (velo.magnitude > 1) {
			rig.velocity += velo;
		}else{
			velo = -Vector3.up*1.96f;
			box.enabled = true;
			if (velo.magnitude > 1) {
				rig.velocity += velo;
			}
		}

		velo = Vector3.MoveTowards (velo, Vector3.zero, Time.deltaTime * 5);
	}


}
