/*
 * Runs a turn-based card duel between the player and a bot. Mana1 and vie1 hold the player's mana
 * and lives, and Mana2 and vie2 hold the bot's. Start deals three cards to each side and then
 * opens can_play. A click on an affordable hand card moves it into the attack slot and calls
 * start_atk, which sends a random bot card into battle and starts fight. fight scores the round,
 * compares attack values, hands out life loss and mana, refills cards and finally reopens
 * can_play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Heartstone : MonoBehaviour {
	public int Mana1, Mana2;
	public int vie1, vie2;
	/// <summary>
	/// can_play gates click; it is cleared while a fight resolves and set again only at the end of
	/// fight or Start.
	/// </summary>
	public bool can_play=false, you_play;
	public GameObject pos_bot, pos_player;
	public GameObject atk_bot, atk_player;
	public AudioSource audio_atk, audio_atk_bis,audio_final,audio_start;
	public GameObject sfx_bot, sfx_player;
	public Transform sfx_bot_pos, sfx_player_pos;
	public AudioSource audio_click;
	public GroupUi Mana_player;
	public Text txt_life_player, txt_life_bot;
	/// <summary>
	/// Set in Awake, so other scripts and click reach a single instance; the last Awake to run
	/// wins.
	/// </summary>
	public static Heartstone me { get; private set; }

	void Awake()
	{
		me = this;
	}
	public void start_atk(){
		can_play = false;
		Debug.Log ("start_atk");
		Item[] cards=pos_bot.GetComponentsInChildren<Item> ();
		int ind = Random.Range (0, cards.Length);
		cards [ind].transform.SetParent (atk_bot.transform);
		cards[ind].transform.position = Vector3.zero;
		Canvas.ForceUpdateCanvases();
		invo.me.refresh ();
		StartCoroutine ("fight");
	}
	public IEnumerator fight(){
		yield return new WaitForSeconds (0);
		Item bot_item=atk_bot.GetComponentInChildren<Item>();
		Item player_item=atk_player.GetComponentInChildren<Item>();
		Loot bot=atk_bot.GetComponentInChildren<Loot>();
		Loot player=atk_player.GetComponentInChildren<Loot>();
		// Score grows by both cards' atk plus mtk before they are compared, e.g. 3+5+0+1 adds 9.
		easy.me.score += (int)(player.atk+bot.atk+player.mtk+bot.mtk);
		yield return new WaitForSeconds (0.5f);
		Instantiate (sfx_bot, sfx_bot_pos.position, Quaternion.identity);
		audio_atk.Play ();
		yield return new WaitForSeconds (0.05f);
		Instantiate (sfx_player, sfx_player_pos.position, Quaternion.identity);
		audio_atk_bis.Play ();
		// Tie: both cards are destroyed after 1s, both sides redraw at 1.5s, and each side gains 2
		// mana, clamped to 1..6.
		if (bot.atk == player.atk) {
			Destroy (bot_item.gameObject,1f);
			Destroy (player_item.gameObject,1f);
			Invoke ("Create_Start", 1.5f);
			Invoke ("create_bot", 1.5f);
			Mana1 = Mathf.Clamp (Mana1 + 1, 1, 6);
			Mana1 = Mathf.Clamp (Mana1 + 1, 1, 6);
			Mana2 = Mathf.Clamp (Mana2 + 1, 1, 6);
			Mana2 = Mathf.Clamp (Mana2 + 1, 1, 6);
		} else if (bot.atk > player.atk) {
			Mana1=Mathf.Clamp(Mana1+1,1,6);
			Mana1=Mathf.Clamp(Mana1+1,1,6);
			bot_item.transform.SetParent (pos_bot.transform);
			bot_item.transform.position = Vector3.zero;
			bot_item.loot.atk=Mathf.Clamp(bot_item.loot.atk-player.atk,0,1000000000000f);
			bot_item.refresh ();
			Destroy (player_item.gameObject,1f);
			Invoke ("Create_Start", 1.5f);
			vie1--;
		} else if (bot.atk < player.atk) {
			player_item.transform.SetParent (pos_player.transform);
			player_item.transform.position = Vector3.zero;
			player_item.loot.atk=Mathf.Clamp(player_item.loot.atk-bot.atk,0,1000000000000f);
			player_item.gem=(int)Mathf.Clamp (player_item.gem - 2, 1, 1000000000000f);
			player_item.Group.change (player_item.gem);
			player_item.refresh ();
			vie2--;
			Destroy (bot_item.gameObject,1f);
			Invoke ("create_bot", 1.5f);
			Mana2=Mathf.Clamp(Mana2+1,1,6);
			Mana2=Mathf.Clamp(Mana2+1,1,6);
		}
		check_in_life ();
		// Every round also adds 1 mana per side, so a tie gives +3 each, capped at 6.
		Mana1=Mathf.Clamp(Mana1+1,1,6);
		Mana2=Mathf.Clamp(Mana2+1,1,6);
		Mana_player.change (Mana1);
		yield return new WaitForSeconds (0.5f);
		invo.me.refresh ();

		audio_final.Play ();
		yield return new WaitForSeconds (1);
		can_play = true;
	}

	/// <summary>
	/// Both checks are independent, so both finish calls run if both lives reach zero together.
	/// </summary>
	public void check_in_life(){
		if (vie1 == 0) {
			easy.me.finish ("player dead");
		}
		if (vie2 == 0) {
			easy.me.youwin = true;
			easy.me.finish ("player win");

		}
	}
	/// <summary>
	/// Trades one life for one mana unless mana is already 6; the life check runs either way.
	/// </summary>
	public void Convert_Mana(){
		if (Mana1 != 6) {
			audio_final.Play ();
			Mana1++;
			vie1--;
			Mana_player.change (Mana1);
		}
		check_in_life ();
	}
	public void click(Item t){
		// The card must sit in the player's drop zone, play must be open, and its gem cost must
		// not exceed current mana.
		if (t.drop == pos_player.GetComponent<DropZone> () && can_play && t.gem<=Mana1) {
			t.transform.SetParent (atk_player.transform);
			t.transform.position = Vector3.zero;
			// fight yields before its first step, so the deduction below (5-3 leaves 2) happens
			// first.
			me.start_atk ();
			Mana1=Mathf.Clamp(Mana1-t.gem,0,6);
			Mana_player.change (Mana1);
			audio_click.Play ();
			can_play = false;
			Canvas.ForceUpdateCanvases();
			invo.me.refresh ();
		}

	}
	/// <summary>
	/// Play opens at 1.3s: three cards per side are dealt at 1.2s, and the screen refreshes every
	/// 0.1s.
	/// </summary>
	IEnumerator Start(){
		Mana_player.change (Mana1);
		easy.me.score = 1;
		InvokeRepeating ("re", 0.1f, 0.1f);
		yield return new WaitForSeconds (0.2f);
		pos_player.SetActive (true);
		Invoke ("Create_Start", 1);
		Invoke ("Create_Start", 1);
		Invoke ("Create_Start", 1);
		Invoke ("create_bot", 1);
		Invoke ("create_bot", 1);
		Invoke ("create_bot", 1);
		yield return new WaitForSeconds (1.1f);
		can_play = true;

	}
	public void re(){
		Canvas.ForceUpdateCanvases ();
		invo.me.refresh ();
	}
	public void Create_Start(){
		if (GameManager.me.item_bag.Count>=100) {
			Debug.Log ("invotory is full");
			return;
		}
	invo.me.ilvl = GameManager.me.ilvl;
	List<int> select=new List<int>();
	for(int i=0;i<invo.me.ibool.Count;i++){
		if(invo.me.ibool[i]==true){
			select.Add(i);
		}
	}
		// Chooses among the last 30 positions, e.g. Count 50 gives 20..49, and Count 10 gives
		// -20..9, clamped to 0..9.
		int ind = Random.Range (select.Count-30, select.Count);
		ind = Mathf.Clamp (ind, 0, select.Count);

	List<int> index=new List<int>();
	index.Add(select.Count != 0 ? select[ind] : ind);
	invo.me.Create_card (index,invo.me.zone_hand.transform,invo.me.carte,invo.bigtype.gem);
		Canvas.ForceUpdateCanvases();
		invo.me.refresh ();
	}
	public void create_bot(){
		List<int> index=new List<int>();
		// Chooses the bot card near the item level, e.g. ilvl 40 gives 25..54 before clamping to
		// 0..all.Count - 1.
		int ind = Random.Range (invo.me.ilvl - 15, invo.me.ilvl + 15);
		ind = Mathf.Clamp (ind, 0, invo.me.all.Count - 1);
		index.Add(ind);

		invo.me.Create_card (index,pos_bot.transform,invo.me.carte,invo.bigtype.gem);
		invo.me.refresh ();
		Canvas.ForceUpdateCanvases();
		invo.me.refresh ();
	}
	void Update(){
		txt_life_player.text = vie1.ToString ();
		txt_life_bot.text = vie2.ToString ();
	}

}
