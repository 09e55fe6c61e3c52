/*
 * Hides every object in seven lists, then turns one randomly picked object in each list back on,
 * so the result is a random mix of one variant from each list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class hideList : MonoBehaviour 
{
	public List<GameObject> on1;
	public List<GameObject> on2;
	public List<GameObject> on3;
	public List<GameObject> on4;
	public List<GameObject> on5;
	public List<GameObject> on6;
    public List<GameObject> on7;

	public void create()
	{
		// Everything is hidden first so that picks from an earlier create call do not stay active
		// alongside the new ones.
		foreach(GameObject on in on1)
		{
			on.SetActive(false);
		}
		foreach(GameObject on in on2)
		{
			on.SetActive(false);
		}
		foreach(GameObject on in on3)
		{
			on.SetActive(false);
		}
		foreach(GameObject on in on4)
		{
			on.SetActive(false);
		}
		foreach(GameObject on in on5)
		{
			on.SetActive(false);
		}
		foreach(GameObject on in on6)
		{
			on.SetActive(false);
		}
        foreach(GameObject on in on7)
        {
            on.SetActive(false);
        }



        // Random.Range with ints excludes the max, so the index runs from 0 to Count-1, and an
        // empty list makes this index fail.
        on1 [Random.Range (0, on1.Count)].SetActive (true);
		on2 [Random.Range (0, on2.Count)].SetActive (true);
		on3 [Random.Range (0, on3.Count)].SetActive (true);
		on4 [Random.Range (0, on4.Count)].SetActive (true);
		on5 [Random.Range (0, on5.Count)].SetActive (true);
		on6 [Random.Range (0, on6.Count)].SetActive (true);
        on7 [Random.Range (0, on7.Count)].SetActive (true);
    }

    void Update () 
	{
	
	}
}
