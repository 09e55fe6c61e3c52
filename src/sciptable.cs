/*
 * Data asset that bundles an animation clip with speed, timer, effect, sound, damage multiplier,
 * direction, boost and curve settings. It has no logic of its own.
 */
using UnityEngine;

public class sciptable : ScriptableObject
{
	public AnimationClip animation;

	public float flichValue;

	public string _name = "Normal";

	public float speedAnimation = 1f;

	public bool speedTuning;

	public float attackTimer = 0.5f;

	public GameObject attackFX;

	public AudioClip soundFX;

	public float multipleDamage = 1f;

	public Basic_anim.Direction_vector direct;

	public float boost;

	public bool ready;

	public GameObject shoot;

	public AnimationCurve curve;
}
