/*
 * On enable, switches off every object in easy.me.super_obj and then activates only the one at
 * index iam.
 */
using UnityEngine;

public class FastMask : MonoBehaviour {
	public int iam;
	void Start () {
	
	}
	public void OnEnable()
	{
		for (int i = 0; i < easy.me.super_obj.Length; i++) {
			easy.me.super_obj[i].SetActive(false);

		}
		easy.me.super_obj[iam].SetActive(true); 
	}
	void Update () {
	
	}
}
