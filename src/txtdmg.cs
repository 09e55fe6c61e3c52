/*
 * Shows a floating damage number. It jitters its position, writes st into its TextMesh, and
 * doubles the size and turns red for critical hits. It faces the main camera every frame and
 * destroys itself after 1.5 s.
 */
using UnityEngine;

public class txtdmg : MonoBehaviour
{
	public TextMesh text;

	public string st;

	public bool iscritique;

	public Color CoPlayer;

	public Color Coboss;

	private void Start()
	{
		transform.position += new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 1f), Random.Range(-0.5f, 0.5f));
		text = gameObject.GetComponent<TextMesh>();
		if (iscritique)
		{
			text.fontSize *= 2;
			text.color = Color.red;
		}
		text.text = st;
		Object.Destroy(gameObject, 1.5f);
	}

	private void Update()
	{
		transform.LookAt(Camera.main.transform.position);
	}
}
