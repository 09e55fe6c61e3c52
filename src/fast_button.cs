/*
 * Hands this scene's slider and root to the ChangeLook singleton, then wires the buy buttons to
 * its destroy_mask and change_mat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening; 
using UnityEngine.UI;
using UnityEngine.Events;
public class fast_button : MonoBehaviour {
	public Button buymask;
	public Button buycolor;
	public Slider slid;
	public GameObject root;
	public bool onetime;
	IEnumerator  Start () {
			// The short wait gives ChangeLook.me time to be assigned before it is used.
			yield return new WaitForSeconds(0.02f);
			if (!onetime) {
				onetime = true;
					ChangeLook.me.slide = slid;
					ChangeLook.me.Root  = root;
					ChangeLook.me.check();
				buymask.onClick.AddListener(()=>{ChangeLook.me.destroy_mask();});
			buycolor.onClick.AddListener(()=>{ChangeLook.me.change_mat();});
			}
	}
	void Update () {
	}
}
