/*
 * Shop button for one upgrade slot, iam. refresh prices it from evo.me's purchase counts, buy and
 * buy_lvl deduct the price and increase the count, and LateUpdate enables the button only while
 * the matching currency covers the price. Type 0 pays in fire and type 1 in gem, while lvl chooses
 * whether cost_lvl or cost_buy is used.
 */
using UnityEngine;
using UnityEngine.UI;



public class Txtevo : MonoBehaviour {
	
	public Text txt;
	public string str;
	public float cost;

	public float base_cost=100;

	public int type;

	public Button bb;
	
	public int iam;

	public bool lvl;
	public Text txt_lvl;

	public bool oeuf=false;
	public bool dino=false;
	
	public GameManager Gm;


	public bool Perso;
	public bool Cars;
	public bool Weapon;

	public Txt_Help_gui txthelp;
	
	void OnEnable()
	{
		Gm=Resources.Load("GameManger") as GameManager;
		
		if(evo.me!=null)
		{
			refresh();
		}
		

	}
	
	// Use this for initialization
	void Start () 
	{
		txt=this.GetComponentInChildren<Text>();
		bb=this.GetComponentInChildren<Button>();
			
		if(GameManager.me.police!=null)
		{
			txt.font=GameManager.me.police;
		}
	}
	
	public void refresh()
	{
		
		
		Debug.Log("refresh");
		if(lvl==false)
		{
			if(type==0)
			{
				// The type 0 price grows by 30% of base_cost per purchase: with base_cost 100 and
				// 2 purchases, 100 + 2 × 30 = 160. Type 1 uses the count itself as the price.
				cost=base_cost + evo.me.cost_buy[iam]*(base_cost*0.3f);
			}
			else if(type==1)
			{
				cost=evo.me.cost_buy[iam];
			}
		}
		else
		{
			if(type==0)
			{
				cost=base_cost + evo.me.cost_lvl[iam]*(base_cost*0.3f);
			}
			else if(type==1)
			{
				cost=evo.me.cost_lvl[iam];
			}
		}


		// The level label shows the same count that the price is based on.
		if(lvl==false)
		{
			if(txt_lvl!=null)
				txt_lvl.text="lvl:"+evo.me.cost_buy[iam];
		}
		else
		{
			if(txt_lvl!=null)
				txt_lvl.text="lvl:"+evo.me.cost_lvl[iam];
		}

		if(txt!=null)
		{
			txt.text=((int)cost).ToString();
		}
	}

	/// <summary>
	/// There is no balance check here; the button's interactable state set in LateUpdate is what
	/// keeps purchases within funds.
	/// </summary>
	public void buy()
	{
		if(type==0)
		{
			evo.me.fire-=(int)cost;
			evo.me.cost_buy[iam]++;
		}
		else if(type==1)
		{
			evo.me.gem-=(int)cost;
			evo.me.cost_buy[iam]++;
		}
		refresh();
	}

	public void buy_lvl()
	{
		if(type==0)
		{
			evo.me.fire-=cost;
			evo.me.cost_lvl[iam]++;
		}
		else if(type==1)
		{
			evo.me.gem-=(int)cost;
			evo.me.cost_lvl[iam]++;
		}
		refresh();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		
	
		if(type==0)
		{
			if(evo.me.fire>=cost)
			{
				bb.interactable=true;
			}
			else
			{	
				bb.interactable=false;
			}
		}
		else if(type==1)
		{
			if(evo.me.gem>=cost)
			{
				bb.interactable=true;
			}
			else
			{	
				bb.interactable=false;
			}
			
		}

		txt.text=((int)cost).ToString();


		// For egg slots the button is also disabled at 50 eggs or more.
		if(oeuf)
		{
					if(evo.me.count_oeuf>=50)
					{
						bb.interactable=false;
					}
					
		}
		
	}
}
