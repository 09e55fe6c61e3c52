/*
 * Drives the match ball. Each frame it measures its bearing to the two goal colliders and lets a
 * velocity multiplier decay. Trigger contacts with a goal update the score, reset the ball and add
 * a random bonus to easy.me.score. Trigger contacts with a Basic_anim give possession through
 * follow and sport.me.controler. Collisions with Player or GameController roots bend the ball
 * toward b1 or b2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Ballon : MonoBehaviour 
{
	public GameObject follow;
	public Vector3 off;
	public Vector3 velo;
	public Rigidbody rig;
	public Text T1;
	public Text T2;
	public int Last_hit;
	public GameObject Image_But;
	public AudioSource Son_Hit;
	public AudioSource Son_Goal;
	public GameObject bot;

	/// <summary>
	/// Captured in Start, and restored by restart after every goal.
	/// </summary>
	private Vector3 start_pos;
	/// <summary>
	/// Multiplies velocity every frame, is set to start_boost on each player hit, and moves back
	/// toward 1.
	/// </summary>
	public float boost;
	public float start_boost;

	public float angle1;
	public float angle2;

	public UnityEngine.Events.UnityEvent  action;

	public ParticleSystem partile;
	public Collider b1;
	public Collider b2;

	public int scor1;
	public int scor2 ;


	public GameObject instance_When_Goal;
	void Awake () 
	{
		rig = this.gameObject.GetComponent <Rigidbody> ();
	}

	void Start () 
	{
		start_pos = this.transform.position;
	}

	public void Shoot()
	{	
		follow = null;
	}

	public void Pass()
	{
	}

	void Update () 
	{
		
				
		// Atan2(x, z) on the local offset gives degrees in -180..180: 0 straight ahead, and
		// positive to the right. A goal at local (1, 0, 1) gives 45.
		Vector3 dir = this.transform.InverseTransformPoint( b1.transform.position);		
		float azimuth = Mathf.Atan2(dir.x,dir.z) *  Mathf.Rad2Deg;
		
		angle1 = azimuth;		
		
		dir = this.transform.InverseTransformPoint( b2.transform.position);			
		
		azimuth = Mathf.Atan2(dir.x,dir.z) *  Mathf.Rad2Deg;
		
		angle2 = azimuth;


		// The step toward 1 is 60 times deltaTime. At 60 fps that step is 1 per frame, so a
		// start_boost of 1.5 falls back to 1 after one frame, and the boost acts on about one
		// frame.
		rig.velocity *= boost ;
		boost = Mathf.MoveTowards (boost , 1, Time.deltaTime * 60);
	}

	/// <summary>
	/// Invokes the action event, plays the goal sound, shows Image_But for 0.5 s through after,
	/// refreshes both score texts, returns the ball to start, and calls Replace on every
	/// Fast_Replace in the scene.
	/// </summary>
	public void Reset()
	{


		action.Invoke ();
		Son_Goal.Play ();
		Image_But.SetActive (true);
		Invoke ("after",0.5f);
		T1.text = this.scor1.ToString();
		T2.text = this.scor2.ToString();
		restart ();

		foreach (Fast_Replace fr in FindObjectsOfType (typeof(Fast_Replace)) ) {
		
			fr.Replace ();

		}

	}



	public void  after()
	{
		Image_But.SetActive (false);
	}


	public void restart()
	{

		this.transform.position = start_pos;
		rig.velocity = Vector3.zero;
		rig.angularVelocity = Vector3.zero;
	}



	public void OnTriggerEnter(Collider Other)
	{

		Debug.Log ("BALL OnTriggerEnter");

		// Entering b1 scores for side 2 and b2 for side 1. The counter rises before Reset so the
		// texts show the new value. Random.Range with ints excludes the max, giving 1000..2499.
		if (Other.transform == b1.transform) 
		{

			Instantiate (instance_When_Goal, this.transform.position,this.transform.rotation);
			scor2 ++;

			Reset();
			easy.me.score += Random.Range (1000, 2500);
				
		}

		if (Other.transform == b2.transform)
		{
			Instantiate (instance_When_Goal, this.transform.position,this.transform.rotation);
			scor1 ++;
			Reset ();
			easy.me.score += Random.Range (1000, 2500);
		}
		// With no holder every "but" trigger is reported. With a holder, it is reported only while
		// the holder's z is strictly between -2 and 2.
		if (Other.tag == "but") 
		{
			if(follow == null)
			sport.me.but(Other.name);

			if(follow != null)
			{
				if (follow.transform.position.z < 2 )
				{
					if (follow.transform.position.z > -2 )
						sport.me.but(Other.name);
				}
				

			}

		}
	
		if (Other.tag == "out") {
			
			sport.me.resest();
		}

		// The first Basic_anim to touch a free ball takes it. A teammate of the holder changes
		// nothing. An opponent steals it, and sport.me.pp is updated only when the new holder is
		// on team 0.
		if (Other.transform.gameObject.GetComponent<Basic_anim>() != null) 
		{

			if(follow == null)
			{
				follow = Other.gameObject;
				sport.me.controler =  Other.transform.gameObject.GetComponent<Basic_anim>();

			}
			else if (follow.gameObject.GetComponent<Basic_anim>().team != Other.transform.gameObject.GetComponent<Basic_anim>().team) 
			{
				follow = Other.gameObject;
				sport.me.controler =  Other.transform.gameObject.GetComponent<Basic_anim>();
			
				if(follow.gameObject.GetComponent<Basic_anim>().team == 0)
				sport.me.pp = follow.gameObject.GetComponent<Basic_anim>();


			}

		}

	}



	public void OnCollisionEnter(Collision Other)
	{

		Son_Hit.pitch = Random.Range (0.9f, 1.1f);
		Son_Hit.volume = Random.Range (0.6f, 0.8f);
		Son_Hit.Play ();
		

		if (Other.transform.root.tag == "Player" || Other.transform.root.tag == "GameController") {
			Debug.Log ("BALL OnCollisionEnter " + Other.gameObject.name);
			Debug.Log ("BALL OnCollisionEnter " + angle1);
			Debug.Log ("BALL OnCollisionEnter " + angle2);
			// Vertical speed is divided by 2.5, so y 5 becomes 2, and boost is re-armed.
			Vector3 velo = rig.velocity;
			velo.y = velo .y /2.5f;
			rig.velocity = velo;
			boost = start_boost;

			partile.Emit (20);
		}

		if(Other.transform.root.tag == "Player")
		{
			this.transform.LookAt(b1.transform);
			// LookAt turns the ball itself. The Lerp goes halfway toward the same speed aimed at
			// the goal. Velocity (10,0,0) aimed along (0,0,1) becomes (5,0,5), about 7.07, so
			// off-axis hits also lose speed.
			rig.velocity = Vector3.Lerp(rig.velocity , this.transform.forward * rig.velocity.magnitude , 0.5f);
			Last_hit = 1;
		}
		if(Other.transform.root.tag == "GameController")
		{
			this.transform.LookAt(b2.transform);
			rig.velocity = Vector3.Lerp(rig.velocity , this.transform.forward * rig.velocity.magnitude , 0.5f);
			Last_hit = 2;
		}
		
	}


}
