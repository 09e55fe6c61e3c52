/*
 * Reads input every frame. Shoot down and up drive the atk and atka Animator bools. Releasing
 * CallMount disables the "Stone" ETCButton for 1.5 s. Pressing it while more than 15 units from
 * easy.me.car moves the car to the player and plays the boost sound. UI group 2 is shown on finish
 * or after a boss is gone.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour {

	public Animator meca;
	public cible cib;
	public GameObject boss;

	public bool incombat;

	// Use this for initialization
	void Start () {
	
		// Takes the first Animator and cible found among this object and its children.
		meca = this.gameObject.GetComponentInChildren<Animator>();
		cib = this.gameObject.GetComponentInChildren<cible>();
	}
	
	// Update is called once per frame
	void Update () {

		if (easy.me.isfinish) {

			// Runs every frame while finished, and re-activates the group each time.
			LinkUi.me.mask_active (2);
		}

		if (ETCInput.GetButtonDown ("Shoot") ) {
		
			meca.SetBool ("atk", true);
		}
		
		if (ETCInput.GetButtonUp ("Shoot") ) {
		// atka is set on release and is not cleared here.
		meca.SetBool ("atka", true);
		meca.SetBool ("atk", false);
		}


		if(ETCInput.GetButtonUp("CallMount"))
		{
			GameObject.FindWithTag ("Stone").GetComponent<ETCButton>().activated = false;
			// after, invoked by name, re-activates the same button.
			Invoke ("after",1.5f);
		}

		if(incombat && boss == null)
		{
			// Clearing incombat makes this exit happen once per boss.
			incombat = false;
			LinkUi.me.mask_active (2);
			Debug.Log("GoOutCombat");
		}

		// The distance must exceed 15, so at exactly 15 the car stays.
		if (ETCInput.GetButtonDown ("CallMount") && Vector3.Distance (this.transform.position, easy.me.car.transform.position) > 15) {
		easy.me.car.transform.position = this.transform.position;
		Sonman.me.boost.Play();
		}

	}

	public void after()
	{
		GameObject.FindWithTag ("Stone").GetComponent<ETCButton>().activated = true;
	}

	public void OnTriggerEnter(Collider other)
	{
	
	
	}

	public void OnTriggerExit(Collider other)
	{
	
	
	}


	public void OnCollisionEnter(Collision other)
	{
	
	
	}

	public void OnCollisionExit(Collision other)
	{
	
	
	}
}
