/*
 * Swaps animation clips on an Animator at runtime. Init wraps the animator's current controller in
 * a new AnimatorOverrideController, maps each configured clip name to its replacement clip, and
 * then installs the wrapper in place of the controller.
 */
using UnityEngine;

public class AnimationClipOverrides : MonoBehaviour {

	[System.Serializable]
	private class AnimationClipOverride
	{
		public string clipNamed = "";
		public AnimationClip overrideWith = new AnimationClip();
	}

	[SerializeField]
	private AnimationClipOverride[] clipOverrides;

	public void Init(Animator animator)
	{
		Debug.Log ("Init");
		AnimatorOverrideController overrideController = new AnimatorOverrideController ();
		overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;

		foreach (AnimationClipOverride clipOverride in clipOverrides) {
			// The indexer matches on the name of a clip in the wrapped controller, and the
			// override applies wherever that clip is used.
			overrideController [clipOverride.clipNamed] = clipOverride.overrideWith;
		}

		animator.runtimeAnimatorController = overrideController;
	}
}
