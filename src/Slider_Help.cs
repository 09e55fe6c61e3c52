/*
 * Drives a UI Slider from game state chosen by doo. Every 0.15 s, UpdateMe copies a car or
 * character stat, a life or energy value, or an info component's life into the slider and stores
 * the integer result in value. Each frame, Update eases the slider toward value and tints the fill
 * from Grad on a 0 to 100 scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Slider_Help : MonoBehaviour {
	public Do doo;
	public Slider slide;
	public string str;
	public int value;
	public Image Img;

	public Image fill;
	public Gradient Grad;

	private info inf;
	public float max=-1f;

	[SerializeField]
	public enum Do{
		car_atk,
		car_def,
		car_speed,
		car_nitro,
		slider_life,
		player_life,
		boss_life,
		easy_life,
		energie,
		perso_atk,
		perso_def,
		perso_speed,
		perso_nitro,
		perso_lvl,
		perso_best,
		GameManagerLife,
		boss_energie,
		info
	}

	public void set_iam () {
	}

	IEnumerator Start () {
		if ( doo == Do.info ) {
			// The info used is the first one found under the transform root.
			inf = transform.gameObject.transform.root.GetComponentInChildren <info> ();
		}
		yield return new WaitForSeconds (0.1f);
	}

	public void OnEnable()
	{
		slide = gameObject.GetComponent<Slider> ();

		fill = slide.fillRect.GetComponent<Image> ();

		// Polling starts 0.15 s after each enable and repeats every 0.15 s.
		InvokeRepeating ("UpdateMe", 0.15f, 0.15f);
	}
	
	void UpdateMe()
	{
		if (doo == Do.car_atk) {
			slide.value = (float)GameManager.me.car [GameManager.me.incar].atk;
		} else if (doo == Do.car_def) {
			slide.value = (float)GameManager.me.car [GameManager.me.incar].def;
		} else if (doo == Do.car_speed) {
			slide.value = (float)GameManager.me.car [GameManager.me.incar].speed;
		} else if (doo == Do.car_nitro) {
			slide.value = (float)GameManager.me.car [GameManager.me.incar].nitro;
		}

		else if (doo == Do.perso_atk) {
			slide.value = (float)GameManager.me.perso [GameManager.me.inperso].atk;
		} else if (doo == Do.perso_def) {
			slide.value = (float)GameManager.me.perso [GameManager.me.inperso].def;
		} 
		else if ( doo == Do.perso_lvl) {
			slide.value = (float)GameManager.me.perso[GameManager.me.inperso].level;
		}else if (doo == Do.perso_nitro) {
			slide.value = (float)GameManager.me.perso [GameManager.me.inperso].nitro;
		}else if (doo == Do.perso_speed) {
			slide.value = (float)GameManager.me.perso[GameManager.me.inperso].speed;
		}
		else if (doo == Do.perso_best) {
			slide.value = (float)GameManager.me.perso[GameManager.me.inperso].best;
		}
		else if (doo == Do.player_life) {
			if ( easy.me.scriptplayer != null )
			{
				float life = easy.me.scriptplayer.life;
				// maxValue only ever grows, so the bar shows life against the highest life seen so
				// far: with a peak of 80, a life of 40 fills half.
				if ( slide.maxValue < life ) {slide.maxValue = life;}
				value = (int)life;
				slide.value = value;
			}
		}

		// This is a plain if, so the earlier modes also fall through the chain below, which
		// matches none of them.
		if (doo == Do.boss_life) {
			if ( easy.me.scriptboss != null )
			{
				float life = easy.me.scriptboss.life;
				if ( slide.maxValue < life ) {slide.maxValue = life;}
				value = (int)life;
				slide.value = value;
			}	
		}
		else if (doo == Do.GameManagerLife) {
			float life = GameManager.me.life;
			
			if ( slide.maxValue < life ) {slide.maxValue = life;}
			slide.value = life;
		}
		else if (doo == Do.energie) {
			if ( easy.me.scriptplayer != null )
			{
				slide.value = easy.me.scriptplayer.Energie;
			}
		}
		else if (doo == Do.boss_energie) {
			if ( easy.me.scriptboss != null )
			{
				slide.value = easy.me.scriptboss.Energie;
			}
		}
		else if (doo == Do.info) {
			slide.value = inf.life;
		}

		// value is read back after the slider has clamped to its range, so check_value always has
		// a target inside that range.
		value = (int)slide.value;
	}

	public void check_value(int check)
	{
		// The slider moves by check only when it is more than check away from value. For example,
		// with check 1, a slider at 10.4 and value 12, the slider steps to 11.4.
		if ((int)slide.value != value) {
			if (slide.value < value - check) {
				slide.value += check;
			} else if (slide.value > value + check) {
				slide.value -= check;
			}
		}
	}
	
	public void Update()
	{
		check_value (1);
		// Grad is read on a 0 to 100 scale: a slider value of 50 samples the gradient at 0.5.
		fill.color = Grad.Evaluate (slide.value/100);
	}
}
