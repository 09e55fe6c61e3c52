/*
 * Scrolls the renderer's main texture vertically by speed units per second; x keeps growing
 * without wrapping.
 */
using UnityEngine;

public class UVmove : MonoBehaviour {
	public Renderer r;
	public float x;
	public float speed;
	void Start () {
		r =GetComponent<Renderer>();
	}
	
	void Update () {
		x+=Time.deltaTime*speed;
		r.material.mainTextureOffset = new Vector2(0, x);

		
		
	}
}
