/*
 * Creates the item cards at startup from a prefab, one card per sprite in each of Ilevel rounds,
 * after shuffling the sprites. Each card's Loot gets random stats, a price that grows with the
 * sprite's position, a running id taken from Count and a level that rises every ten cards. The
 * shuffled sprites are then handed to ChangeLook, if one exists.
 */
using System.Collections.Generic;
using UnityEngine;


public class Generation : MonoBehaviour {
    public Vector3  price;
    public List<Sprite> spr;
    public List<string> namelist;
    public Lexic.NameGenerator[] namegen;
    public GameObject obj;
    public int Count;
    public string base_name;
    public int evry10=0;
    public int g = 0;
    public int mutltiplication;
    public invo.rare[] lvl;
    public int base_agi;
    public int base_def;
    public int base_str;
    public int bonus_agi;
    public int bonus_def;
    public int bonus_str;
    public bool boost_agi;
    public bool boost_str;
    public bool boost_def;
    public bool usename;
    public int Ilevel;
    public Sprite[] ar;


    void Start () {
		Sprite tmp;
		for (var i = 0; i < spr.Count; i++) {
			tmp = spr[i]; 
			// The integer Random.Range excludes its maximum, so this is a Fisher-Yates shuffle:
			// each slot swaps with itself or a later one.
			var randomIndex = UnityEngine.Random.Range(i, spr.Count);
			spr[i] = spr[randomIndex];
			spr[randomIndex] = tmp;
		}

        for (int j = 0; j < Ilevel; j++)
        {
            for (int i = 0; i < spr.Count; i++)
            {
                GameObject go = Instantiate(obj);
                Loot pl = go.GetComponent<Loot>();
                if (boost_agi)
                {
                    bonus_agi = Count+(int)Random.Range((Count*0.5f)+0,Count);
                }
                if (boost_def)
                {
                    bonus_def = Count + (int)Random.Range((Count * 0.5f) + 0, Count);

                }
                if (boost_str)
                {
                    bonus_str = Count + (int)Random.Range((Count * 0.5f) + 0, Count);
                }
				// Each bonus is a float roll between half of Count and Count, truncated and then
				// multiplied by Ilevel. With Count 10 and Ilevel 2, a bonus falls between 10 and
				// 20. Count rises with every card, so later cards roll larger bonuses.
				int bonusi=(int)Random.Range((Count * 0.5f) + 0, Count)*Ilevel;
				int bonusj=(int)Random.Range((Count * 0.5f) + 0, Count)*Ilevel;
				int bonusk=(int)Random.Range((Count * 0.5f) + 0, Count)*Ilevel;

                pl.atk =base_agi+ bonusi+ bonus_agi;
                pl.def=base_def + bonusj + bonus_def;
                pl.mtk=base_str+ bonusk+ bonus_str;

                pl.iam = Count;
                pl.id = Count;
                pl.ilvl = evry10;
                int cost= (int)Random.Range(price.x, price.y);
                // The price scales with the sprite index: a roll of 40 with price.z 0.5 at i 4
                // gives 80, and the first sprite always costs 0. The sell value is half the cost,
                // truncated.
                pl.cost = (int)(cost * (i * price.z));
                pl.sell = (int)(pl.cost  / 2f);
                pl.icon = spr[i];

                if (usename)
                {
                    // Each round uses its own name generator, so namegen needs at least Ilevel
                    // entries when usename is set.
                    string tmpname = namegen[j].GetNextRandomName();
                    pl.name = tmpname;
                    pl.rname = tmpname;
                    go.name =Count.ToString()+ base_name + string.Empty + tmpname;
                }
                else
                {
                    go.name ="skill"+ Count.ToString();
                }
                Count += 1;
                g += 1;
                // g counts the cards since the last level step. With both counters starting at 0,
                // cards 0 to 9 get ilvl 0 and cards 10 to 19 get ilvl 1.
                if (g >=10)
                {
                    g = 0;
                    evry10 += 1;
                }
            }
        }
        ChangeLook lk = FindObjectOfType<ChangeLook>();
        if (lk != null)
        {
            lk.spr = spr.ToArray();
        }
    }
	


	// Update is called once per frame
	void Update () {
		
	}
}
