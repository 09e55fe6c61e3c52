/*
 * Runs the end-of-round screen. Start hides the other canvases and removes bots through autre,
 * records whether the player is dead and waits `wait` seconds. It then shows the menu and starts
 * finish, which computes the score, rewards, best score and level advance and then saves. It also
 * starts debug, which enables the buttons after 1.5 seconds, pub, which shows an ad after 0.5
 * seconds, and optionally Star. Retry and change_scene do nothing until active_end is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Ending : MonoBehaviour {

	public bool restart_level=true;
	public bool hide_canvas=true;
	public bool win_money_and_gem =true;
	public GameObject menu;
	
	[Header("text_info")]
	public bool txt_level;
	public bool txt_score;
	public CountdownTimer CDtimer; 
	public bool get_plus_gros_temps;
	/// <summary>
	/// On a win, a random bonus between x and y is added to the score.
	/// </summary>
	public Vector2 Random_Bonus;
	public bool destroy_boss;
	
	[Header("restart")]
	public bool reset_score;
	public float wait;
	public int ilvl;
	public string ifwin;
	public string iflose;
	public bool boost_end;
	public Text fin_score;
	
	
	
	/// <summary>
	/// end makes finish run its body only once. active_end is set by debug and gates Retry and
	/// change_scene.
	/// </summary>
	bool end;
	bool active_end;
	public bool SuperStar;
	public AudioSource Audio_star;
	public GroupUi GStar;
	public AudioSource son_win ;
	public AudioSource son_los ;
	
	public bool player_dead;
	
	
	public List<Canvas> Canva;
	
	IEnumerator Start () {
		
		autre();
		
		if (easy.me.scriptplayer != null && easy.me.scriptplayer.dead) {

			player_dead = true;
			
		}
		
		yield return new WaitForSeconds(wait);
		
		menu.SetActive(true);
		
		StartCoroutine("finish");
		StartCoroutine("debug");
		StartCoroutine("pub");
		
		
		if(SuperStar){

			StartCoroutine("Star");
		}               
		
		
		
	}
	
	public void autre(){
		
		menu.SetActive(false);		
		fin_score.text = "Loading";
		
		CDtimer = FindObjectOfType<CountdownTimer>();
		
		Debug.Log(" Start ENDING");
		
		if(invo.me!=null){
			invo.me.tryquit();
		}
		
		
		if(hide_canvas){
			
			Canva = new List<Canvas>(FindObjectsOfType<Canvas>());   
			
			// Leaves out any canvas on this object, so the end menu's own canvas stays active.
			Canva = Canva.Where(c => c.gameObject != this.gameObject ).ToList();
			
			foreach(var canvas in Canva){
				
				canvas.gameObject.SetActive(false);
				
			}			
			
		}
		
		
		if(destroy_boss){
			
			var bots = FindObjectsOfType<info>().ToList();   
			
			bots = bots.Where(inf => inf.bot == true ).ToList();
			
			foreach(var inf in bots){
				
				if(inf.bot){
					
					Destroy(inf.transform.root.gameObject);
				}
				
			}
			
			
		}
		
	}
	
	IEnumerator Star(){
		
		// The star count for this level goes up on a win before it is shown.
		int level = GameManager.me.inlevel % GameManager.me.lvl_star.Count;
		if (easy.me.youwin) {

			GameManager.me.lvl_star[level]++;

		}

		yield return new WaitForSeconds(wait);

		// Lights stars 1 to 5 at 0.15 second steps, but only up to the stored count, e.g. a count
		// of 3 lights stars 1 to 3.
		for(int ii = 1; ii <6; ii++){

			yield return new WaitForSeconds(0.15f);

			if(GameManager.me.lvl_star[level] >=ii ){

				Audio_star.Play();
				GStar.change(ii);
			}
			
		}
		
		yield return new WaitForSeconds(0.15f);
		yield return new WaitForSeconds(0.15f);
		yield return new WaitForSeconds(0.15f);
		
		
	}
	
	void Update () {
		
	}
	
	public void Retry(){		
		fin_score.text = "Loading";
		
		// A dead player always forces a full level reload.
		if (player_dead) {
			restart_level = true ;
		}
		
		if(!active_end){
			return;
		}
		// Resumes in the same scene: the hidden canvases come back and this screen is destroyed.
		if(!restart_level){
			
			foreach(var canvas in Canva){
				if(canvas != null){
					canvas.gameObject.SetActive(true);				
				}
			}
			
			GameManager.me.pub_ready = true;			
			
			easy.me.isfinish = false;
			
			if (easy.me.invoke_finish != 0) {
				easy.me.Invoke("ffinish", easy.me.invoke_finish);
			}
			
			Destroy(this.gameObject);
			
			if(reset_score){
				
				easy.me.score = 0;
				easy.me.combo = 0;
			}
			
			if(easy.me.car != null){
				foreach (var child in easy.me.car.GetComponentsInChildren<info>()) {
					child.dead = false;
				}
			}
			
		}else{
			Debug.Log("Change Reload");
			
			// finish raises inlevel after a win, so after winning level 3 (inlevel 4) this loads
			// LevelTable[3 % Length].
			SceneManager.LoadScene(GameManager.me.LevelTable[(GameManager.me.inlevel - 1)%GameManager.me.LevelTable.Length]);
		}
	}

	
	public void change_scene(){
		
		fin_score.text = "Loading";
		
		if(!active_end){
			return;
		}
		
		Debug.Log("Change Scene");
		
		SceneManager.LoadScene("Menu");
	}
	
	IEnumerator finish(){
		
		if(!end){
			end=true;
			
			
			yield return new WaitForSeconds(0.25f);
			
			// The total combines score, distance and the score of every entry in inpot.
			int score = easy.me.score + easy.me.score_distance;
			
			if(easy.me.inpot.Count != 0){
				foreach(var control in easy.me.inpot){
					
					score += control.score;
					
				}
			}
			
			GameManager.me.ilvl += ilvl;
			
			// A total of zero or less becomes 10.
			if(score <= 0){
				
				score = 10;
			}
			
			string base_text = "Good Game";
			
			if(easy.me.youwin){
				
				score += ((int)Random.Range(Random_Bonus.x,Random_Bonus.y));
				
				base_text = "You Win";	
				
				if(son_win != null){

					son_win.Play();

				}
				
			}else{
				
				if(son_los != null){
					
					son_los.Play();
					
				}
				
			}
			
			Debug.Log("GameManager.me.inlevel"+GameManager.me.inlevel);
			
			if(txt_level){
				base_text += "\nLevel "+GameManager.me.inlevel;
			}			
			
			if(CDtimer != null){
				
				base_text += "\nTime "+ string.Format("{0}:{1}",CDtimer.m_seconds,(int)CDtimer.m_miliseconds) ;
				
				
				// Joins the digits rather than adding them, e.g. 12 seconds and 345 milliseconds
				// give 12345.
				int adition = int.Parse(string.Format("{0}{1}",CDtimer.m_seconds,(int)CDtimer.m_miliseconds));
				
				
				if(get_plus_gros_temps){
					
					score+= adition;
					
				}				
				
			}			
			
			if(!txt_score){
				
				fin_score.text = base_text +"\n";
				
			}else{
				
				// The best shown here is the value from before this round is recorded.
				fin_score.text = base_text+"\n"+score+"\nBest: "+GameManager.me.lvl[GameManager.me.inlevel%GameManager.me.lvl.Count];
			}
			
			if(win_money_and_gem){
				
				GameManager.me.money += score;  
				GameManager.me.gemme += score;   
				
			}
			
			if(score > GameManager.me.lvl[GameManager.me.inlevel%GameManager.me.lvl.Count]){
				
				GameManager.me.lvl[GameManager.me.inlevel%GameManager.me.lvl.Count] = score;
				
			}
			
			// inlevel is raised only after the best score is stored, so the best belongs to the
			// level just played.
			if(easy.me.youwin){
				
				GameManager.me.inlevel++;
				
			}
			
			yield return new WaitForSeconds(1.5f);
			
			GameManager.me.StartCoroutine("saveProgress");
			
		}
	}
	
	IEnumerator debug(){
		
		System.GC.Collect();
		yield return new WaitForSeconds(1.5f);
		
		// From here on, Retry and change_scene respond.
		active_end = true;
		
		
	}
	
	IEnumerator pub(){
		
		
		yield return new WaitForSeconds(0.5f);
		
		GameManager.me.Show_Pub();
		
	}
}
