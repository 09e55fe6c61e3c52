/*
 * Drives a passenger rig that stays animated, with kinematic trigger-only body parts, until
 * something touches it. It then switches to a physics ragdoll and ends the run through
 * easy.me.finish. When a NavMeshAgent is set, the passenger wanders between objects tagged bonus
 * and picks a new random one once within 4 units. The Animator parameters rand and ready are
 * refreshed every frame, with ready following the jump button.
 */
using UnityEngine;
using System.Collections;



public class bodyhelp : MonoBehaviour {
	
	public Vector3 off;
	public GameObject root;
	public Rigidbody root_rig;

	public bool follow;
	
	public  Animator meca;
	public UnityEngine.AI.NavMeshAgent nav;
	public GameObject[] path;
	public GameObject target;
	
	public Collider [] col;
	public Rigidbody [] rig;
	
	public Quaternion quat;


	public Collider co;

	IEnumerator Start () 
	{
		meca=this.GetComponent<Animator>();
		col=this.gameObject.GetComponentsInChildren<Collider>();
		rig=this.gameObject.GetComponentsInChildren<Rigidbody>();
		path=GameObject.FindGameObjectsWithTag("bonus");
		
		if(nav!=null)
		{
			target=path[Random.Range(0,path.Length)];
			nav.SetDestination(target.transform.position);
		}
		
		// Body parts start kinematic, without gravity and as triggers, so the Animator alone moves
		// them and contacts only raise trigger events.
		foreach(Rigidbody ri in rig)
		{
			ri.useGravity=false;
			ri.isKinematic=true;
		}
		foreach(Collider c in col)
		{
			c.isTrigger=true;
		}	
		
		// co is switched on half a second after start, after the body parts have already been made
		// kinematic triggers.
		yield return new WaitForSeconds(0.5f);
		if(co!=null)
		{
			co.enabled=true;
		}
	}
	
	public bool active;
	void LateUpdate () 
	{
		if(!active)
		{
			if(root!=null)
			if(follow)
			{
			}
			if(nav!=null)
			{
				if(Vector3.Distance(target.transform.position,this.transform.position)<4)
				{
					target=path[Random.Range(0,path.Length)];
					nav.SetDestination(target.transform.position);
				}
			}
		}
		
		bool jump=ETCInput.GetButton("jump");
		
		if(meca.GetCurrentAnimatorStateInfo(0).shortNameHash==Animator.StringToHash("Base Layer.Moto"))
		{
			
		}
		
		
		meca.SetInteger("rand",Random.Range(0,4));
		meca.SetBool("ready",jump);
	}

	/// <summary>
	/// Reverses the setup done in Start: the Animator stops, every body part becomes a dynamic
	/// rigidbody with gravity and solid colliders, and the run is ended.
	/// </summary>
	public void ragdoll()
	{
		if(nav!=null)
		{
			nav.Stop();
		}
		
		this.gameObject.GetComponentInChildren<Animator>().enabled=false;
		foreach(Rigidbody ri in rig)
		{
			ri.isKinematic=false;
			ri.useGravity=true;
		}
		foreach(Collider c in col)
		{
			c.isTrigger=false;
		}	

		easy.me.finish("Body Help Ragdooll");

	}
	
	/// <summary>
	/// Without follow, only objects whose root is not tagged Player set off the ragdoll; with
	/// follow, any object does. The active flag makes either case happen once.
	/// </summary>
	void OnTriggerEnter(Collider Other)
	{
		if(follow==false)
		if(Other.gameObject.transform.root.tag!="Player")
		if(active==false)
		{
			this.transform.parent=null;
			active=true;
			ragdoll();
		}
		if(follow==true)
		if(active==false)
		{
			this.transform.parent=null;
			active=true;
			ragdoll();
			easy.me.finish("BOdy Help Trigger");
		}
	}
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("hit som");
		if(collision.contacts.Length>0)
		{
		}
	}
}
