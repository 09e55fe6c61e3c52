/*
 * Keeps a Text label showing a game value chosen by doo. Every 0.15 s, UpdateMe builds a string
 * from GameManager.me, easy.me or Menu.me and rewrites the label only when that string differs
 * from last. The text is wrapped in str_before and str_after and can be formatted through
 * GameManager.me.txt_int. With instantaner set, numeric changes roll toward the new value in steps
 * instead of jumping. In info mode, the shared easy.me.info message is cleared 0.75 s after it
 * becomes non-empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Txt_Help_gui : MonoBehaviour {
	public Do doo;
	public Text txt;
	public string str_before;
	public string str_after;
	public bool use_special_string;
	public bool use_convert_string_to_BAR;
	public bool instantaner;
	public int iam;
	/// <summary>
	/// Defaults to true, so the label stays visible after the run finishes unless this is cleared.
	/// </summary>
	public bool active_at_end = true;

	public string last;
	
	[SerializeField]
	public enum Do{
		nothing=0,
		basic,
		Money,
		best_score,
		cost_car,
		cost_perso,
		cost_weapon,
		score,
		score_distance,
		life,
		info,
		combo,
		time,
		name_perso,
		name_car,
		name_weapon,
		level_perso,
		level_car,
		level_weapon,
		perso_atk,
		perso_def,
		perso_speed,
		perso_nitro,
		car_atk,
		car_def,
		car_speed,
		car_nitro,
		weapon_atk,
		weapon_def,
		weapon_speed,
		weapon_nitro,
		ilvl,
		ggatk,
		ggdef,
		ggmatk,
		inlvl,
		gold_bonus,
		Gminfo,
		Gmconsol,
		dps,
		GmLife,
		Gemme,
		booslife,
		wood,
		food,
		iam_score
	}
	// Use this for initialization
	void Start () {
		txt = GetComponent<Text> ();

		
		if (GameManager.me.police != null) {
		}
		// The first refresh comes 0.15 s after Start, so the label keeps its editor text until
		// then.
		InvokeRepeating ("UpdateMe", 0.15f, 0.15f);
	}

	public void after()
	{
		// Clearing the shared message blanks every info-mode label on its next poll, not just this
		// one.
		easy.me.info = string.Empty;
	}
	
	void UpdateMe()
	{
		// temp starts empty, so modes that set nothing, such as nothing, basic, or life and boss
		// life with no script present, show an empty label.
		string temp = string.Empty;


		if ( easy.me != null ){
			if ( easy.me.isfinish ){
				gameObject.SetActive ( active_at_end );
			}
		}


		if (doo == Do.Money) {
			temp = GameManager.me.money.ToString();
		} else if (doo == Do.cost_car) {

			// The cost shows only for an item on Menu.me.page that is not owned; an owned item or
			// a zero cost gives empty text.
			if ( GameManager.me.car[Menu.me.page].igot == false){
				temp = Menu.me.Cost.ToString ();

				if ( Menu.me.Cost == 0 ){
					temp = string.Empty;
				}
			}else{
				temp = string.Empty;
			}
		} else if (doo == Do.cost_perso) {

			if ( GameManager.me.perso[Menu.me.page].igot == false){
				temp = Menu.me.Cost.ToString ();
				
				if ( Menu.me.Cost == 0 ){
					temp = string.Empty;
				}
			}else{
				temp = string.Empty;
			}
		} else if (doo == Do.cost_weapon) {
			
			if ( GameManager.me.weapon[Menu.me.page].igot == false){
				temp = Menu.me.Cost.ToString ();
				
				if ( Menu.me.Cost == 0 ){
					temp = string.Empty;
				}
			}else{
				temp = string.Empty;
			}
		} 
		else if (doo == Do.wood) {
			temp = GameManager.me.wood.ToString();
		} else if (doo == Do.food) {
			temp = GameManager.me.food.ToString();
		} else if (doo == Do.basic) {
			temp = string.Empty;
		} else if (doo == Do.score) {
			
			// A zero score shows as empty text rather than "0"; distance and combo below follow
			// the same rule.
			if (easy.me.score != 0) {
				temp = easy.me.score.ToString ();
			} else {
				temp = string.Empty;
			}
		} else if (doo == Do.score_distance) {
			
			if (easy.me.score_distance != 0) {
				temp = easy.me.score_distance.ToString ();
			} else {
				temp = string.Empty;
			}
		} else if (doo == Do.life) {
			if (easy.me.scriptplayer != null) {
				temp = easy.me.scriptplayer.life.ToString ();
			}
		} else if (doo == Do.combo) {
			if (easy.me.combo != 0) {
				temp = easy.me.combo.ToString ();
			} else {
				temp = string.Empty;
			}
		} else if (doo == Do.info) {
			if ( easy.me != null ) {
				temp = easy.me.info;

				if ( easy.me.info != string.Empty ){
					// This guard keeps a single pending clear, so repeated polls while the message
					// is up do not stack extra calls to after.
					if (!IsInvoking ("after")) {
						Invoke ("after", 0.75f);
					}
				}
			}
		} else if ( doo == Do.time ) {
			// Hour and minute are not zero-padded: five past nine shows as "9:5".
			temp = DateTime.Now.Hour.ToString()+":"+DateTime.Now.Minute.ToString();
		} else if ( doo == Do.name_perso ) {
			temp = GameManager.me.perso[GameManager.me.inperso].name;
		} else if ( doo == Do.name_car ) {
			temp = GameManager.me.car[GameManager.me.incar].name;
		} else if ( doo == Do.name_weapon ) {
			temp = GameManager.me.weapon[GameManager.me.inweapon].name;
		} else if (doo == Do.level_perso) {
			temp = GameManager.me.perso[GameManager.me.inperso].level.ToString();
		}
		else if ( doo == Do.ilvl ) {
			temp = GameManager.me.ilvl.ToString();
		}
		else if ( doo == Do.ggatk ) {
			temp = GameManager.me.atk.ToString();
		}
		else if ( doo == Do.ggdef ) {
			temp = GameManager.me.def.ToString();
		}
		else if ( doo == Do.ggmatk ) {
			temp = GameManager.me.mtk.ToString();
		}
		else if ( doo == Do.inlvl ) {
			temp = GameManager.me.inlevel.ToString();
		}

		else if ( doo == Do.GmLife ) {
			temp = GameManager.me.life.ToString();
		}
		
		else if ( doo == Do.perso_atk ) {
			temp = GameManager.me.perso[GameManager.me.inperso].atk.ToString();
		}
		else if ( doo == Do.perso_def ) {
			temp = GameManager.me.perso[GameManager.me.inperso].def.ToString();
		}
		else if ( doo == Do.perso_speed ) {
			temp = GameManager.me.perso[GameManager.me.inperso].speed.ToString();
		}
		else if ( doo == Do.perso_nitro ) {
			temp = GameManager.me.perso[GameManager.me.inperso].nitro.ToString();
		}
		else if ( doo == Do.car_atk ) {
			temp = GameManager.me.car[GameManager.me.incar].atk.ToString();
			// In bar mode, the number is replaced by one "1" per point: atk 4 gives "1111", and 0
			// or less gives empty text.
			if ( use_convert_string_to_BAR ){
				temp = string.Empty;
				for ( int i = 0; i < GameManager.me.car[GameManager.me.incar].atk;i++ ){
					temp += "1";
				}
			}
		}
		else if ( doo == Do.car_def ) {
			temp = GameManager.me.car[GameManager.me.incar].def.ToString();
			if ( use_convert_string_to_BAR ){
				temp = string.Empty;
				for ( int i = 0; i < GameManager.me.car[GameManager.me.incar].def;i++ ){
					temp += "1";
				}
			}
		}
		else if ( doo == Do.car_nitro ) {
			temp = GameManager.me.car[GameManager.me.incar].nitro.ToString();
			if ( use_convert_string_to_BAR ){
				temp = string.Empty;
				for ( int i = 0; i < GameManager.me.car[GameManager.me.incar].nitro;i++ ){
					temp += "1";
				}
			}
		}
		else if ( doo == Do.car_speed ) {
			temp = GameManager.me.car[GameManager.me.incar].speed.ToString();
			if ( use_convert_string_to_BAR ){
				temp = string.Empty;
				for ( int i = 0; i < GameManager.me.car[GameManager.me.incar].speed;i++ ){
					temp += "1";
				}
			}
		}
		else if ( doo == Do.weapon_atk ) {
			temp = GameManager.me.weapon[GameManager.me.inweapon].atk.ToString();
		}
		else if ( doo == Do.weapon_def ) {
			temp = GameManager.me.weapon[GameManager.me.inweapon].def.ToString();
		}
		else if ( doo == Do.weapon_nitro ) {
			temp = GameManager.me.weapon[GameManager.me.inweapon].nitro.ToString();
		}
		else if ( doo == Do.weapon_speed ) {
			temp = GameManager.me.weapon[GameManager.me.inweapon].speed.ToString();
		}
		else if ( doo == Do.gold_bonus ) {
			temp = GameManager.me.gold_bonus.ToString();
		}
		else if ( doo == Do.Gminfo ) {
			temp = GameManager.me.info;
		}
		
		else if ( doo == Do.Gmconsol ) {
			temp = GameManager.me.consol;
		}
		else if ( doo == Do.dps ) {
			temp = GameManager.me.txt_int(easy.me.dps);
		}
		else if ( doo == Do.booslife ) {
			if ( easy.me.scriptboss != null ) {
				temp = easy.me.scriptboss.life.ToString();
			}
		}
		else if ( doo == Do.Gemme ) {
			if ( GameManager.me != null )
			{
				temp = GameManager.me.gemme.ToString();
			}
		}
		else if ( doo == Do.iam_score ) {
			temp = easy.me.inpot[iam].score.ToString ();
		}
		
		// In rolling mode, last holds the intermediate number currently shown, so each poll keeps
		// stepping until last equals temp.
		if ( last != temp ) {
			// Rolling needs both strings to parse as int, and it skips str_before, str_after and
			// special formatting. For example, going from 100 to 75 shows 89, 78, 77, 76 and 75
			// over five polls: a 10 step and then a 1 step while the gap is over 10, and a 1 step
			// after that.
			if ( instantaner && last != string.Empty && temp != string.Empty ){
				if ( int.Parse(last) > int.Parse(temp)+10 ){
					txt.text = (int.Parse(last) - 10).ToString();
					last = txt.text;
				}
				if ( int.Parse(last) < int.Parse(temp)-10 ){
					txt.text = (int.Parse(last) + 10).ToString();
					last = txt.text;
				}
				if ( int.Parse(last) > int.Parse(temp) ){
					txt.text = (int.Parse(last) - 1).ToString();
					last = txt.text;
				}
				if ( int.Parse(last) < int.Parse(temp) ){
					txt.text = (int.Parse(last) + 1).ToString();
					last = txt.text;
				}
			}else{
				string shown = temp;
				if ( use_special_string ){
					float number = 0;
					// If the parse fails, number stays 0, so txt_int receives 0.
					float.TryParse(temp,out number);
					shown = GameManager.me.txt_int(number);
				}
				txt.text = str_before+shown+str_after;
				// last stores the raw temp rather than the decorated text, so the change check
				// compares raw values.
				last = temp;
			}
		}
		
	}
}
