/*
 * At start, gives each btplay child the icon of the matching skill in
 * GameManager.me.igot_now_skill and sets its action and sevent to the slot index. There must be at
 * least as many btplay children as held skills.
 */
using UnityEngine;

public class skillBar : MonoBehaviour
{

    public GameObject bt_skill;
    public Sprite[] ico;

    public btplay[] fast;

    void Start()
    {
        fast=GetComponentsInChildren<btplay>();
        for (int i = 0; i < GameManager.me.igot_now_skill.Count; i++)
        {
            var icon = ico[GameManager.me.igot_now_skill[i]];
            fast[i].GetComponent<UnityEngine.UI.Image>().sprite = icon;
            fast[i].action = i;
              fast[i].sevent = i;
        }
      
    }

    void Update()
    {

    }

  



}
