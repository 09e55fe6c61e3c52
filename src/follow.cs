/*
 * Moves and turns this object every frame to track a target GameObject, which it takes from
 * easy.me.iam whenever that is set, so it can serve as a chase camera. Start saves the starting
 * pose and blocks tracking until wait seconds have passed. After that, whichever of Update,
 * FixedUpdate or LateUpdate matches updateMode calls UpdateTransform. UpdateTransform copies the
 * target's position on the enabled axes, adds an offset that eases toward move_offset, and clamps
 * the result. It then applies optional smoothing, rotation and look-at steps in a fixed order, so
 * later steps override earlier ones.
 */
using System.Collections;
using UnityEngine;

public class follow : MonoBehaviour
{
	[System.Serializable]
	public enum UpdateMode
	{
		Update,
		FixedUpdate,
		LateUpdate
	};

	public GameObject target;

	public bool rotat;

	public Vector3 offset;

	public Vector3 offset_rotation;

	public Vector3 min;

	public Vector3 max;

	public float speed_translate;

	public float speed_look_at;

	public float speed_rotation;

	/// <summary>
	/// LateUpdate is the default, so the follow runs after other scripts have moved the target in
	/// that frame.
	/// </summary>
	public UpdateMode updateMode = UpdateMode.LateUpdate;

	public bool x = true;

	public bool y = true;

	public bool z = true;

	public Vector3 move_offset;

	public AnimationCurve Curve;

	public bool use_curve;

	/// <summary>
	/// Elapsed seconds used to sample Curve. It grows by deltaTime on every tracking run and is
	/// never reset in this class.
	/// </summary>
	private float oncurve;

	public float wait;

	public bool ready;

	public bool lookat;

	public bool look_close_target;

	public bool look_camera;

	public GameObject active_when_igot_target;

	public Vector3 start_pos;

	public Vector3 start_rot;

	public Vector3 look_offset;

	public float forward;

	/// <summary>
	/// Index into all_see of the viewpoint that go_pos last jumped to.
	/// </summary>
	public int see_me;

	public Transform[] all_see;

	public float curve;

	private IEnumerator Start()
	{
		start_pos = transform.position;
		start_rot = transform.eulerAngles;
		yield return new WaitForSeconds(wait);
		ready = true;
	}

	public void resest_pos()
	{
		// Clearing the target only lasts until the next tracking run, which takes it again from
		// easy.me.iam.
		target = null;
		transform.position = start_pos;
		transform.eulerAngles = start_rot;
	}

	public void go_pos()
	{
		target = null;
		// The index wraps around: with three viewpoints, index 2 becomes (2 + 1) % 3 = 0. An empty
		// all_see makes the modulo throw DivideByZeroException.
		see_me = (see_me + 1) % all_see.Length;
		transform.position = all_see[see_me].transform.position;
		transform.rotation = all_see[see_me].transform.rotation;
	}

	protected virtual void Update()
	{
		if (updateMode == UpdateMode.Update)
		{
			UpdateTransform();
		}
	}

	protected virtual void FixedUpdate()
	{
		if (updateMode == UpdateMode.FixedUpdate)
		{
			UpdateTransform();
		}
	}

	protected virtual void LateUpdate()
	{
		if (updateMode == UpdateMode.LateUpdate)
		{
			UpdateTransform();
		}
	}

