/*
 * Action button that drives the player's animator, easy.me.scriptplayer.meca, with a cooldown
 * fill. A press on an enabled, interactable button applies its options in a fixed order: LinkUi
 * mask, direct state play, the "random" float, a trigger, boost, a held bool that costs energy,
 * and the static OnResest event. Update refills img (and img2, if set) over FinishTime seconds.
 * The button unlocks only when the fill is full and the player's Energie covers cost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class btplay : MonoBehaviour , IPointerDownHandler, IPointerUpHandler {
	public delegate void Resest (int num);
	/// <summary>
	/// Static, so it is shared by every btplay; subscribers receive the button's sevent value.
	/// </summary>
	public static event Resest OnResest;


	public int link = -1;
	public Image img;
	public Image img2;
	public Button bt;

	public Paction pact;
	public int action = -1;
	public string str;
	public bool boost;
	public bool direct_play;
	public bool trig = false;
	public bool bol;
	public string[] triggers;
	public int set_random = -1;
	public int cost;

	public int sevent = -1;

	public float factor_degat_multiple = 1;

	public float t;
	private float ElapsedTime;
	public float FinishTime = 1.0f;


	void Start () {
		
		img = this.gameObject.GetComponent<Image> ();
		bt = this.gameObject.GetComponent<Button> ();

		t = 0.777f;

		if (pact != Paction.nothing) {
		
			// The enum name becomes str, which is used as the animator state, trigger or bool name
			// below.
			str = pact.ToString ();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{

		// Releasing clears the bool that was set on press, so the animation holds only while the
		// button is held down.
		if (bol && str != string.Empty) {
			
			print("OnPointerUp");
			easy.me.scriptplayer.meca.SetBool (str,false);
		}



	}

	public void OnPointerDown(PointerEventData eventData)
	{
		
	
		if (bt.interactable == false || bt.enabled == false) {
			return;		
		}
		if (link != -1) {
			LinkUi.me.mask_active (this.link);
		}

		if (str != string.Empty && direct_play) {
			// The state path is prefixed with the layer name: str "Attack" plays "Base
			// Layer.Attack".
			easy.me.scriptplayer.meca.Play ("Base Layer." + str);
		}
		if(action != -1){
			easy.me.scriptplayer.meca.SetFloat ("random",this.action);
		}

		if (trig) {
			if (str == string.Empty) {
				// With no str, one entry of triggers is picked; the int Random.Range excludes its
				// upper bound, so the index runs from 0 to Length - 1.
				easy.me.scriptplayer.meca.SetTrigger (triggers [Random.Range (0, triggers.Length)]);
			} else {
				easy.me.scriptplayer.meca.SetTrigger (str);
				print ("Bol");
			}
		} 
		if (set_random != -1) {
			// Runs after the action step, so set_random overrides action when both are set.
			easy.me.scriptplayer.meca.SetFloat ("random", this.set_random);
		}
		if (boost) {
			
			easy.me.scriptplayer.dep.Set_Boost ();

		}
		if (bol && str != string.Empty) {
			easy.me.scriptplayer.meca.SetBool (str, true);
			print ("ATK");
			// A flat 5 is taken, not cost, and clamped to 0..100: Energie 3 becomes 0.
			easy.me.scriptplayer.Energie = Mathf.Clamp (easy.me.scriptplayer.Energie - 5, 0, 100);
		}
		if (this.sevent != -1) {

			btplay.OnResest (this.sevent);

		}


		bt.onClick.Invoke ();

		// Resetting here restarts the cooldown, so the next Update locks the button.
		ElapsedTime = 0.0f;
	}
	public void after(){
	
	}
	
	// Update is called once per frame

	void Update () {
		
		this.ElapsedTime += Time.deltaTime;
		t = Mathf.MoveTowards(0, 1, ElapsedTime/FinishTime);
		img.fillAmount = t;


		if (t == 1) {
			if (easy.me.scriptplayer != null) {
				// If Energie is below cost when the fill completes, the button keeps its previous
				// locked state until energy rises.
				if(cost <= easy.me.scriptplayer.Energie){
					bt.interactable = true;
				}
			} else {
				bt.interactable = false;
			}
			
		} else {
			
			bt.interactable = false;
		}


		if (this.img2 != null) {
		
			img2.fillAmount = t;
		}
		
		
		
	}
}
