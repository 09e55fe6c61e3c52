/*
 * Runs in the editor too. On enable it raycasts straight down onto canBuildLayers, tilts up to the
 * surface normal, and sinks by off along the new up.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MagicFix : MonoBehaviour {

	public LayerMask canBuildLayers;
	public float off = 1.5f;
	/// <summary>
	/// Public, so it stays serialized while hidden. The placement therefore happens once per
	/// object.
	/// </summary>
	[HideInInspector]
	public bool done;

	public  void OnEnable () {

		RaycastHit hit;

		if (!done && Physics.Raycast(this.transform.position, Vector3.down, out hit, Mathf.Infinity, canBuildLayers))
		{
			this.transform.rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);
			this.transform.position -= this.transform.up * off;
			done = true;
		}

	
	
	}
	
	void Start () {
	
	}
}