	private void UpdateTransform()
	{
		if (!ready)
		{
			return;
		}
		if (easy.me.iam != null && target == null)
		{
			target = easy.me.iam;
		}
		target = easy.me.iam;
		if (use_curve)
		{
			curve = Curve.Evaluate(oncurve);
			oncurve += Time.deltaTime;
			// The curve value sets the goal depth of the offset. For example, a sample of 0.5
			// makes move_offset.z equal 1.5.
			move_offset.z = 1f + curve;
		}
		if (target != null)
		{
			// MoveTowards with deltaTime as its step moves offset toward move_offset at 1 unit per
			// second.
			offset = Vector3.MoveTowards(offset, move_offset, Time.deltaTime);
			Vector3 position = transform.position;
			if (x)
			{
				position.x = target.transform.position.x;
			}
			if (y)
			{
				position.y = target.transform.position.y;
			}
			if (z)
			{
				position.z = target.transform.position.z;
			}
			Vector3 wanted_pos = position + offset;
			// Clamping runs only when min is nonzero. On x, a bound of 0 means that side has no
			// limit. On y and z, both bounds apply exactly as given.
			if (min != Vector3.zero)
			{
				if (max.x != 0f && wanted_pos.x > max.x)
				{
					wanted_pos.x = max.x;
				}
				if (min.x != 0f && wanted_pos.x < min.x)
				{
					wanted_pos.x = min.x;
				}
				if (wanted_pos.y > max.y)
				{
					wanted_pos.y = max.y;
				}
				if (wanted_pos.y < min.y)
				{
					wanted_pos.y = min.y;
				}
				if (wanted_pos.z > max.z)
				{
					wanted_pos.z = max.z;
				}
				if (wanted_pos.z < min.z)
				{
					wanted_pos.z = min.z;
				}
			}
			// These two placements run only when forward is 0, because the forward block below
			// sets the position in that case.
			if (speed_translate == 0f && forward == 0f)
			{
				transform.position = wanted_pos;
			}
			if (speed_translate != 0f && forward == 0f)
			{
				// Each frame the object closes a deltaTime * speed_translate fraction of the
				// remaining gap. At 60 fps with speed 6, that is 10% per frame.
				transform.position = Vector3.Lerp(transform.position, wanted_pos, Time.deltaTime * speed_translate);
			}
			if (rotat)
			{
				if (speed_rotation == 0f)
				{
					// offset_rotation is used only when the rotation snaps. The smoothed branch
					// below turns toward the bare target rotation.
					transform.rotation = target.transform.rotation * Quaternion.Euler(offset_rotation);
				}
				else
				{
					transform.rotation = Quaternion.Lerp(transform.rotation, target.transform.rotation, Time.deltaTime * speed_rotation);
				}
			}
			if (forward != 0f)
			{
				if (speed_translate == 0f)
				{
					// Places the object forward units along the target's facing (a negative value
					// puts it behind), plus offset. This ignores the axis flags and the clamp.
					transform.position = target.transform.position + target.transform.forward * forward + offset;
				}
				else
				{
					transform.position = Vector3.Lerp(transform.position, target.transform.position + target.transform.forward * forward + offset, Time.deltaTime * speed_translate);
				}
			}
			// The look steps run after rotat, so when both are set, the look direction wins.
			if (lookat)
			{
				if (speed_look_at == 0f)
				{
					transform.LookAt(target.transform.position + look_offset);
				}
				else
				{
					Vector3 look_dir = target.transform.position + look_offset - transform.position;
					Quaternion look_rot = Quaternion.LookRotation(look_dir);
					transform.rotation = Quaternion.Lerp(transform.rotation, look_rot, speed_look_at * Time.deltaTime);
				}
			}
			// Runs after lookat and overrides it. With a cib target closer than 25 units the
			// object aims at it. With a target farther away it keeps whatever rotation earlier
			// steps gave it. With no target it copies the player's rotation.
			if (look_close_target && easy.me.scriptplayer != null && easy.me.scriptplayer.cib != null)
			{
				if (easy.me.scriptplayer.cib.Target != null)
				{
					if (easy.me.scriptplayer.cib.Distance_from_Player < 25f)
					{
						transform.LookAt(easy.me.scriptplayer.cib.Target.transform.position + look_offset);
					}
				}
				else
				{
					transform.rotation = target.transform.rotation;
				}
			}
			// This step runs last, so facing the main camera overrides every other rotation step.
			if (look_camera)
			{
				transform.LookAt(Camera.main.transform.position);
			}
		}
		else if (easy.me.iam != null)
		{
			target = easy.me.iam;
		}
	}
}
