/*
 * Turns a UI press into a call on Menu.me. On pointer down it plays a click and then, depending on
 * by, sends Menu a message named after doo with this GameObject's name as a string or as an int,
 * starts a coroutine of that name with the int, or calls Menu.me.Boost with Boost_type. ready is
 * true only while the pointer is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class bouton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	
	[SerializeField]
	public enum Do{
		Golevel,
		Facebook,
		Tweeter,
		Gauche,
		Droite,
		Buy,
		Pooandplay,
		GolevelNumber,
		Buy_all,
		Boost,
		GoToThisLevel,
		ThisGame,
		BuyInapp
	}
	[SerializeField]
	public enum Make{
		stringg,
		intt,
		routine,
		boost
	}
	public Do doo;
	public Make by;

	public Menu.Boost_type Boost_type;
	public Menu.Money_type Money_type;
	public bool ready;
	public float next_time;
	public int type;

	public bool routine;

	public string info;

	public int cost;

	public float t;
	private float ElapsedTime;
	public float FinishTime = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		print ("OnPointerUp");
		ready = false;
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		print ("OnPointerDown");
		ready = true;
		// Without a Menu.me, the press only sets ready; no sound plays and nothing is sent.
		if (Menu.me != null) {

			Sonman.me.sound_click ();
			if (by == Make.stringg) {

				// DontRequireReceiver means no error is raised when Menu has no method named after
				// doo.
				Menu.me.gameObject.SendMessage(doo.ToString() ,this.gameObject.name , SendMessageOptions.DontRequireReceiver);
			} 
			if (by == Make.intt) {
			
				// The GameObject's name must be integer text, such as "3"; otherwise int.Parse
				// throws a FormatException.
				Menu.me.gameObject.SendMessage(doo.ToString() ,int.Parse(this.gameObject.name) , SendMessageOptions.DontRequireReceiver);
			}
			if (by == Make.routine) {
			
				// Starting the coroutine by name needs Menu to have an IEnumerator method whose
				// name matches doo.
				Menu.me.StartCoroutine (doo.ToString (), int.Parse (this.gameObject.name));
			}
			if (by == Make.boost) {
			
				Menu.me.Boost (this.Boost_type);
			}
		}
	}
	// Update is called once per frame

	void Update () {

		if (next_time <= Time.time && ready) {
			next_time = Time.time + 0.1f;
		}
		
	}
}
