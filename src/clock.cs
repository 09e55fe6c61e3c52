/*
 * Drains an Image fill from 1 to 0 over FinishTime seconds from start. For example, with 0.25 s
 * the fill is 0.6 after 0.1 s, and it stays at 0 afterwards.
 */
using UnityEngine;
using UnityEngine.UI;


public class clock : MonoBehaviour 
{


	public Image img;
	
	public float t;
	
	private float ElapsedTime;

	public float FinishTime =0.25f;

	
	void Start () 
	{
		img=this.gameObject.GetComponent<Image>();
	}
	void Update () 
	{
		ElapsedTime+=Time.deltaTime;
		t=(Mathf.MoveTowards(1,0,ElapsedTime/FinishTime));
		img.fillAmount=t;
		
	}
}
