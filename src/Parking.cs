/*
 * Ends the level on contact and detects a finished park. Entering a non-trigger collider tagged
 * Ground ends it with "Crash". While a collider stays inside, a GameController-tagged one shows
 * obj and hands it to easy.me.objend. A Player-tagged one wins only when both the front and rear
 * colliders are inside and its root Rigidbody moves slower than 1.5.
 */
using UnityEngine;

public class Parking : MonoBehaviour {
	
	public Rigidbody rig;


	public GameObject obj;

	// Use this for initialization
	void Start () {
	
		rig = gameObject.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void OnTriggerEnter(Collider Other){
		
		if(!Other.isTrigger && Other.transform.tag == "Ground"){
			
			easy.me.finish("Crash");
			
		}
		
	}



	public bool front;
	public bool back;

	public void OnTriggerExit(Collider Other){

		if(Other.name=="frontcollider"){
			front = false;
		}
		if(Other.name=="rearcollider"){
			back = false;
		}
	}
	
	public void OnTriggerStay(Collider Other){
		
	
		if(Other.tag == "GameController"){
			obj.SetActive(true);
			easy.me.objend = obj;
		}

		if(Other.name=="frontcollider"){
			front = true;
		}
		if(Other.name=="rearcollider"){
			back = true;
		}

		// front and back are set while a collider stays and cleared when it exits, so both ends
		// must overlap at the same time.
		if(Other.tag == "Player"&& front && back){

			if (Other.transform.root.GetComponent<Rigidbody>().velocity.magnitude < 1.5f)
			{

				easy.me.youwin = true;
				easy.me.finish("Parking Hit Player");
			}
			
		}
		
		
		
		
		
	}

}
