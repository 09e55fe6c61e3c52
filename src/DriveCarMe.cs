/*
 * Moves a vehicle kinematically from keyboard or ETC buttons. Update integrates a speed value and
 * spins the wheel transforms, and FixedUpdate turns the body and moves the rigidbody by that
 * speed. Physics velocity is cleared every frame, so only MovePosition displaces the car. Touching
 * an object on layer 8 that has no rigidbody while moving forward drops speed to zero.
 */
using UnityEngine;

public class DriveCarMe : MonoBehaviour {
	
	public Transform FL;
	public Transform FR;
	public Transform RL;
	public Transform RR;
	public Transform ST;
	public float Speed;
	public float Turn;
	public bool Moving;
	public bool Turning;
	public bool SteeringTurning;

	public Rigidbody rig;
	/// <summary>
	/// Speed is a distance per physics step because FixedUpdate moves by Speed directly. Reverse
	/// speed is capped at half of MaxSpeed.
	/// </summary>
	public float MaxSpeed = 0.2f;
	public float Multiplier = 0.1f;
	private Quaternion SteeringLeft;
	private Quaternion SteeringRight;
	private Quaternion StartAngle;
	
	void Start () {
		rig=GetComponent<Rigidbody>();
		StartAngle = ST.localRotation;
		SteeringLeft = ST.localRotation;
		SteeringRight = ST.localRotation;
		SteeringRight.y -= 180;
		SteeringLeft.y += 180;
		StartAngle *= Quaternion.identity;
	}

	void Update () {
		Moving = false;
		if(Input.GetKey("w") || ETCInput.GetButton("haut")) {
			Speed +=  Multiplier * Time.deltaTime;
			Moving = true;
		}
		// Braking while moving forward removes 2.5 × Multiplier per second in total, but reversing
		// from standstill adds only half a Multiplier per second. With Multiplier 0.1 that is 0.25
		// and 0.05 per second.
		if(Input.GetKey("s") || ETCInput.GetButton("bas")) {
			Speed -= (Multiplier / 2) * Time.deltaTime;
			if(Speed > 0) {
				Speed -= (Multiplier * 2) * Time.deltaTime;
			}
			Moving = true;
		}
		if(Moving == true) {
			if(Speed > MaxSpeed) {
				Speed = MaxSpeed;
			}
			if(Speed < -MaxSpeed/2) {
				Speed = -MaxSpeed/2; 
			}
		}
		// With no input, speed decays toward zero by Multiplier per second and snaps to 0 inside
		// ±0.001, so it does not keep flipping sign around zero.
		if(Moving == false) {
			if (Speed > 0) {
				Speed += -(Multiplier * Time.deltaTime);
			}
			else if (Speed < 0) {
				Speed += Multiplier * Time.deltaTime;
			}
			if(Speed > -0.001 && Speed < 0.001) {
				Speed = 0f;
			}
		}
		
		FL.Rotate(0, -Speed*100, 0);
		FR.Rotate(0, -Speed*100, 0);
		RL.Rotate(0, -Speed*100, 0);
		RR.Rotate(0, -Speed*100, 0);

		rig.velocity=Vector3.zero;
		rig.angularVelocity=Vector3.zero;

		
	}
	
	void FixedUpdate () {
		Turning = false;
		if(Input.GetKey("a") || ETCInput.GetButton("gauche")) {
		Turning = true;
			// When Speed is positive, both the speed-scaled turn and the fixed one-degree turn
			// apply. In reverse, the direction of the turn flips. Standing still, the car does not turn.
			if(Speed > 0) {
				transform.Rotate(0, (-1) * Speed, 0);
			}
			if(Speed < 0) {
				transform.Rotate(0, 1, 0);
			}
			else if(Speed > 0) {
				transform.Rotate(0, -1, 0);
			}
		}
		else if(Input.GetKey("d")|| ETCInput.GetButton("droite")) {
				Turning = true;
			if(Speed > 0) {
				transform.Rotate(0, 1 * Speed, 0);
			}
			if(Speed < 0) {
				transform.Rotate(0, -1, 0);
			}
			else if(Speed > 0) {
				transform.Rotate(0, 1, 0);
			}
		}
		else {

		}

		// The car advances along -forward, so the vehicle travels toward its local -Z.
		rig.MovePosition(rig.position - transform.forward *Speed);

	}



	void OnCollisionEnter(Collision collision)
	{ 
		if(collision.rigidbody==null)
		if(collision.gameObject.layer==8)
		if(Speed>0f)
		{
			Speed=0;
		}
	}
	
	void OnCollisionStay(Collision collision)
	{ 
		if(collision.rigidbody==null)
		if(collision.gameObject.layer==8)
		if(Speed>0f)
		{
			Speed=0;
		}
	}
}
