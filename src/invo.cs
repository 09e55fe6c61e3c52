/*
 * A singleton inventory screen that moves integer item ids between saved lists and card objects in
 * drop zones, and back again. On start it loads the per-type id lists with ES2, picks the prefab
 * catalogue that matches Base_Type and renumbers each prefab's Loot id to its sorted position.
 * TryOpen pulls money and pending loot from GameManager.me and builds hand cards from the saved
 * lists. Crafting places two cards in craft2 and craft3 and previews a result card whose id is the
 * sum of theirs. tryquit reads every card back into id lists, writes them to GameManager.me and to
 * ES2, and hides the panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class invo : MonoBehaviour {
	[SerializeField]
	public enum imake {
		sacs = 0,
		shop = 1,
		craft = 2,
		stuff = 3,
		skill = 4,
		dez = 5
	}

	public imake make;

	[SerializeField]
	public enum bigtype {
		gem = 0,
		food = 1,
		skill = 2
	}

	[SerializeField]
	public enum rare {
		Noobs = 0,
		Commun = 1,
		Rare = 2,
		Epic = 3,
		Legendary = 4,
		Star = 5
	}

	[HeaderAttribute("Base")]
	public bigtype Base_Type;

	/// <summary>
	/// Type passed to Create_card for the preview card that check_for_craft builds.
	/// </summary>
	public bigtype craft_typ;

	public bigtype dezen_typ;

	public bool auto_open;

	public bool shop_open;

	public bool stuff_always_open;

	public bool Shop_bool;

	/// <summary>
	/// Copied from GameManager.me.gemme when opening, shown every frame, and written back truncated
	/// to int in tryquit.
	/// </summary>
	public float money;

	public int gem;

	public UnityEngine.UI.Text txt_money;

	[HeaderAttribute("Item")]
	public bool draw_cost;

	public bool draw_gem;

	public GameObject carte;

	public Color[] color;

	/// <summary>
	/// Set in Start to one of the catalogues, then re-sorted; drop, shop and craft ids are clamped
	/// to its index range.
	/// </summary>
	public List<GameObject> all;

	/// <summary>
	/// Flags saved with ES2; Special_shop only picks indices whose flag is false.
	/// </summary>
	public List<bool> ibool;

	public List<GameObject> all_gem;

	public List<GameObject> all_food;

	public List<GameObject> all_skill;

	/// <summary>
	/// In TryOpen this is set to the GameManager list itself, not a copy, so igot.Clear in tryquit
	/// also empties that GameManager list.
	/// </summary>
	public List<int> igot;

	/// <summary>
	/// The per-type id lists are loaded and saved with ES2, rebuilt by tryquit from the cards, and
	/// turned into hand cards by TryOpen.
	/// </summary>
	public List<int> igot_gem;

	public List<int> igot_food;

	public List<int> igot_skill;

	public List<DropZone> forcraft;

	[HeaderAttribute("----Craft-----")]
	public DropZone craft3;

	public DropZone craft2;

	public DropZone result;

	/// <summary>
	/// The last card made by Create_card; check_for_craft reads it right after the call to find the
	/// card it just made.
	/// </summary>
	public GameObject Lastcraft;

	/// <summary>
	/// Preview card in the result slot; Update enables Bouton_Craft only while this is non-null.
	/// </summary>
	public GameObject crafted;

	public DropZone zone_hand;

	public DropZone zone_stuff;

	public DropZone zone_shop;

	public DropZone[] zone_all;

	public List<Sprite> type;

	[HeaderAttribute("-----Menu-----")]
	public GameObject pstuff;

	public GameObject pcraft;

	public GameObject pshop;

	public GameObject ploot;

	public GameObject mstuff;

	public GameObject mcraft;

	public GameObject mshop;

	public GameObject mloot;

	[HeaderAttribute("-----Other-----")]
	public List<GameObject> menu;

	public List<Item> all_item;

	public Canvas cc;

	public GameObject minfo;

	public UnityEngine.UI.Text txt_info;

	/// <summary>
	/// Set in Awake, so it is ready before the Start methods of objects in the loaded scene run.
	/// </summary>
	public static invo me {
		get;
		private set;
	}

	[HeaderAttribute("-----Stuff-----")]
	public float atk;

	public float def;

	public float mtk;

	public int ilvl;

	public Vector2 fake_occlusion;

	[HeaderAttribute("-----Audio-----")]
	public AudioSource son_drop;

	public AudioSource son_craft;

	public AudioSource son_change_menu;

	public AudioSource son_buy;

	public AudioSource son_sell;

	[HeaderAttribute("----OPTION-----")]
	public bool Boost_ilvl_On_Craft;

	/// <summary>
	/// When true, a drop also puts a card straight into the hand.
	/// </summary>
	public bool Loot_Direct;

	public List<GameObject> reord;

	public bool can_sell = true;

	public GameObject Panel_loot;

	public GameObject[] Panel_base_menu;

	public GameObject[] Panel_all_menu;

	public bool Return_menu_ontryquit;

	/// <summary>
	/// Request set by TryCraft when a matching pair is found; craft_finish hands the result to it
	/// instead of to the hand.
	/// </summary>
	public Iwant iwant;

	public GameObject mdez;

	public Button Bouton_Craft;

	private void Awake() {
		invo.me = this;
	}

	private System.Collections.IEnumerator Start() {
		// Loads the saved lists first, then waits 0.1 s before the catalogues are sorted and shop
		// cards are built from them.
		Load();
		yield return new WaitForSeconds(0.1f);
		if (Base_Type == bigtype.gem) {
			all = all_gem;
		}
		else if (Base_Type == bigtype.food) {
			all = all_food;
		}
		else if (Base_Type == bigtype.skill) {
			all = all_skill;
		}

		// Sorts by the current Loot id, then overwrites iam and id with the position, so ids 3, 7,
		// 12 become 0, 1, 2. The change is made on the shared prefab objects, so the re-sort of
		// all_gem or all_food below finds them already numbered.
		all = all.OrderBy(x => x.GetComponent<Loot>().id).Select(x => x).ToList();
		for (int i = 0; i < all.Count; i++) {
			all[i].GetComponent<Loot>().iam = i;
			all[i].GetComponent<Loot>().id = i;
		}

		all_food = all_food.OrderBy(x => x.GetComponent<Loot>().id).Select(x => x).ToList();
		for (int i = 0; i < all_food.Count; i++) {
			all_food[i].GetComponent<Loot>().iam = i;
			all_food[i].GetComponent<Loot>().id = i;
		}


		all_gem = all_gem.OrderBy(x => x.GetComponent<Loot>().id).Select(x => x).ToList();
		for (int i = 0; i < all_gem.Count; i++) {
			all_gem[i].GetComponent<Loot>().iam = i;
			all_gem[i].GetComponent<Loot>().id = i;
		}

		// Each Special_shop call adds one shop card, so four cards here.
		if (Shop_bool == true) {
			money = GameManager.me.gemme;
			Special_shop();
			Special_shop();
			Special_shop();
			Special_shop();
		}

		if (auto_open == true) {
			TryOpen();
		}
	}

	public void Special_shop() {
		// Needs at least one false entry in ibool. Collection stops once 51 free indices are
		// gathered, so only the first ones can be offered.
		List<int> free = new List<int>();
		for (int i = 0; i < ibool.Count; i++) {
			if (ibool[i] == false) {
				free.Add(i);
			}

			if (free.Count > 50) {
				break;
			}
		}

		List<int> ids = new List<int>();
		ids.Add(free[UnityEngine.Random.Range(0, free.Count)]);
		Create_card(ids, pshop.transform, carte, Base_Type);
	}

	/// <summary>
	/// Does nothing once GameManager.me.item_bag holds 100 ids.
	/// </summary>
	public void drop_loot() {
		if (GameManager.me.item_bag.Count >= 100) {
			Debug.Log("invotory is full");
			return;
		}

		ilvl = GameManager.me.ilvl;
		// The integer Random.Range excludes its upper bound: ilvl 25 gives 15..34, and ilvl 3
		// gives -7..12, whose negatives clamp to 0.
		int loot_me = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
		loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, all.Count - 1);

		GameManager.me.item_bag.Add(loot_me);
		// Started by name so the coroutine can be stopped by name; it shows the loot popup for 1.5
		// s.
		StartCoroutine("Create_Loot", loot_me);
		if (Loot_Direct == true) {
			igot.Add(loot_me);
			List<int> ids = new List<int>();
			ids.Add(loot_me);
			Create_card(ids, zone_hand.transform, carte, Base_Type);
		}
	}


	/// <summary>
	/// Unlike drop_loot, this adds nothing to item_bag and shows no popup; with Loot_Direct off it
	/// only does the capacity check.
	/// </summary>
	public void drop_this_loot(int iam) {
		if (GameManager.me.item_bag.Count >= 100) {
			Debug.Log("invotory is full");
			return;
		}

		if (Loot_Direct == true) {
			igot.Add(iam);
			List<int> ids = new List<int>();
			ids.Add(iam);
			Create_card(ids, zone_hand.transform, carte, Base_Type);
		}
	}


	/// <summary>
	/// Shows a card with only its image on Panel_loot, then destroys it and hides the panel after
	/// 1.5 s.
	/// </summary>
	public System.Collections.IEnumerator Create_Loot(int iam) {
		Debug.Log("Create Loot " + iam);
		Panel_loot.SetActive(true);
		GameObject obj = Instantiate(carte, transform.position, Quaternion.identity);
		obj.transform.SetParent(Panel_loot.transform);
		GameObject objitem = Instantiate(all[iam], transform.position, Quaternion.identity);
		objitem.transform.SetParent(obj.transform);
		obj.GetComponent<Item>().loot = objitem.GetComponent<Loot>();

		obj.GetComponent<Item>().only_img = true;
		obj.SetActive(true);

		yield return new WaitForSeconds(1.5f);
		Destroy(obj);
		Panel_loot.SetActive(false);
	}

	public void TryOpen() {
		Debug.Log("TryOpen");
		money = GameManager.me.gemme;
		foreach (GameObject obj in Panel_base_menu) {
			obj.SetActive(true);
		}

		// Plays out pending drops before igot is reassigned, so each dropped id reaches
		// GameManager.me.item_bag through drop_loot.
		for (int i = 0; i < GameManager.me.fakeloot; i++) {
			drop_loot();
		}

		GameManager.me.fakeloot = 0;

		if (Base_Type == bigtype.gem) {
			igot = GameManager.me.item_bag;
		}
		else if (Base_Type == bigtype.food) {
			igot = GameManager.me.igot_food;
		}
		else if (Base_Type == bigtype.skill) {
			igot = GameManager.me.igot_skill;
		}

		Debug.Log(" " + gameObject.GetComponent<RectTransform>().anchoredPosition3D);

		// The hand is rebuilt from the three saved per-type lists, not from igot.
		Create_card(igot_food, zone_hand.transform, carte, bigtype.food);
		Create_card(igot_gem, zone_hand.transform, carte, bigtype.gem);
		Create_card(igot_skill, zone_hand.transform, carte, bigtype.skill);


		if (make == imake.shop) {
			Open_shop();
		}

		if (stuff_always_open == true) {
			mstuff.SetActive(true);
		}

		if (shop_open == true) {
			Add_Item_Shop();
		}

		Canvas.ForceUpdateCanvases();
	}


	public void Add_Item_Shop() {
		List<int> sh = new List<int>();
		sh.Clear();

		// Refreshing first makes zone_shop.igot.Count reflect the cards currently in the shop for
		// the cap checks below.
		zone_shop.refresh();
		ilvl = GameManager.me.ilvl;

		if (Base_Type == bigtype.gem) {
			int loot_me = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, all.Count - 1);
			// Each of the four gem picks is added only while the shop holds 5 cards or fewer.
			if (zone_shop.igot.Count <= 5) {
				sh.Add(loot_me);
			}

			loot_me = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, all.Count - 1);
			if (zone_shop.igot.Count <= 5) {
				sh.Add(loot_me);
			}

			loot_me = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, all.Count - 1);
			if (zone_shop.igot.Count <= 5) {
				sh.Add(loot_me);
			}

			loot_me = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, all.Count - 1);
			if (zone_shop.igot.Count <= 5) {
				sh.Add(loot_me);
			}
		}
		else if (Base_Type == bigtype.food) {
			// Food adds three ids with no cap on the shop size.
			int loot2 = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot2 = UnityEngine.Mathf.Clamp(loot2, 0, all.Count - 1);
			sh.Add(loot2);

			loot2 = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot2 = UnityEngine.Mathf.Clamp(loot2, 0, all.Count - 1);
			sh.Add(loot2);

			loot2 = UnityEngine.Random.Range(ilvl - 10, ilvl + 10);
			loot2 = UnityEngine.Mathf.Clamp(loot2, 0, all.Count - 1);
			sh.Add(loot2);
		}
		else if (Base_Type == bigtype.skill) {
			// Skill picks one of ids 0..49 not already held as a card in the hand, the stuff zone
			// or the shop; the same lookup runs three times.
			List<int> d = new List<int>();
			List<int> free = new List<int>();
			foreach (Item it in zone_hand.igot) {
				d.Add(it.iam);
			}

			foreach (Item it in zone_stuff.igot) {
				d.Add(it.iam);
			}

			foreach (Item it in pshop.GetComponent<DropZone>().igot) {
				d.Add(it.iam);
			}


			for (int i = 0; i < 50; i++) {
				if (d.Contains(i) == false) {
					free.Add(i);
				}
			}

			if (free.Count != 0) {
				int loot22 = free[UnityEngine.Random.Range(0, free.Count)];
				sh.Add(loot22);
			}

			d.Clear();
			free.Clear();

			d = new List<int>();
			free = new List<int>();
			foreach (Item it in zone_hand.igot) {
				d.Add(it.iam);
			}

			foreach (Item it in zone_stuff.igot) {
				d.Add(it.iam);
			}

			foreach (Item it in pshop.GetComponent<DropZone>().igot) {
				d.Add(it.iam);
			}


			for (int i = 0; i < 50; i++) {
				if (d.Contains(i) == false) {
					free.Add(i);
				}
			}

			if (free.Count != 0) {
				int loot22 = free[UnityEngine.Random.Range(0, free.Count)];
				sh.Add(loot22);
			}

			d.Clear();
			free.Clear();

			d = new List<int>();
			free = new List<int>();
			foreach (Item it in zone_hand.igot) {
				d.Add(it.iam);
			}

			foreach (Item it in zone_stuff.igot) {
				d.Add(it.iam);
			}

			foreach (Item it in pshop.GetComponent<DropZone>().igot) {
				d.Add(it.iam);
			}


			for (int i = 0; i < 50; i++) {
				if (d.Contains(i) == false) {
					free.Add(i);
				}
			}

			if (free.Count != 0) {
				int loot22 = free[UnityEngine.Random.Range(0, free.Count)];
				sh.Add(loot22);
			}
		}

		foreach (int i in sh) {
			Debug.Log("item" + i);
		}

		Create_card(sh, pshop.transform, carte, Base_Type);
		Canvas.ForceUpdateCanvases();
	}

	public void refresh() {
		// Child DropZones refresh before Items, then every RectTransform layout is rebuilt and the
		// canvases are updated.
		if (gameObject.GetComponentsInChildren<DropZone>().Length != 0) {
			foreach (DropZone d in gameObject.GetComponentsInChildren<DropZone>()) {
				d.refresh();
			}
		}

		if (gameObject.GetComponentsInChildren<Item>().Length != 0) {
			foreach (Item i in gameObject.GetComponentsInChildren<Item>()) {
				i.refresh();
			}
		}

		foreach (RectTransform rt in gameObject.GetComponentsInChildren<RectTransform>()) {
			LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
		}

		Canvas.ForceUpdateCanvases();
	}

	public void tryquit() {
		// All panels are activated first because GetComponentsInChildren skips inactive objects by
		// default, and cards under hidden panels would be lost from the save.
		foreach (GameObject obj in Panel_base_menu) {
			obj.SetActive(true);
		}

		foreach (GameObject obj in Panel_all_menu) {
			obj.SetActive(true);
		}

		zone_hand.igot = zone_hand.GetComponentsInChildren<Item>().ToList();
		zone_stuff.igot = zone_stuff.GetComponentsInChildren<Item>().ToList();
		craft2.igot = craft2.GetComponentsInChildren<Item>().ToList();
		craft3.igot = craft3.GetComponentsInChildren<Item>().ToList();

		igot.Clear();
		List<Item> in_craft = new List<Item>();
		// Cards from the hand, the stuff zone and both craft slots are merged into zone_hand.igot;
		// a card in result is not counted.
		zone_hand.igot.AddRange(zone_stuff.igot);
		in_craft.AddRange(craft2.igot);
		in_craft.AddRange(craft3.igot);
		zone_hand.igot.AddRange(in_craft);

		igot_food.Clear();
		igot_gem.Clear();
		igot_skill.Clear();
		foreach (Item it in zone_hand.igot) {
			if (it.typ == bigtype.food) {
				igot_food.Add(it.loot.id);
			}

			if (it.typ == bigtype.gem) {
				igot_gem.Add(it.loot.id);
			}

			if (it.typ == bigtype.skill) {
				igot_skill.Add(it.loot.id);
			}

			// igot keeps only the ids whose type matches Base_Type, while the three per-type lists
			// keep every card.
			if (it.typ == Base_Type) {
				igot.Add(it.loot.id);
			}
		}

		foreach (int i in igot) {
			Debug.Log("SAVE item " + i);
		}

		if (Base_Type == bigtype.gem) {
			GameManager.me.item_bag = igot;

			// Pads item_stuff with -1 until it holds four entries, from at most four adds;
			// Create_card skips -1 ids as empty slots.
			if (GameManager.me.item_stuff.Count != 4) {
				GameManager.me.item_stuff.Add(-1);
			}

			if (GameManager.me.item_stuff.Count != 4) {
				GameManager.me.item_stuff.Add(-1);
			}

			if (GameManager.me.item_stuff.Count != 4) {
				GameManager.me.item_stuff.Add(-1);
			}

			if (GameManager.me.item_stuff.Count != 4) {
				GameManager.me.item_stuff.Add(-1);
			}
		}
		else if (Base_Type == bigtype.food) {
			GameManager.me.igot_now_food = igot;
		}
		else if (Base_Type == bigtype.skill) {
			GameManager.me.igot_skill = igot;
		}

		GameManager.me.gemme = (int)money;
		GameManager.me.atk = atk;
		GameManager.me.def = def;
		GameManager.me.mtk = mtk;

		// Started by name on GameManager; the ES2 Save below runs after the panels are hidden.
		GameManager.me.StartCoroutine("saveProgress");
		foreach (GameObject obj in Panel_base_menu) {
			obj.SetActive(false);
		}

		foreach (GameObject obj in Panel_all_menu) {
			obj.SetActive(false);
		}

		Save();
		Debug.Log("End ");
		if (Return_menu_ontryquit == true) {
			Return_Menu();
		}
	}

	public void Return_Menu() {
		// Reads each zone's cards from its children before destroying them, then the Menu scene is
		// loaded.
		foreach (DropZone obj in zone_all) {
			obj.igot = obj.GetComponentsInChildren<Item>().ToList();
			Debug.Log(obj.name + "item." + obj.igot.Count);
			foreach (Item it in obj.igot) {
				Destroy(it.gameObject);
			}
		}

		GameManager.me.adz_cycle();
		if (easy.me != null) {
			easy.me.invo_quit();
		}

		SceneManager.LoadScene("Menu");
	}


	public void TryCraft(Iwant w) {
		// The preview icon always comes from all_food at index w.need, whatever Base_Type is.
		result.GetComponent<Image>().sprite = all_food[w.need].GetComponent<Loot>().icon;
		Debug.Log("W" + w.need);

		// mask_all clears iwant and returns the craft inputs to the hand, so iwant is set again
		// below only when a pair is found.
		mask_all();
		Open_craft();
		zone_hand.refresh();
		List<int> havelevels = new List<int>();
		List<Item> item = new List<Item>();
		foreach (Item it in zone_hand.igot) {
			if (it.typ == bigtype.gem) {
				havelevels.Add(it.loot.iam);
				item.Add(it);
			}
		}

		List<Item> pair = new List<Item>();
		int nbleft = havelevels.Count;
		// The break only leaves the inner loop, so several pairs can be added. With need 7 and
		// levels [3,4,5], pair gets 3,4 and then 4,3; only the first two are used.
		for (int i = 0; i < nbleft; i++) {
			for (int j = 0; j < nbleft; j++) {
				if (i != j) {
					if ((w.need) == ((havelevels[i]) + (havelevels[j]))) {
						pair.Add(item[i]);
						pair.Add(item[j]);
						break;
					}
				}
			}
		}

		if (pair.Count != 0) {
			pair[0].gameObject.transform.position = craft2.transform.position;
			pair[0].gameObject.transform.SetParent(craft2.transform);
			pair[1].gameObject.transform.position = craft3.transform.position;
			pair[1].gameObject.transform.SetParent(craft3.transform);
			iwant = w;
			Debug.Log("J AI UNE SOLUTION ");
		}

		check_for_craft();
	}

	public void remove_craft() {
		// Refreshes both slots so igot matches their children before their first cards are moved
		// back to the hand.
		craft2.refresh();
		craft3.refresh();
		if (craft2.igot.Count != 0) {
			craft2.igot[0].transform.position = zone_hand.transform.position;
			craft2.igot[0].transform.SetParent(zone_hand.transform);
		}

		if (craft3.igot.Count != 0) {
			craft3.igot[0].transform.position = zone_hand.transform.position;
			craft3.igot[0].transform.SetParent(zone_hand.transform);
		}
	}

	public void mask_all() {
		iwant = null;

		remove_craft();
		make = imake.sacs;
		foreach (GameObject obj in menu) {
			obj.SetActive(false);
		}
	}

	public List<GameObject> get_typ(bigtype typ) {
		if (typ == bigtype.food) {
			return all_food;
		}

		if (bigtype.gem == typ) {
			return all_gem;
		}

		if (typ == bigtype.skill) {
			return all_skill;
		}


		// Only reached for a value outside the three named enum members.
		return all_gem;
	}


	public void Create_card(List<int> ids, Transform where, GameObject cart, bigtype typ) {
		for (int i = 0; i < ids.Count; i++) {
			// -1 marks an empty slot, such as the padding tryquit adds to item_stuff.
			if (ids[i] == -1) {
				// pass
			}
			else {
				Debug.Log(where.name + "Create_card" + ids[i]);
				GameObject card = Instantiate(cart, transform.position, Quaternion.identity);
				card.transform.SetParent(where);
				card.GetComponent<Item>().typ = typ;
				List<GameObject> prefabs = get_typ(typ);
				// The id wraps around the catalogue instead of going out of range: id 23 with 20
				// prefabs uses prefab 3, and the card name keeps 23.
				int lvl = ids[i] % prefabs.Count;
				var prefab = prefabs[lvl];
				GameObject obj = Instantiate(prefab, transform.position, Quaternion.identity);
				obj.transform.SetParent(card.transform);
				card.GetComponent<Item>().loot = obj.GetComponent<Loot>();
				card.name = ids[i] + prefab.name;
				card.SetActive(true);
				// where must carry a DropZone, because its result_craft is read here.
				card.GetComponent<Item>().result_craft = where.GetComponent<DropZone>().result_craft;
				Lastcraft = card;


				// Adds the stats when cards are spawned into stuff, but refresh_power replaces
				// these totals every frame while the zone is active.
				if (where == zone_stuff.transform) {
					atk += card.GetComponent<Item>().loot.atk;
					def += card.GetComponent<Item>().loot.def;
					mtk += card.GetComponent<Item>().loot.mtk;
				}
			}
		}
	}

	public void Craft() {
	}


	public void Open_Hand() {
		Debug.Log("Open_Hand");
		ploot.SetActive(true);
	}

	public void Info2(string str) {
		minfo.SetActive(true);
		txt_info.text = string.Empty + str;
	}

	public void Open_craft() {
		son_change_menu.Play();
		// Works as a toggle: when the craft panel is already active it closes everything, and the
		// sound plays either way.
		if (mcraft.activeInHierarchy) {
			mask_all();
		}
		else {
			Debug.Log("Open_craft");
			mask_all();
			mcraft.SetActive(!mcraft.activeInHierarchy);
			make = imake.craft;

			if (stuff_always_open == true) {
				mstuff.SetActive(true);
			}

			ploot.SetActive(true);
		}
	}

	public void Open_stuff() {
		Debug.Log("Open_stuff");
		son_change_menu.Play();
		if (mstuff.activeInHierarchy) {
			mask_all();
		}
		else {
			mask_all();
			mstuff.SetActive(!mstuff.activeInHierarchy);
			make = imake.stuff;
			ploot.SetActive(true);
		}
	}

	public void Open_shop() {
		son_change_menu.Play();
		Debug.Log("Open_shop");
		// Not a toggle: each call adds more shop cards before the panels are reset.
		Add_Item_Shop();
		mask_all();
		make = imake.shop;
		mshop.SetActive(true);

		if (stuff_always_open == true) {
			mstuff.SetActive(true);
		}

		ploot.SetActive(true);
	}


	public void Open_Dez() {
		mask_all();
		Open_Hand();
		make = imake.dez;
		mdez.SetActive(true);
	}

	public void dez_item(Item it) {
		if (easy.me != null) {
			easy.me.score += UnityEngine.Random.Range(150, 300);
		}

		List<int> ids = new List<int>();
		// Makes two gem ids in it.iam-10 .. it.iam+9, clamped to 0..1000; Create_card then wraps
		// them by catalogue size.
		int loot_me = UnityEngine.Random.Range(it.iam - 10, it.iam + 10);
		loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, 1000);
		ids.Add(loot_me);
		loot_me = UnityEngine.Random.Range(it.iam - 10, it.iam + 10);
		loot_me = UnityEngine.Mathf.Clamp(loot_me, 0, 1000);
		ids.Add(loot_me);
		Create_card(ids, zone_hand.transform, carte, bigtype.gem);
		Destroy(it.gameObject);
		if (easy.me != null) {
			easy.me.scriptplayer.meca.SetBool("atk", true);
		}
	}

	public void Close_Bag() {
		Debug.Log("Close_Bag");
		// Deactivating this object also stops Update and the text refresh.
		gameObject.SetActive(false);
	}

	void OnApplicationQuit() {
	}

	public void Save() {
		ES2.Save(ibool, "ibool");
		ES2.Save(igot_gem, "igot_gem");
		ES2.Save(igot_food, "igot_food");
		ES2.Save(igot_skill, "igot_skill");
	}

	void Load() {
		// Only the ibool key is checked, since Save always writes all four keys together.
		if (!ES2.Exists("ibool")) {
			return;
		}

		ibool = ES2.LoadList<bool>("ibool");
		igot_gem = ES2.LoadList<int>("igot_gem");
		igot_food = ES2.LoadList<int>("igot_food");
		igot_skill = ES2.LoadList<int>("igot_skill");
	}


	public void global_change() {
		Debug.Log("global_change");
		son_drop.Play();
		if (make == imake.craft) {
			check_for_craft();
		}
	}

	public void check_for_craft() {
		Debug.Log("check_for_craft");
		// The old preview is destroyed on every check, so moving an input card rebuilds the
		// preview.
		if (crafted != null) {
			Destroy(crafted);
			crafted = null;
		}

		craft2.igot = craft2.GetComponentsInChildren<Item>().ToList();
		craft3.igot = craft3.GetComponentsInChildren<Item>().ToList();
		if (craft2.igot.Count == 0) {
			return;
		}

		if (craft3.igot.Count == 0) {
			return;
		}

		int craft2t = craft2.igot[0].loot.id;
		int craft3t = craft3.igot[0].loot.id;

		// Always true here, since crafted was cleared above.
		if (crafted == null) {
			son_craft.Play();
			List<int> ids = new List<int>();
			int level = UnityEngine.Mathf.Min(craft2t, craft3t);
			int level2 = UnityEngine.Mathf.Max(craft2t, craft3t);
			// The result id is the sum of the inputs: 3 and 5 give 8. When the sum equals an
			// input, as with 0 and 6, it is bumped by one and clamped, giving 7.
			int newone = level + level2;
			if (newone == craft2t || newone == craft3t) {
				newone = UnityEngine.Mathf.Clamp(newone + 1, 0, all.Count - 1);
			}

			ids.Add(newone);
			Create_card(ids, result.transform, carte, craft_typ);
			// Lastcraft is the card Create_card made just now for result.
			crafted = Lastcraft;
		}
	}

	public void Check_If_Iwant(Item it) {
		if (iwant != null) {
			// Money and gem each gain 1500..2999; the request is notified and then cleared, so it
			// pays out only once.
			money += UnityEngine.Random.Range(1500, 3000);
			gem += UnityEngine.Random.Range(1500, 3000);
			Sonman.me.play_sound(Sonnore.atk, transform.position);
			Destroy(it.gameObject);
			iwant.change();
			iwant = null;
		}
	}

	public void Desanchante() {
	}

	public void craft_finish() {
		Debug.Log("craft_finish");
		// Refreshes result first so igot reflects the card currently in the slot.
		result.refresh();
		if (result.igot.Count != 0) {
			if (easy.me != null) {
				easy.me.score += UnityEngine.Random.Range(150, 300);
			}


			if (iwant != null) {
				Check_If_Iwant(result.igot[0]);
			}
			else {
				result.igot[0].transform.SetParent(zone_hand.transform);
			}

			son_craft.Play();

			craft2.refresh();
			craft3.refresh();
			// Cleared before any later check so check_for_craft won't destroy the card that has
			// just been moved to the hand or given away.
			crafted = null;
			if (craft2.igot.Count != 0) {
				Destroy(craft2.igot[0].gameObject);
			}

			if (craft3.igot.Count != 0) {
				Destroy(craft3.igot[0].gameObject);
			}

			craft2.refresh();
			craft3.refresh();
			result.refresh();
			// With the option on, each finished craft raises the level that later drops and shop
			// picks center on.
			if (Boost_ilvl_On_Craft == true) {
				GameManager.me.ilvl++;
			}
		}
	}

	public void refresh_power() {
		// Totals are reset and summed from the cards now in the stuff zone, using the singleton
		// and not this instance.
		me.atk = 0;
		me.def = 0;
		me.mtk = 0;
		zone_stuff.igot = zone_stuff.GetComponentsInChildren<Item>().ToList();
		foreach (Item it in zone_stuff.igot) {
			if (it != null) {
				me.atk += it.loot.atk;
				me.def += it.loot.def;
				me.mtk += it.loot.mtk;
			}
		}
	}

	// Update is called once per frame
	void Update() {
		// The craft button works only while a preview card exists.
		if (Bouton_Craft != null) {
			if (crafted != null) {
				Bouton_Craft.enabled = true;
			}
			else {
				Bouton_Craft.enabled = false;
			}
		}

		txt_money.text = GameManager.me.txt_int(money);
		// Rewrites the info panel every frame, so the panel stays visible while Update runs.
		me.Info2("Atk: " + me.atk +
		         "     Def: " + me.def +
		         "     Pow: " + me.mtk);

		if (zone_stuff.isActiveAndEnabled) {
			refresh_power();
		}
	}
}
