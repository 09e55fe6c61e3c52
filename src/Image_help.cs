using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif
[ExecuteInEditMode]
public class Image_help : MonoBehaviour {
	[SerializeField]
	public enum Do{
		basic,
		Money,
		Gemme,
		splash,
		left,
		right,
		play
	}	
	[ContextMenuItem("Restart","Restart")]
	public Do doo ;
	public Image img;
	public GameManager Gm;
	private void OnEnable()
	{
		GameObject prefab = Resources.Load("GameManager") as GameObject;
		Gm =  prefab.GetComponent<GameManager>();
	}
	public void Restart () {
		
		GameObject prefab = Resources.Load("GameManager") as GameObject;
		Gm =  prefab.GetComponent<GameManager>();
		switch (doo) {
		case Do.basic:
			if (Gm.image_buy != null) {
				gameObject.GetComponent<Image> ().sprite =	Gm.image_buy;
			}
			break;
		
		
		case Do.splash:

			if (Gm.image_splash != null) {
				gameObject.GetComponent<Image> ().sprite =	Gm.image_splash;
			}
			break;
  
		case Do.Money:
			if (Gm.image_money != null) {
				gameObject.GetComponent<Image> ().sprite =	Gm.image_money;
			}
			break;   

		case Do.play:
			if (Gm.image_play != null) {
				gameObject.GetComponent<Image> ().sprite =	Gm.image_play;
			}
			break;

		case Do.Gemme:

			if (Gm.image_gemme != null) {
				gameObject.GetComponent<Image> ().sprite =	Gm.image_gemme;
			}
			break;
		}

	}
	// Use this for initialization
	void Start () {
		Restart ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
