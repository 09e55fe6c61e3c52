using UnityEngine;
using UnityEngine.UI;

public class Help_icon : MonoBehaviour {
	public Do doo;

	public Image img;
 
	public int iam;
		
	public void Set_iam(int i)
	{
		iam = i;
	}

	[SerializeField]
	public enum Do
	{
		nothing,
		portrait_perso
	}
	// Use this for initialization
	void Start () {
		img = gameObject.GetComponent<Image> ();
		if ( doo == Do.portrait_perso ){
			img.sprite = GameManager.me.perso [iam].texture_sprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
