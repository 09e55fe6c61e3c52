/*
 * Drives one enemy. Start sizes it from a random life, or as a boss, builds ping-pong curves and
 * waits out its stagger. Update then eases it along, and des runs once its x drops below -150.
 * Damage from herehit, atk or foreign-tagged triggers ends in dead at zero life, which may drop
 * obj_spawn and schedules des to score, destroy it and, for a boss, finish the game.
 */
using UnityEngine;
using System.Collections;

public class bot : MonoBehaviour {

	public int life;

	public GameObject obj_destroy;
	public GameObject obj_spawn;
	public float chance_drop;
	public Transform follow;
	private PoolingSystem poolingSystem;
	public bool active;
	public bool hit;
	public Color color;
	public float final_y;
	public bool isdead;
	public Renderer render;

	public AnimationCurve aniX;
	public AnimationCurve aniY;

	public Vector2 randx;
	public Vector2 randy;
	public bool boss;

	public int iam;
	public float count;
	public float speed;
	IEnumerator Start () {
		name += "";
		if (boss == false) {
			// Exclusive max: a prefab life of 4 gives 1 to 3, and life 3 gives scale 2.
			life = UnityEngine.Random.Range (1, life);
			float size = life * 0.5f + 0.5f;
			transform.localScale = new Vector3 (size, size, size);
			
			
			// isdead stays true during the iam*0.1 s wait, so Update and the damage paths ignore
			// the bot.
			isdead = true;
		yield return new WaitForSeconds (iam * 0.1f);
		} else {
			transform.localScale = new Vector3 (5, 5, 5);
			speed = 30;
		}

		isdead = false;

		aniX = new AnimationCurve ();
		aniY = new AnimationCurve ();
		aniX.postWrapMode = WrapMode.PingPong;
		aniX.preWrapMode = WrapMode.PingPong;
		aniY.postWrapMode = WrapMode.PingPong;
		aniY.preWrapMode = WrapMode.PingPong;

		for (int i = 0; i < 10; i++) {
			// Keys sit at times 0 to 90; PingPong wrap mirrors the curve beyond those ends.
			aniX.AddKey (i * 10, UnityEngine.Random.Range (randx.x,randx.y));
			aniY.AddKey (i * 10,  UnityEngine.Random.Range (randy.x,randy.y));
		}

		render = this.gameObject.GetComponentInChildren<Renderer>();
		isdead = false;
		poolingSystem= PoolingSystem.Instance;

		final_y = UnityEngine.Random.Range (-5, 5);

		yield return new WaitForSeconds (0.5f);
		InvokeRepeating ("n", 1.5f, 3);
	}

	void n (){
		final_y = UnityEngine.Random.Range (-5, 5);
	}
	// Update is called once per frame
	void Update () {
		if (isdead) {
			return;
		}

		count += Time.deltaTime;

		float y = aniY.Evaluate (count * speed);
		// The target x scales the current x by deltaTime*speed, so it depends on frame rate; y
		// comes from the curve at count*speed.
		Vector3 dest = new Vector3 ((transform.position.x - 10f) * Time.deltaTime * speed, y, 0);
		transform.position = Vector3.Lerp (transform.position, dest, Time.deltaTime);
		if (transform.position.x < -150) {
			des ();
		}
	}

	public void dead (){
		Invoke ("des", .75f);
		isdead = true;
		this.gameObject.GetComponent<Animator> ().SetBool ("dead", true);

		// Range(0,100) is a float here, so chance_drop acts as a percentage: 25 drops about a
		// quarter of the time.
		if (obj_spawn != null && chance_drop > UnityEngine.Random.Range (0, 100)) {
			Instantiate (obj_spawn, transform.position, Quaternion.identity);
		}
		if (obj_destroy != null) {
			GameObject effect = Instantiate (obj_destroy, transform.position, Quaternion.identity);
			Destroy (effect, 5f);
		}
	}

	public void des (){
		// Also runs when the bot leaves past x -150, so it scores 10 either way; Level's repeat
		// sees the wave as cleared only once these objects are gone.
		easy.me.score+=10;
		Destroy (this.gameObject);
		if (boss) {
			easy.me.finish ("Bot destroy");
		}
	}
	IEnumerator after (){
		yield return new WaitForSeconds (0.1f);
		hit = false;
	}

	public void herehit (){
		if (isdead) {
			return;
		}
		life--;
		if (life <= 0) {
			dead ();
		}
	}

	public void atk (){
		if (isdead) {
			return;
		}
		// For example, inweapon 2 removes 30 life.
		life -= (GameManager.me.inweapon + 1) * 10;
		if (life <= 0) {
			dead ();
		}


	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (isdead) {
			return;
		}
		// Any other tag counts as a hit: hit stays set for 0.1 s through after, and life drops by
		// one.
		if (other.gameObject.tag != this.gameObject.tag) {
			hit = true;
			StartCoroutine ("after");
			life--;
			if (life <= 0) {
				dead ();
			}
		}
	}
}
