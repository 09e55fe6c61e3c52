/*
 * Turns an on-screen steering wheel by horizontal drag and writes the accumulated steering into
 * easy.me.inpot[0].h, optionally setting throttle as well. With auto_walk on, Update steers and
 * drives easy.me.iam's rigidbody from those inputs. When the drag is released, the wheel eases
 * back to upright.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Volante : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler,IPointerDownHandler

{


	public RectTransform rec;
	
	public bool auto_walk;
	
	public float move;

	public float speed=1;
	
	// Use this for initialization
	void Start () 
	{
		rec=this.gameObject.GetComponent<RectTransform>();
		
	}
	

	
	public void OnBeginDrag(PointerEventData eventData)
	{
		
	}
		public bool igot;
	public void OnDrag(PointerEventData eventData)
	{
		Vector3 euler=rec.localEulerAngles ;
		euler.z-=eventData.delta.x * Time.deltaTime*speed;
		rec.localRotation=Quaternion.Euler(euler);
		igot=true;
	
	
		float step;
		
		Vector2 vect=eventData.delta;
		vect.y=0;
		
		// Both branches divide by 25. For example, a 50-pixel drag step adds 2 to move, so h keeps
		// growing during one drag and returns to 0 only in OnEndDrag.
		if(eventData.delta.x>0)
		{
			step=eventData.delta.x/25;
		}
		else
		{
			step=eventData.delta.x/25;
		}
		
		move+=step;
		easy.me.inpot[0].h=move;

		if(auto_walk)
		{
			easy.me.inpot[0].v=1;
		}
		
		
	}
	
	
	public void OnEndDrag(PointerEventData eventData)
	{
		move=0;
		easy.me.inpot[0].h=0;
		
		igot=false;

		if(auto_walk)
		{
			easy.me.inpot[0].v=0;
		}
	}
		public void OnPointerDown(PointerEventData eventData)
	{
	}

	void Update()
	{
		if(auto_walk)
		{
			Rigidbody rig=easy.me.iam.GetComponent<Rigidbody>();
			
			rig.rotation*=Quaternion.Euler(new Vector3(0,easy.me.inpot[0].h*Time.deltaTime*15,0));
			
			Vector3 velocity= rig.transform.forward*Time.deltaTime*easy.me.inpot[0].v*250;
			// Velocity blends toward forward × v × 250 × deltaTime rather than jumping to it,
			// which smooths starts and stops.
			velocity=Vector3.Lerp(rig.velocity,velocity,Time.deltaTime*20);
			rig.velocity=velocity;
		}
		if(igot==false)
		{
			rec.localRotation=Quaternion.Lerp(rec.localRotation,Quaternion.Euler(Vector3.zero),Time.deltaTime*5);
		}
	}

}
