/*
 * On entering its animator state, sets the animator's hit bool from this behaviour's hit. It also
 * plays son at the animator's position through Sonman.me.
 */
using UnityEngine;

public class zbase : StateMachineBehaviour {
    public bool hit;
    public Sonnore  son = Sonnore.atk;
	 override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool ("hit", hit);
        Sonman.me.play_sound(son,animator.transform.position);
    }
}
