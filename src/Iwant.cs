/*
 * Rolls what this object wants and its stats 0.1 s after start. With Check_loot, the want is an
 * index into invo.me.all_food and its Loot icon is shown. Otherwise the want indexes spr. change
 * re-rolls the loot, or shows spr[4] and restarts the After timer, which keeps cycling need over
 * spr 0..3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Iwant : MonoBehaviour
{
    public int need;
    public int atk, def, speed, nitro;
    public string str;

    public Image img;
    public Sprite[] spr;
    public bool Check_loot;

    // Use this for initialization
    IEnumerator Start()

    {
        yield return new WaitForSeconds(0.1f);
        // Integer Random.Range excludes the max: need is 0..4 and each stat is 0..49.
        need = Random.Range(0, 5);
        atk = Random.Range(0, 50);
        def = Random.Range(0, 50);
        speed = Random.Range(0, 50);
        nitro = Random.Range(0, 50);

        if (Check_loot) {
            need = Random.Range (0, invo.me.all_food.Count);

            img.sprite = invo.me.all_food [need].GetComponent <Loot>().icon;
		} else if (img != null)
            img.sprite = spr [need];


    }

    public void After()
    {
			
		need = Random.Range (0, 4);
		img.sprite = spr[need];
		// After reschedules itself. The integer range (3, 6) yields 3, 4 or 5 seconds.
		Invoke ("After", Random.Range (3, 6));
    }

    public void change ()
    {

		if(Check_loot)
		{
			
			need = Random.Range (0, invo.me.all_food.Count);

			img.sprite = invo.me.all_food [need].GetComponent <Loot>().icon;

			// Lets a child ChangeLook follow the new pick.
			if (this.gameObject.GetComponentInChildren<ChangeLook> () != null) {
				this.gameObject.GetComponentInChildren<ChangeLook> ().refresh ();
			}
		}

		else

		{
		img.sprite = spr[4];
		// Cancelling first keeps a single pending After, so spr[4] shows for a fresh 3 to 5
		// seconds.
		CancelInvoke ("After");
		Invoke ("After", Random.Range (3, 6));
			}	


				}

    // Update is called once per frame
    void Update()
    {

    }

}
