/*
 * Drives a projectile: every frame its Rigidbody velocity is set along its forward axis,
 * optionally arced by a height curve, slowed, or steered toward target while homing lasts. Trigger
 * hits damage an info of another team, collisions send takedmg to other objects, and an optional
 * timed explosion damages and pushes nearby bodies before OnImpact spawns the effect and removes
 * the missile.
 */
using UnityEngine;
using System.Collections;


public class gMissile : MonoBehaviour 
{
	public float speed;
	public bool slow;
	public int atk;
	
	
	public GameObject prefab_destroy;
	
	public bool homming;
	
	
	public GameObject root;
		
		public GameObject target;
		
		public GameObject send;

	public info mono;

	public int Easy_Particle;

	public bool Send_takedmg;
	public float Explode_After =-1;
	[Header("Explosion")]
	public bool Explo_send_takedmg;
	
		public Sonnore son_start;
	
	public bool colli;

		public bool useY;

		public AnimationCurve curvey = new AnimationCurve(new Keyframe(0f, 0.0f), new Keyframe(0.5f, 3.5f),new Keyframe(1f, 0.0f));

	IEnumerator Start () {
		
		rig = gameObject.GetComponent<Rigidbody>();

		// Homing is switched off after this 0.25 second delay, and Explode_After is counted from
		// then; -1 disables the explosion.
		yield return new WaitForSeconds(0.25f);
		
		homming = false;
		
		if(Explode_After!= -1){
			
			Invoke("Explosion",Explode_After);
			
		}

		Sonman.me.play_sound(son_start, transform.position);



	}


	
	public bool active;

	private float elapsed;
	
	private Rigidbody rig;

	// Update is called once per frame
	void Update () {





		elapsed += Time.deltaTime;
		// With useY, vertical speed follows curvey over the first second: 0 at start, 3.5 at 0.5
		// s, 0 from 1 s on, since elapsed is clamped to 0..1.
		float y = 0;
		if(useY)
		 y = curvey.Evaluate(Mathf.Clamp01(elapsed));

		Vector3 tempVelocity = transform.forward * speed;
		if(useY) tempVelocity.y = y;

		rig.velocity = tempVelocity;	



		if(slow){
			
			// speed falls by 50 per second down to zero; the new value takes effect next frame.
			speed = Mathf.MoveTowards(speed,0,Time.deltaTime*50);
		}
		
		
		if(homming){
			
			if(target!= null){
				// A blend factor of 35*deltaTime is about 0.58 at 60 fps, so the missile turns
				// most of the way toward the target each frame.
				transform.rotation =
					Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), 35 * Time.deltaTime);				
				
				
			}
			
			
		}
		
	}



	void OnDestroy(){


	}

	public void OnCollisionEnter(Collision other){

		
		if(colli){
			
			Debug.Log("Missile other"+other.gameObject.name);
			
			// The missile is destroyed here only when a destroy effect is set; otherwise it
			// remains after the hit.
			if(prefab_destroy!= null){
				GameObject fx = Instantiate(prefab_destroy,gameObject.transform.position,Quaternion.identity);
				
				Destroy(fx,2);
				
				Destroy(gameObject);
				
			}
			if(other.gameObject.transform.root.GetComponentInChildren<info>()!= null){
				// Objects under the same info as the shooter, held in mono, are not sent takedmg.
				if(other.gameObject.transform.root.GetComponentInChildren<info>() != mono){
					other.transform.gameObject.SendMessage("takedmg",1,SendMessageOptions.DontRequireReceiver);
				}
			}


		}

		
		
	}
	
	
	public void OnImpact(){
		
		if(prefab_destroy!= null){
			GameObject fx = Instantiate(prefab_destroy,gameObject.transform.position,Quaternion.identity);
			
			Destroy(fx,2);

			Destroy(gameObject,0);
			
		}
		
	}
	
	
	
	public void Explosion(){

			if(Explo_send_takedmg){
	
	
			float d = 2;

			float e = 5;
			
			float ExplosionForce = e * d;
			
			float ExplosionRadius = 15; 
			
			

		
			Collider[] colliders = Physics.OverlapSphere(transform.position,7.5f);
			
			
			
			
			System.Collections.Generic.List<Rigidbody> rigList = new System.Collections.Generic.List<Rigidbody>();
			foreach(Collider c in colliders) {
				// Collects each Rigidbody once, so a body with several colliders inside the 7.5
				// sphere gets one message and one push.
				if(c.attachedRigidbody != null && !rigList.Contains(c.attachedRigidbody)) {
					rigList.Add(c.attachedRigidbody);
				}
			}
			
			Debug.Log("Gmissile Explosion"+rigList.Count);
			
			foreach(Rigidbody r in rigList) {
				
				r.transform.gameObject.SendMessage("takethis",(float)atk,SendMessageOptions.DontRequireReceiver);
				
				// In Unity's parameter order the impulse strength is 15*2 = 30, the radius 5*2 =
				// 10 and the upwards modifier 2.
				r.AddExplosionForce(ExplosionRadius * d, transform.position,ExplosionForce, 1*d,ForceMode.Impulse);
				
			}
			
			
			
			
			
			OnImpact();

		}
		
		
		
	}
	
	
	
	public void OnTriggerEnter(Collider other){
		
		// active makes the missile damage at most one enemy, since Destroy only takes effect at
		// the end of the frame.
		if(active){
			return;
		}
		
		if(other.gameObject.transform.root.GetComponentInChildren<info>() != null){
			if(other.gameObject.transform.root.GetComponentInChildren<info>() != mono){
				// Only a different info on another team is damaged; it receives the shooter's info
				// through takedmg.
				if(other.gameObject.transform.root.GetComponentInChildren<info>().team != mono.team){
					other.transform.gameObject.BroadcastMessage("hits",SendMessageOptions.DontRequireReceiver);
					
					other.gameObject.transform.root.GetComponentInChildren<info>().takedmg(mono);
					
					active = true;
					
					Destroy(gameObject,0);
					
					if(prefab_destroy!= null){
						GameObject fx = Instantiate(prefab_destroy,gameObject.transform.position,Quaternion.identity);
						
						Destroy(fx,2);
						
						Destroy(gameObject);
						
					}
					
				}
			}
		}

		// Runs for any collider, whatever the team checks above decided, passing the missile
		// itself.
		if(Send_takedmg){
			
			other.transform.gameObject.SendMessage("takedmg",this,SendMessageOptions.DontRequireReceiver);
		}

		Debug.Log(" Missile OnTriggerEnter");
	}
	
}
