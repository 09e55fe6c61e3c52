using UnityEngine;

public class Team_Color : MonoBehaviour {

	public info inf;

	// Use this for initialization
	void Start () {
	
		inf = transform.root.GetComponentInChildren<info>();

		gameObject.GetComponentInChildren<SpriteRenderer>().color = easy.me.team[inf.team].color;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
