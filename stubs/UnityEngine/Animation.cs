// Stand-in for Unity's animation components: they store parameters, the state last played and IK goals, and run no animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HumanBodyBones { Hips, Spine, Chest, Neck, Head, LeftHand, RightHand, LeftFoot, RightFoot }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name] { get => overrides.TryGetValue(name, out var c) ? c : null; set => overrides[name] = value; }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = string.Empty;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public bool isInitialized => isActiveAndEnabled;
        Transform[] bones = new Transform[9]; // the avatar's bones: Instantiate points a copy's at its own transforms
        public void SetBoneTransform(HumanBodyBones bone, Transform t) => bones[(int)bone] = t;
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => bones[(int)humanBoneId];
        public string lastPlayed => state;
        // Root motion: the host sets what the animation moved this frame before it calls OnAnimatorMove.
        public Vector3 deltaPosition { get; set; }
        Quaternion? root;
        public Quaternion rootRotation { get => root ?? transform.rotation; set => root = value; }
        // IK: the goals and look-at the scripts set in OnAnimatorIK are stored.
        readonly Dictionary<AvatarIKGoal, (Vector3 position, Quaternion rotation, float positionWeight, float rotationWeight)> ik = new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }
        public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;
        /// <summary>
        /// bodyWeight and headWeight are dropped here; Unity also uses them to turn the body and
        /// head toward the target.
        /// </summary>
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) => lookAtWeight = weight;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ik.TryGetValue(goal, out var g); g.position = goalPosition; ik[goal] = g; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ik.TryGetValue(goal, out var g); g.rotation = goalRotation; ik[goal] = g; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ik.TryGetValue(goal, out var g); g.positionWeight = value; ik[goal] = g; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ik.TryGetValue(goal, out var g); g.rotationWeight = value; ik[goal] = g; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ik.TryGetValue(goal, out var g) ? g.position : Vector3.zero;
        public float GetIKPositionWeight(AvatarIKGoal goal) => ik.TryGetValue(goal, out var g) ? g.positionWeight : 0f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0f;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>
        /// The trigger is stored as true and stays so, while Unity clears a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f;
        /// <summary>
        /// Each overload only records the name, and nothing plays; layer and normalizedTime are
        /// ignored, while Unity starts the state on that layer at that time.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        /// <summary>
        /// layerIndex is ignored and normalizedTime and length stay 0, where Unity reports the
        /// playing state's progress and duration; a bare name gets the "Base Layer." prefix for
        /// fullPathHash.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string shortName = state.Contains(".") ? state.Substring(state.LastIndexOf('.') + 1) : state;
            string fullName = state.Contains(".") ? state : "Base Layer." + state;
            return new AnimatorStateInfo { shortNameHash = StringToHash(shortName), fullPathHash = StringToHash(fullName) };
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animation) { lastPlayed = animation; isPlaying = true; return true; }
        public void Stop() => isPlaying = false;
    }
}
