/*
 * Reacts when a collider enters whose tag equals the name of the ontag value, and invokes onexit
 * when one tagged with the ontag_exit name leaves; on enter the reactions run in the order written
 * and can end the game, play a sound, spawn an effect, schedule destruction, add score and invoke
 * onenter.
 */
using UnityEngine;
using UnityEngine.Events;

public class Trigger_Envent : MonoBehaviour {


	public Tagg ontag;
	public Tagg ontag_exit;

	public Sonnore son;

	public int score;
	public GameObject obj;

	public float destroy = -1;

	public bool end;
	public bool desactive_script;

	public UnityEngine.Events.UnityEvent onenter;

	public UnityEngine.Events.UnityEvent onexit;

	// Use this for initialization
	void Start () {
	
		gameObject.isStatic = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider Other){
		
		
		if(Other.tag == ontag.ToString()){
			
			
			if(end){
				easy.me.finish("trigger");
			}

			if(son != Sonnore.nothing){
				Sonman.me.play_sound(son,transform.position);
			}


			
			if(obj!= null){
				// The spawned effect is removed after 3 seconds, whatever the destroy setting.
				GameObject fx=  Instantiate(obj , transform.position, transform.rotation);
				Destroy(fx,3f);
			}
			
			// -1 means keep the object; any other value is the delay in seconds before it is
			// destroyed.
			if(destroy!= -1){
				Destroy(gameObject,destroy);
			}
			// Integer Random.Range excludes its upper bound: score 10 adds 10 to 19, and score 0
			// adds 0.
			easy.me.score +=UnityEngine.Random.Range(score,score*2);
			
			onenter.Invoke();


			if(desactive_script){
				enabled = false;
			}
			
			
		}
		
		
		
	}
	
	public void OnTriggerExit(Collider Other){
		
		
		if(Other.tag == ontag_exit.ToString()){
			
			
			onexit.Invoke();
			
		}
		
		
		
		
		
	}
	
	
}
