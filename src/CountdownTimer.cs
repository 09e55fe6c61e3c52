/*
 * Drives a Text label as either a countdown or a stopwatch in minutes, seconds and hundredths.
 * Init loads the total and the minutes from m_startingMinutes and starts the timer; Update then
 * calls Grow when grow is set and down otherwise, once per frame. The label on the same GameObject
 * is taken in Awake, and me holds the most recently awakened instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour
{
	public float m_startingMinutes;
	public bool m_startTimer;
	public Text m_timerLabel;
	/// <summary>
	/// Counts hundredths of a second, because deltaTime is scaled by 100 everywhere it is added or
	/// taken.
	/// </summary>
	public float m_miliseconds;
	public float m_seconds;
	public float m_mins;
	public float m_totalmiliseconds;
	public bool draw_minute;

	private List<int> m_scores = new List<int>();

	public int value;

	public bool grow;

	/// <summary>
	/// Set in Awake, so a later instance replaces an earlier one.
	/// </summary>
	public static CountdownTimer me{ get; private set;}
	void Awake(){
		me = this;
		m_timerLabel = this.gameObject.GetComponent<Text> ();
	}
	// Use this for initialization
	void Start ()
	{
		Init (m_startingMinutes);

	}
	public void Grow(){
		if (m_startTimer && m_totalmiliseconds >= 0) {
		
			// Rollover happens when the hundredths reach 100: seconds go up, or, when seconds
			// would reach 60, minutes go up and seconds reset to 0.
			if (m_miliseconds >= 100) {
			
				if (m_seconds >= 59) {
				
					m_mins++;
					m_seconds = 0.0f;

				} else {
					m_seconds++;

				}
				m_miliseconds = 0.0f;
			}
			
			
			m_miliseconds += Time.deltaTime * 100;
			m_totalmiliseconds += Time.deltaTime * 100;
			
			
		} else if (m_totalmiliseconds <= 0) {
			m_miliseconds = 0.0f;
			m_seconds = 0.0f;
			m_mins = 0.0f;
		}
		
		// Hundredths below 10 get a leading zero: 1 minute, 2 seconds, 5 hundredths shows
		// "1:2:05".
		if ((int)m_miliseconds > 9) {

			if (!draw_minute) {
				m_timerLabel.text = string.Format ("{0}:{1}:{2}", m_mins, m_seconds, (int)m_miliseconds);
			} else {
				// When draw_minute is true, the minutes are left out.
				m_timerLabel.text = string.Format ("{0}:{1}", m_seconds, (int)m_miliseconds);
			}
		} else {

			if (!draw_minute) {

				m_timerLabel.text = string.Format ("{0}:{1}:0{2}", m_mins, m_seconds, (int)m_miliseconds);
			} else {
				m_timerLabel.text = string.Format ("{0}:0{1}", m_seconds, (int)m_miliseconds);
			}
			
		}
	}
	public void down(){
		
		if (m_startTimer && m_totalmiliseconds > 0) {
			
			// When the hundredths run out, a second is borrowed, or a minute when seconds are at
			// zero (seconds become 59), and the hundredths refill to 100.
			if (m_miliseconds <= 0) {
				
				if (m_seconds <= 0) {
					
					m_mins--;
					m_seconds = 59.0f;
				} else {
					m_seconds--;
					
				}
				m_miliseconds = 100.0f;
			}
			
			
			// Example: after Init(2) the total is 12000, so the first frame borrows to 1:59 with
			// 100 minus deltaTime * 100 hundredths left.
			m_miliseconds -= Time.deltaTime * 100;
			m_totalmiliseconds -= Time.deltaTime * 100;
			
			
		} else if (m_totalmiliseconds <= 0) {
			m_miliseconds = 0.0f;
			m_seconds = 0.0f;
			m_mins = 0.0f;
		}
		
		if ((int)m_miliseconds > 9) {
			
			
			m_timerLabel.text = string.Format("{0}:{1}:{2}",m_mins, m_seconds, (int)m_miliseconds);
		} else {
			m_timerLabel.text = string.Format("{0}:{1}:0{2}",m_mins, m_seconds, (int)m_miliseconds);
		}
		
	}

	// Update is called once per frame
	void Update ()
	{
		if (grow) {
			Grow ();
		} else {
			down ();

		}


	}
	
	public void  Init (float p_startingTime)
	{
		// Minutes times 60 s times 100: 1.5 gives 9000 hundredths, 1 minute and 30 seconds.
		this.m_totalmiliseconds = p_startingTime * 60 * 100;
		this.m_mins = Mathf.Floor (p_startingTime);
		this.m_seconds = Mathf.Round ((p_startingTime - m_mins) * 60);
		this.m_startTimer = true;
		
	}
	public void PauseTimer (bool p_pause)
	{
		// true lets the timer run, and false pauses it.
		this.m_startTimer = p_pause;
	}
	
	public void StoreScore ()
	{
		// Stores the current total in hundredths, truncated to an int.
		m_scores.Add ((int)m_totalmiliseconds);
	}
}
