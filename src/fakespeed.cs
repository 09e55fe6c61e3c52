/*
 * Moves the car each LateUpdate: it yaws the rigidbody by easy.me.inpot[0].h degrees, adds 1.5 to
 * speed per frame up to move_max, and sets velocity from speed plus a boost that setboost raises
 * and that fades back to 0. A half-second timer adds speed/500 to easy.me.score until
 * easy.me.isfinish is set. A collision of a car that is not a bot calls ondead.after_hit and then
 * easy.me.finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fakespeed : MonoBehaviour 
{
	public Rigidbody rig;
	public Animator ani;
	public bool bot;
	public AnimationCurve curve;
	public int pos;
	public float speed = 100;
	public float boost;
	public Use ondead;
	public Button bt;
	public float tt;
	public float move_max = 2000;
	public float rotation_speed = 15;
	public float boost_bonus;
	public float speed_rotation=5;
	public AudioSource son_boost ;
	public ParticleSystem particle;

	public void Gauche()
	{
		Quaternion delta = Quaternion.Euler(0, -90, 0);
		// The Lerp factor is speed_rotation*deltaTime, for example 5*0.02 = 0.1, so each call
		// turns about a tenth of the way toward 90° left.
		rig.MoveRotation(Quaternion.Lerp(rig.rotation , rig.rotation * delta, speed_rotation * Time.deltaTime));
	}
	public void Droite()
	{
	}

	IEnumerator Start()
	{
		rig = gameObject.transform.GetComponent<Rigidbody> ();

		InvokeRepeating ("score", 0.5f, 0.5f);
		yield return new WaitForSeconds(1f);
	}

	public void score()
	{
		if (!easy.me.isfinish) 
		{
			// The cast truncates, so speed 1250 adds 2 points and any speed below 500 adds none.
			easy.me.score += (int)(speed / 500);
		}

	}

	public void setboost()
	{
		boost = boost_bonus;
		son_boost.Play ();
	}

	void LateUpdate ()
	{
		Quaternion delta = Quaternion.Euler(0, easy.me.inpot[0].h, 0);
		rig.MoveRotation(Quaternion.Lerp(rig.rotation , rig.rotation * delta, speed_rotation * Time.deltaTime));
		tt += Time.deltaTime;
		// Starting from the default 100, speed reaches 2000 after about 1267 frames.
		speed = Mathf.Clamp( speed + (1.5f), 0, move_max);

		if (easy.me.isfinish) {
			speed = 250;
		}
		rig.velocity = transform.forward * Time.fixedDeltaTime * (speed + boost);

		boost = Mathf.MoveTowards(boost, 0, Time.deltaTime * 600);

	}

	void OnCollisionEnter(Collision collision)
	{
		if (bot) {
			return;
		}

		if (!easy.me.isfinish) 
		{
			ondead.after_hit();
		}

		if (!easy.me.isfinish) 
		{
			easy.me.finish ("Crash Cars");
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!bot) {
			Debug.Log ("OnTriggerEnter");
			easy.me.combo += 1;
			Sonman.me.play_sound (Sonnore.hit, transform.position);
		}
	}
}
