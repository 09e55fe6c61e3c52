/*
 * Fires a weapon carried by a unit. Start finds the unit's info and cible under the transform
 * root, points raycasts at the next team's layer, and picks a missile per unit. Every 0.15 s,
 * raycaster sets shoot when TryUse is on, the target is within aggro range, and a forward ray hits
 * something with info. When CanUse is on, the "fire" button sets shoot instead. Update calls
 * oneshoot while shoot is set and the nextFire cooldown has passed; oneshoot spawns the
 * projectile, hitscan, sounds and effects and handles reloads.
 */
using UnityEngine;
using System.Collections;

public class gWeapon : MonoBehaviour {
	private info inf;
	private cible cib;

	private GameObject root;

	/// <summary>
	/// nextFire is an absolute Time.time; Start resets it to 0 so the first shot can go at once.
	/// </summary>
	public float nextFire=0.75f;
	public float fireRate = 0.75f;


	[Header("Dmg")]
	public int atk=1;
	public int iam;
	public float speed = 10f;

	public bool CanUse = false;
	public bool TryUse = false;

	[Header("Recharge")]
	private int munition;
	/// <summary>
	/// With -1, munition is never decremented and never reaches 0, so there are no reload pauses.
	/// </summary>
	public int munition_max=-1;
	public float timeRecharge=0f;
	public bool shoot;
	public bool homming;

	[Header("Sound")]
	public Sonnore son;

	[Header("RayCast")]
	public bool use_ray = false;
	Ray shootRay = new Ray ();
	RaycastHit shootHit = new RaycastHit();
	public LayerMask layer;
	public float range=100f;

	public GameObject shoot_pos;

	[Header("Projectile")]
	public GameObject missile;
	public GameObject instan;
	public GameObject effect;
	public AudioClip[] sound;
	public GameObject[] missiles;

	[Header("Other")]
	public string taged; // tag targeted
	public GameObject target;
	public Transform hand_droite;
	public Transform hand_gauche;
	AudioSource audiosion;
	LineRenderer gunLine;
	public Transform obj_ray_hit;
	public GameObject[] obj_visible_onshoot;
	public AudioSource son_onshoot;
	public AudioSource son_onshoot_continue;
	public ParticleSystem particle;
	public GameObject obj_effect;

	// Use this for initialization
	void Start () {
		audiosion = gameObject.GetComponent<AudioSource>();
		if ( audiosion == null ) {
			audiosion = gameObject.AddComponent<AudioSource>();
		}
		if ( GetComponent<LineRenderer>() != null ) {
			gunLine = GetComponent<LineRenderer>();
		}

		root = transform.root.gameObject;

		munition = munition_max;

		nextFire= 0;

		if (shoot_pos == null) {
			shoot_pos = gameObject;
		}

		if ( effect != null )
		{
			// The effect instance stays parented to the muzzle; next_frame hides it 0.15 s later,
			// and each shot shows it again.
			obj_effect = Instantiate (effect, shoot_pos.transform.position, shoot_pos.transform.rotation);
			obj_effect.transform.parent = shoot_pos.transform;
			StartCoroutine ("next_frame");
		} else {
		}

		inf = gameObject.transform.root.GetComponentInChildren <info> ();
		cib = gameObject.transform.root.GetComponentInChildren <cible> ();

		// Aims at the team after this unit's own, wrapping around: with 3 teams, team 2 hits team
		// 0's layer.
		layer = easy.me.team [ (inf.team + 1) % easy.me.team.Count].layerMask;

		if (inf != null) {
			if (missiles.Length > 0) {
				// Each unit picks a missile by index: with 3 missiles, iam 4 gets missiles[1].
				missile = missiles [inf.iam % missiles.Length];
			}
		}

		InvokeRepeating ("raycaster",0.15f,0.15f);
	}
		
	public void raycaster()
	{
		if (TryUse && !easy.me.isfinish && inf.dep.zone_aggro > inf.cib.target_distance) {
			CheckHit ();
		}
	}

