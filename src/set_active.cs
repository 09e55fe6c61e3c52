/*
 * A UI button handler that shows or hides the object named "SUPER" and swaps this Image's sprite
 * to match. Update searches for the target by name until it is found, and bt does nothing while
 * the target is missing or the game is finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class set_active : MonoBehaviour
{
    Image img;
    public GameObject target;
    public Sprite Image;
    public Sprite Image1;

    public bool active;
    void Start()
    {
        img=GetComponent<Image>();
    }

    void Update()
    {
        if (target==null)
        {
            // GameObject.Find only returns active objects, so the reference must be kept once
            // found; it could not be found again after bt hides it.
            target = GameObject.Find("SUPER");
         
            return;
        }

    }

    public void bt()
    {

        if (target!=null && !easy.me.isfinish )
        {
            // active being true means the target is hidden and the first sprite is shown.
            active = !active;
            if (active)
            {
                target.SetActive(false);
                img.sprite = Image;
            }
            else
            {
                target.SetActive(true);
                img.sprite = Image1;

            }
        }
    }
}
