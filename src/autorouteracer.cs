/*
 * Moves a traffic car forward at easy.me.Cam_Speed. When hit by the Player, it eases to a stop,
 * becomes physics-driven if it was moving, and takes 5 to 9 life from GameManager. The run ends
 * once life drops below zero.
 */
using UnityEngine;



public class autorouteracer : MonoBehaviour {
	
	public float speed;
	public bool move;
	public Rigidbody rig;

	public bool hit=false;
	// Use this for initialization
	void Start () 
	{
		speed=easy.me.Cam_Speed;
		rig=this.gameObject.GetComponent<Rigidbody>();
	}

	// Update is called once per frame
	void Update () 
	{
		if(move)
		transform.root.position+=transform.root.forward*Time.deltaTime*speed;

		if(hit)
		{
			speed=Mathf.Lerp(speed,0,Time.deltaTime);
		}


	}



	void OnCollisionEnter(Collision Other)
	{
		if(Other.gameObject.tag=="Player")
		{
			hit=true;
			if(move)
			{
				rig.useGravity=true;
				rig.isKinematic=false;

			}
			GameManager.me.life-=Random.Range(5,10);
			
			
			if(GameManager.me.life<0)
			{
				
				easy.me.finish("Autoroute Racer");
			}
		}
		
	}
}
