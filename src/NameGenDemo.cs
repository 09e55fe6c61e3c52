/*
 * Once at start, fills this object's Text with fifty names from a NameGenerator on another object,
 * each preceded by a newline, so the text opens blank.
 */
using Lexic;
using UnityEngine;
using UnityEngine.UI;

public class NameGenDemo : MonoBehaviour {

	public GameObject nameGenObject;
	private Text txt;
	private NameGenerator namegen;

	// Use this for initialization
	void Start () {

		txt = GetComponent<Text>();
		namegen = nameGenObject.GetComponent<NameGenerator>();

		string s = string.Empty;
		for (int n = 0; n < 50; n++)
		{
		    s = s + "\n" + namegen.GetNextRandomName();
		}
	    txt.text = s;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
