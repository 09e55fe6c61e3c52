/*
 * Plain data for one item card: its identity, name, icon, rarity, price, sell value, level and
 * three stats. Generation fills it in and Item displays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loot : MonoBehaviour
{

    public int iam;
    public string rname;
    public Sprite icon;
    public string Description;
    public invo.rare rare;
    public float cost;
    public float sell;
    public int ilvl;
    public float atk;
    public float def;
    public float mtk;
    public int id;

	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {

	}

   
        
}
