/*
 * A shop panel in which each ski entry is an item with a price (level) and an owned count. Start
 * binds each "Loot"-tagged UI object to the entry at the same discovery index, wires its buy and
 * sell buttons, randomises prices, then loads saved values and sets ready so labels can be drawn.
 * buy and sell move money in GameManager.me and shift the price by 2 or 3. quit saves through ES2
 * and hides the panel. tryQuit pays out for every scene object carrying each entry's Tagg name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShopTrain : MonoBehaviour
{
    /// <summary>
    /// One shop entry: level serves as the price in buy and sell, count is how many are owned, rtxt
    /// is its label and tt names the tag counted by tryQuit.
    /// </summary>
    [System.Serializable]
    public class skill
    {
        public int level;
        public int count;
        public bool selected;
        public string txt;
        public Text rtxt;
        public Button sell;
        public Button buy;
        public Tagg tt;
    }


    public Sprite[] spr;
    public GameObject menu;
    public GameObject bas;

    public bool inmenu;
    public int poin;

    public Text txt_info;
    public Text txt_point;

    public List<skill> ski;
    public int select;
    public Button bt;
    public bool ready;

    public void refresh()
    {
        // Points are the player level minus the sum of all entry levels, floored at 0: ilvl 10
        // with levels 3 and 4 gives 3.
        int level = GameManager.me.ilvl;

        foreach (skill item in ski)
        {
            level -= item.level;

        }

        if (level > 0)
        {
            poin = level;
        }
        else
        {
            poin = 0;
        }

        txt_info.text = poin.ToString();
        txt_info.text = ski[select].txt;


    }

    public void Select(int num)
    {
        select = num;
        refresh();
    }

    public void buy(int index)
    {
        Debug.Log("buy"+index);
        // A purchase needs money at least equal to the current price.
        if (GameManager.me.money>= ski[index].level)
        {
            GameManager.me.money -= ski[index].level;
            ski[index].count++;
            // The integer Random.Range excludes its upper bound, so each purchase raises the price
            // by 2 or 3.
            ski[index].level +=Random.Range(2,4);
            Sonman.me.buy.Play();
        } else
        {
            Sonman.me.buynot.Play();
        }

        refresh_txt();
    }

    public void sell(int index)
    {
        Debug.Log("sell" + index);
        // Selling is refused when nothing is owned; the refund is the current price, which then
        // drops by 2 or 3.
        if (ski[index].count!=0)
        {
            GameManager.me.money += ski[index].level;
            ski[index].count--;
            ski[index].level -= Random.Range(2, 4);
            Sonman.me.buy.Play();
            
        } else
        {
            Sonman.me.buynot.Play();
        }

        refresh_txt();
    }

    public void quit()
    {
        Save();

        gameObject.SetActive(false);

    }

    public void modify(int index,int mod)
    {
       
        // Changes the count directly, with no money or bounds check.
        ski[index].count += mod;

    }

    public void Load()
    {
        // The key for entry 0 is used as the marker for whether any save exists at all.
        if (!ES2.Exists("0trainlevel"))
        {

            return;
        }

        int x = 0;
        foreach (skill item in ski)
        {
            item.level = ES2.Load<int>(x.ToString()+"trainlevel");
            item.count = ES2.Load<int>(x.ToString() + "traincount");
            x++;
        }
    }

    public void Save()
    {
        int x = 0;
        // Keys are the list index followed by "trainlevel" or "traincount", so Load restores
        // values correctly only if ski keeps the same order.
        foreach (skill item in ski)
        {
            ES2.Save(item.level,x.ToString()+"trainlevel");
            ES2.Save(item.count, x.ToString() + "traincount");

            x++;

        }
    }

    public void OnEnable()
    {
        int x = 0;
        foreach (skill item in ski)
        {
             
            // Every time the panel is enabled, each price is rerolled to between 150 and 499.
            ski[x].level = Random.Range(150, 500);
            x++;
        }
        refresh_txt();
    }

    public void refresh_txt()
    {
        // ready is set only at the end of Start, once each rtxt has been bound, so earlier calls
        // (such as the first OnEnable) do nothing.
        if (ready)
        {
            foreach (skill item in ski)
            {
                
                // Example label: count 3 at price 200 shows "3/10 :200$$".
                item.rtxt.text = item.count.ToString() + "/10 :" + item.level.ToString() + "$$";
            }
        }
    }

    void Start()
    {
        Debug.Log("Set");
        int x = 0;
        // The x-th tagged object is paired with ski[x], so ski needs at least as many entries as
        // there are "Loot" objects.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Loot"))
        {
            // A fresh copy per iteration is needed so each button lambda keeps its own index
            // rather than the final value of x.
            int index = x;


            // Within each item, the second child Button found is buy and the first is sell.
            ski[x].buy = item.GetComponentsInChildren<Button>()[1];
            ski[x].sell = item.GetComponentsInChildren<Button>()[0];
            ski[x].rtxt = item.GetComponentInChildren<Text>();
            ski[x].level = Random.Range(150, 500);
         
            ski[x].buy.onClick.AddListener(() => { buy(index) ; });
            ski[x].sell.onClick.AddListener(() => { sell(index) ; });
            item.name = x.ToString();

            x++;
        }
      
       
      
        bt.onClick.AddListener(() => { quit() ; });

        // Loading after the random prices lets saved values replace them whenever a save exists.
        Load();
        Debug.Log("Set");
        ready = true;
        x = 0;
        refresh_txt();
    }

    public void tryQuit()
    {
        int x = 0;
        foreach (skill item in ski)
        {
            // The Tagg name is used as a tag; each name must be a defined tag, since
            // FindGameObjectsWithTag throws on an unknown tag.
            string nom = System.Enum.GetName(typeof(Tagg), item.tt);
            int count = GameObject.FindGameObjectsWithTag(nom).Length;
            // Example: 3 tagged objects at a price of 200 add 600 money.
            GameManager.me.money += count* ski[x].level;
            x++;
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);

    }

    public void Men()
    {
        // The button is enabled only with at least one point left and a selected entry below level
        // 5.
        if (poin>=1 && ski[select].level<5)
        {
            bt.interactable = true;
        } else
        {
            bt.interactable = false;
        }
    }

    void Update()
    {

    }
}
