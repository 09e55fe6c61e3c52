/*
 * Holds named UI groups for the scene through the static me. Start flattens every masque group
 * into all. The methods then hide everything, flip, hide or show one group by index, or show only
 * one group.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinkUi : MonoBehaviour 
{
	
	[System.Serializable]
	public class control
	{
		public List<GameObject> list;
	}

	/// <summary>
	/// Set in Awake. If several instances exist, the last one to wake wins.
	/// </summary>
	public static LinkUi me { get; private set; }

	void Awake() 
	{
		me = this;
	}

	void Start () 
	{
		// Clearing first stops inspector entries from doubling. An object listed in two groups
		// appears twice.
		all.Clear ();
		for (int i = 0; i < masque.Count; i++) 
		{
			all.AddRange (masque [i].list);
		}
	}

	public void mask_all()
	{
		foreach (GameObject g in all) 
		{
			g.SetActive (false);
		}
	}

	public void mask_inverse(int t)
	{
		for (int i = 0;i < masque  [t].list.Count;i++) 
		{
			// Each object flips on its own, so a half-visible group stays mixed.
			masque  [t].list [i].SetActive (!masque  [t].list [i].activeSelf);	
		}
	}

	public void mask_hide(int t)
	{
		for (int i = 0;i < masque  [t].list.Count;i++) 
		{
			masque  [t].list [i].SetActive (false);	
		}
	}

	public void mask_this(int t)
	{
		// Hiding all before showing group t matters, because group t's members are also in all.
		for (int i = 0;i < all.Count;i++) 
		{
			all [i].SetActive (false);	
		}

		for (int i = 0;i < masque [t].list.Count;i++) 
		{
			masque [t].list [i].SetActive (true);	
		}

	}

	public void mask_active(int t)
	{
		for (int i = 0;i < masque [t].list.Count;i++) 
		{
			masque [t].list [i].SetActive (true);	
		}

	}



	void Update () {
	
	}

	public List<string> help;

	public List<control> masque;
	public List<GameObject> all;
}
