/*
 * Pans the camera along world X and zooms its field of view from easy.me.Drag_vector each frame:
 * the drag's y changes Fields within Fields_clamp, and its x moves the camera within maxx.
 */
using UnityEngine;


public class move_cam : MonoBehaviour
{
	private Camera cam;
	/// <summary>
	/// x is the lower bound and y the upper bound, for both this pair and Fields_clamp.
	/// </summary>
	public Vector2 maxx = new Vector2(-100.0f, 100.0f);
	public Vector2 Fields_clamp = new Vector2(40f, 60f);
	public float speed_Fields =  5.0f;
	public float Fields = 50.0f;

	public float speed = 5.0f;





	void Start ()
	{
	
		cam = GetComponent<Camera> ();

	}

	private void Update(){
	
		// Example: drag y 10, deltaTime 0.02 and speed_Fields 5 add 1 degree of field of view.
		this.Fields = Mathf.Clamp (this.Fields + easy.me.Drag_vector.y * Time.deltaTime * speed_Fields, Fields_clamp.x, Fields_clamp.y);

		cam.fieldOfView = this.Fields;

		float x = this.transform.position.x;
		x = Mathf.Clamp (x + easy.me.Drag_vector.x * Time.deltaTime * speed,maxx.x,maxx.y);

		Vector3 pos = this.transform.position;
		pos.x = x;
		this.transform.position = pos;


	}
}
