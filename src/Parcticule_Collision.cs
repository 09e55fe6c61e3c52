/*
 * Makes particle hits count. OnEnable limits particle collisions to layerMask. Each collision
 * event on an object with info calls takethis(dmg). With rig_boost, it also pushes any Rigidbody
 * at the contact point along the particle's direction.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(ParticleSystem))]
public class Parcticule_Collision : MonoBehaviour 
{

	private List<ParticleCollisionEvent> collisionEvents;
	private ParticleSystem ps;
	public LayerMask layerMask;
	public float dmg = 1f;
	public bool rig_boost;


	void Start () 
	{
		ps = GetComponent<ParticleSystem> ();
		// Reused for every call to avoid allocating per collision.
		collisionEvents = new List<ParticleCollisionEvent> ();
	}

	void OnEnable()
	{
		// OnEnable runs before Start, so the system is fetched here as well.
		ps = GetComponent<ParticleSystem> ();
		if (ps != null) {
			ParticleSystem.CollisionModule collision = ps.collision;
			collision.collidesWith = layerMask;
		}

	}

	void OnParticleCollision (GameObject other)
	{
		// Damage applies per event, so three particles hitting in one call deal 3 times dmg.
		int count = ps.GetCollisionEvents (other, collisionEvents);
		for (int i = 0; i < count; i++) 
		{

			
			if (other.GetComponent<info>() != null)
			{
				Debug.Log ("Info"+other.name);
				other.GetComponent<info>().takethis(dmg);
			}

			
			if (rig_boost) {
			
				Rigidbody rb = other.GetComponent<Rigidbody>();
				if (rb)
				{
					Vector3 pos = collisionEvents[i].intersection;
					// Normalizing makes the force always 50 in size, whatever the particle's
					// speed.
					Vector3 force = collisionEvents[i].velocity.normalized * 50;
					rb.AddForceAtPosition(force,pos);
					
				}
			
			}


		}
	}
	
}
