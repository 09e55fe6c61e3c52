/*
 * Gives an object health that falls by the damage passed to takedmg, or by one on each collision.
 * Once life drops below zero it spawns easy.me.explosion. takedmg then destroys objects that are
 * not the player, while a collision adds 77 to 110 points to the score instead.
 */
using UnityEngine;

public class Obj_Explo : MonoBehaviour
{
	public bool player;

	public int life = 50;

	public void takedmg(int dmg)
	{
		life -= dmg;
		// The test is strictly below zero, so with life 50 the object survives 50 damage and
		// explodes at 51.
		if (life < 0)
		{
			GameObject explo = Object.Instantiate(easy.me.explosion, transform.position, Quaternion.identity);
			explo.name = explo.name;
			if (!player)
			{
				Object.Destroy(gameObject);
			}
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.contacts.Length <= 0)
		{
			return;
		}
		life--;
		if (life < 0)
		{
			GameObject explo = Object.Instantiate(easy.me.explosion, transform.position, Quaternion.identity);
			explo.name = explo.name;
			easy.me.score += Random.Range(77, 111);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
