/*
 * On the player's vehicle, touching a bonus-tagged trigger credits the bonus through
 * easy.me.take_bonus and destroys that bonus object.
 */
using UnityEngine;



public class vehicule : MonoBehaviour 
{
	public bool player;

	// Use this for initialization
	void Start () 
	{
		
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(player)
		if(other.tag=="bonus")
		{
			easy.me.take_bonus();

			Destroy(other.gameObject);
		}

	}
}
