/*
 * Points cam at tex and renders it by hand every 0.1 s through InvokeRepeating, so the texture
 * refreshes about ten times per second.
 */
using UnityEngine;

public class UpdateFake_RenderTexture : MonoBehaviour
{
	public Camera cam;
	public RenderTexture tex;

	// Use this for initialization
	void Start ()
	{
		cam.targetTexture = this.tex;
		InvokeRepeating ("fakeupdate", 0.1f, 0.1f);

	}
	public void fakeupdate(){
		cam.Render ();
	}

	void Update ()
	{
	
	}
}
