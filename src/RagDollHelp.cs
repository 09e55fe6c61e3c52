/*
 * Empty component marked to run in edit mode; it adds no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RagDollHelp : MonoBehaviour {
}
