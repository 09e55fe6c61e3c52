/*
 * The football match's manager, reached by the ball (Ballon) through sport.me. The ball tells it who
 * holds it (controler; pp when a unit of the player's side, team 0, wins it from the other side),
 * about a goal in a "but"-tagged goal by the goal's name, and about a ball gone "out". A goal counts
 * for the side whose easy team attacks that goal (its atk_pos), shows in that side's score text and
 * puts the player's side ahead or not; after a goal or an out, the ball and the players go back to
 * their places.
 */
using UnityEngine;

public class sport : MonoBehaviour {
	public static sport me { get; private set; }
	public Basic_anim controler;
	public Basic_anim pp;

	void Awake () {
		me = this;
	}

	public void but(string goal){
		Debug.Log("But " + goal);
		foreach (easy.Team t in easy.me.team) {
			if (t.atk_pos != null && t.atk_pos.name == goal) {
				t.score++;
				t.txt_score.text = t.score.ToString();
			}
		}
		easy.me.youwin = easy.me.team[0].score > easy.me.team[1].score;
		resest();
	}

	public void resest(){
		Ballon ball = FindObjectOfType<Ballon>();
		ball.follow = null;
		ball.restart();
		foreach (Fast_Replace fr in FindObjectsOfType<Fast_Replace>()) {
			fr.Replace();
		}
		controler = null;
	}
}
