/*
 * Cooldown button: after each press, the Image fill rises from 0 to 1 over FinishTime seconds, and
 * the Button is interactable only while the fill is full. A press on a ready button starts the
 * coroutine on easy.me named after doo with argument 0 (unless doo is noting), invokes onClick and
 * plays son at the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class btevent : MonoBehaviour, IPointerDownHandler , IPointerUpHandler {

	public Image img;
	public Button bt;
	public Sonnore son;
	public doEvent doo;
	public int action = 0;
	public string trigger;
	public string str;

	public float t;
	private float ElapsedTime;
	public float FinishTime = 1.0f;
	
	public void OnPointerUp(PointerEventData eventData)
	{

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (bt.interactable == false) {
			return;		
		}
		if (doo != doEvent.noting) {
			easy.me.StartCoroutine(doo.ToString (),0);
		}
		print ("re" + doo.ToString ());
		// Zeroing ElapsedTime restarts the fill, so the next Update locks the button again.
		this.ElapsedTime = 0.0f;
		bt.onClick.Invoke ();
		Sonman.me.play_sound (this.son, Camera.main.transform.position);
	}

	// Use this for initialization
	void Start () {

		img = this.gameObject.GetComponent<Image> ();
		bt = this.gameObject.GetComponent<Button> ();
	}
	
	// Update is called once per frame

	void Update () {
		
		this.ElapsedTime += Time.deltaTime;
		// With a non-negative delta, MoveTowards(0, 1, d) returns min(d, 1). For example,
		// ElapsedTime 0.5 and FinishTime 2 give 0.25, and the value is exactly 1 once ElapsedTime
		// reaches FinishTime.
		t = Mathf.MoveTowards(0, 1, ElapsedTime/FinishTime);

		img.fillAmount = t;

		if (t == 1) {

			bt.interactable = true;
			
		} else {
			
			bt.interactable = false;
		}
		
		
		
	}
}
