/*
 * Moves and turns a camera toward a target transform once per frame step. The hook that matches
 * updateMode does the work, and special picks between gliding toward one entry of super_position
 * (index inpos) and a damped chase behind the target. When use_super is set, Start gathers every
 * object tagged "Weapon" and then, every 0.3 seconds, checkpos stores in pro whatever
 * easy.me.proche returns for the target's position. If no target is set, newUpdate adopts
 * easy.me.iam's transform and starts following on the next call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class MyFuckingCam : MonoBehaviour
{
	public bool special;

	[SerializeField]
	public Transform target;

	[SerializeField]
	private float distance = 10.0f;
	[SerializeField]
	private float height = 5.0f;
	[SerializeField]
	private float rotationDamping;
	[SerializeField]
	private float heightDamping;

	public float speed = 30;
	/// <summary>
	/// Index into super_position read by Special_Update; it must be inside the list's range, or the
	/// lookup throws.
	/// </summary>
	public int inpos;

	public bool onuse;

	[System.Serializable]
	public class supercam{
		public float distance;
		public float height;
	}
	[SerializeField]
	public supercam[] cam;


	public Vector3 off;
	public Vector3 off_target;
	public Vector3 off_rotation;

	public float speed_look_at;

	public Vector3 fix_pos;



	public List<GameObject> super_position;

	public bool use_super;

	[System.Serializable]
	public enum UpdateMode {
		Update,
		FixedUpdate,
		LateUpdate
	}

	public Vector3 look_offset;

	public UpdateMode updateMode = UpdateMode.LateUpdate;
	public GameObject pro;
	/// <summary>
	/// All three hooks hold the same branch, and only the one named by updateMode acts, so the
	/// camera moves in exactly one of them.
	/// </summary>
	protected virtual void Update () {

		if(updateMode == UpdateMode.Update){
			if(special){
				Special_Update();
			}else{
				newUpdate ();
			}
		}

	
	}
	protected virtual void FixedUpdate () {

		if(updateMode == UpdateMode.FixedUpdate){
			if(special){
				Special_Update();
			}else{
				newUpdate ();
			}
		}


	}
	protected virtual void LateUpdate () {

		if(updateMode == UpdateMode.LateUpdate){
			if(special){
				Special_Update();
			}else{
				newUpdate ();
			}
		}


	}
	void Start () {
		distance = this.distance;
		if(use_super){
			// This is a snapshot taken once; objects tagged "Weapon" later are not in the list.
			super_position = GameObject.FindGameObjectsWithTag ("Weapon").ToList();
			InvokeRepeating ("checkpos", 0, 0.3f);
		}
	}
	public void checkpos(){
		if (this.target != null) {
			pro = easy.me.proche(super_position, this.target.transform.position);
		}
	}
	public void Special_Update(){

		// This relies on use_super having filled super_position in Start; an empty list throws
		// here.
		Vector3 pos = super_position[inpos].transform.position;
		// MoveTowards caps each step at speed * deltaTime units: speed 30 at 60 fps moves at most
		// 0.5 units per frame and never overshoots pos.
		transform.position = Vector3.MoveTowards (transform.position, pos, Time.deltaTime * speed);

		transform.LookAt (target.transform.position);

	}
	public void newUpdate(){
		// Returns even after adopting a target, so the first follow step happens on the next call.
		if (!target) {
			if(easy.me.iam != null){
				target = easy.me.iam.transform;
			}
			return;
		}

		// Farther than 25 units away, the camera jumps to 3 units above easy.me.iam instead of
		// easing there.
		if(Vector3.Distance(transform.position, target.transform.position) > 25.0f){
			transform.position = easy.me.iam.transform.position + new Vector3(0,3,0);
		}

		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 wantedPosition = target.position + off_target - (currentRotation * Vector3.forward * distance);
		// The fraction heightDamping * deltaTime closes that share of the gap each frame: 2 at 60
		// fps closes about 3.3 % per frame, so the camera trails the target.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, heightDamping * Time.deltaTime);

		Vector3 pos = new Vector3(transform.position.x,currentHeight,transform.position.z) + off;

		if(fix_pos.x != 0){
			pos.x = fix_pos.x;
		}
		if(fix_pos.y != 0){
			pos.y = fix_pos.y;
		}
		if(fix_pos.z != 0){
			pos.z = fix_pos.z;
		}
		// A speed_look_at of 0 snaps the aim each frame; any other value blends by speed_look_at *
		// deltaTime, so larger values turn faster.
		if (speed_look_at == 0) {
			transform.LookAt (target.transform.position + look_offset);
		} else {
			var direction = (target.transform.position + look_offset) - this.transform.position;
			var look = Quaternion.LookRotation (direction);
			this.transform.rotation = Quaternion.Lerp (this.transform.rotation, look, speed_look_at * Time.deltaTime);
		}

		// The offset is added after aiming, so it tilts the view relative to the look direction.
		if (off_rotation != Vector3.zero) {

			transform.eulerAngles += off_rotation;



		}
	}

}
