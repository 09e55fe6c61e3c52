/*
 * Keeps a UI element placed on screen over worldObject, raised by offset, and holds the texts a
 * unit or boss writes its stats to.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldPositionUI : MonoBehaviour {

	public GameObject worldObject;
	public Vector3 offset;
	public Text txt_star;
	public Text txt_life;
	public Text txt_def;

	void LateUpdate () {
		if (worldObject == null || Camera.main == null) return;
		transform.position = Camera.main.WorldToScreenPoint (worldObject.transform.position + offset);
	}
}