	public void use_by_name(string action)
	{
		if (action == "shoot") {
			// The shot runs 0.3 s later and is still gated by nextFire when it does.
			Invoke ("oneshoot",0.3f);
		}
	}
	public void oneshoot()
	{		
		if (Time.time > nextFire) {
			Debug.Log ("oneShoot");
			if ( cib != null){
				if ( cib.Target != null ) {
					target = cib.Target;
				}
			}
			if (use_ray) {
				raycast ();
			}
			
			// With munition_max 3, fireRate 0.75 and timeRecharge 2, the third shot brings
			// munition to 0, so the next shot waits 2.75 s and munition refills to 3.
			if (munition_max != -1) {
				munition--;
			}
			
			nextFire = Time.time + fireRate;
			
			if (missile != null) {
			
				GameObject projectile = Instantiate (missile, shoot_pos.transform.position, shoot_pos.transform.rotation);
				projectile.SetActive (true);
				if (projectile.GetComponent<gMissile> () != null) {
					projectile.GetComponent<gMissile> ().speed = speed;
					projectile.GetComponent<gMissile> ().atk = atk;
					projectile.GetComponent<gMissile> ().root = root; 
					projectile.GetComponent<gMissile> ().homming = homming;
					projectile.GetComponent<gMissile> ().target = target;
					if (inf != null) {
						projectile.GetComponent<gMissile> ().mono = inf;
					}
				}

				// The projectile is removed 15 s after spawning if nothing removes it sooner.
				Destroy (projectile, 15f);
			}
			
			Sonman.me.play_sound (son, transform.position);

			if ( son_onshoot != null )
			{
				son_onshoot.pitch = Random.Range(0.9f, 1.1f);
				son_onshoot.Play();
			}

			if (instan != null) {
				
				GameObject canon = Instantiate (instan, shoot_pos.transform.position, shoot_pos.transform.rotation);
				canon.transform.SetParent (shoot_pos.transform);
				Destroy (canon, 1f);
			}

			if (munition == 0) {
				nextFire += timeRecharge;
				munition = munition_max;
			}
		
			if (sound.Length > 0) {
				int rand_snd = Random.Range (0, sound.Length);

				audiosion.clip = sound [rand_snd];
				audiosion.pitch = Random.Range (0.9f, 1.1f);
				audiosion.volume = Random.Range (0.2f, 0.3f);
				audiosion.Play ();
			}

			if (obj_effect != null) {
				obj_effect.SetActive (true);
				StartCoroutine ("next_frame");
			}
		}
	}
	public void raycast()
	{
		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;

		if (particle != null) {
			particle.Emit (1);
		}

		// The hitscan damages only an info component on the hit collider itself. The hit marker
		// and the line end go to the impact point, or to full range on a miss.
		if (Physics.Raycast (shootRay, out shootHit, range, layer)) {


			Debug.Log ("HIT SHOOT "+shootHit.transform.name);

			info victim = shootHit.collider.GetComponent<info> ();
			if (victim != null) {
				victim.takethis (atk);
			}

			if (obj_ray_hit != null) {
				obj_ray_hit.position = shootHit.point;
			}

			if (gunLine != null) {
				// Only line point 1 is set; point 0 keeps whatever the LineRenderer already holds.
				gunLine.SetPosition (1, shootHit.point);
			}
		} else {
			if (obj_ray_hit != null) {
				obj_ray_hit.position = shootRay.origin+ shootRay.direction*range;
			}
			if (gunLine != null) {
				gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
			}

		}
	}

	IEnumerator next_frame()
	{
		yield return new WaitForSeconds (0.15f);
		obj_effect.SetActive (false);
	}

	public void CheckHit()
	{
		shootRay.origin = transform.position;
		shootRay.direction = transform.forward;
		
		if (Physics.Raycast (shootRay, out shootHit, range,layer)) 
		{
			info victim = shootHit.collider.GetComponent<info>();
			if ( victim != null ){
				shoot = true;
			}else{
				shoot = false;
			}
		}
		else{
			shoot = false;
		}
	}
	void Update () {
		// After death, CancelInvoke stops raycaster and any pending oneshoot, and the component
		// disables itself.
		if ( inf.dead ) { shoot = false; CancelInvoke (); enabled = false;}
		if ( CanUse && !easy.me.isfinish ) {
			// Under player control, the button state overwrites whatever raycaster set for shoot
			// each frame.
			if (ETCInput.GetButton ("fire")) {
				shoot = true;
			} else {
				shoot = false;
			}
		}

		if (Time.time > nextFire) {
			if ( shoot == true ){
				oneshoot ();
			}
		}

	}

}
