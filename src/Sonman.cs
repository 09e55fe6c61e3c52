/*
 * A persistent sound manager. Start routes child AudioSources into the mixer's first "sfx" group
 * and records the music source on GameManager. oneshot plays a fixed source per sonone value.
 * play_sound picks a random source from the list for a Sonnore and plays its clip with varied
 * pitch and volume.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class Sonman : MonoBehaviour 
{
	
	[System.Serializable]
	public class all_son
	{
		/// <summary>
		/// typ is not read. play_sound indexes All by the enum's integer value, so entry i must
		/// belong to the Sonnore whose value is i.
		/// </summary>
		public Sonnore typ;
		public List<AudioSource> son;
	}

	public List<all_son> All;

	public AudioMixer mix;

	private AudioSource musique;
	public float musique_volume;

	public Vector2 range_volume;
	public Vector2 range_pitch;

	[Header("Sound")]
	public AudioSource son_take_bonus;
	public AudioSource son_push_bonus;
	public AudioSource son_bonus;
	public AudioSource son_best;
	public AudioSource action;
	public AudioSource buy;
	public AudioSource buynot;
	public AudioSource boost;

	public List <AudioSource> sonatk;
	public List <AudioSource> sonhit;
	public List <AudioSource> sonbonus;
	public List <AudioSource> sonclick;

	public bool force_play;

	public bool debug;

	public static Sonman me { get; private set; }

	void Awake() 
	{
		me = this;
		// Awake assigns me every time, so a later instance replaces the reference. Passing the
		// component keeps its whole GameObject across loads.
		DontDestroyOnLoad (this);
	}

	void Start () 
	{
		musique = GameManager.me.gameObject .GetComponent<AudioSource> ();
		musique_volume = musique.volume;

		AudioSource[] son =  this.gameObject.GetComponentsInChildren<AudioSource> ();
		for (int i = 0; i < son.Length; i++) 
		{
			son [i].outputAudioMixerGroup = mix.FindMatchingGroups ("sfx") [0];

		}
	}


	public void oneshot(sonone so)
	{
		AudioSource src = null;
		if (so == sonone.click)
			src = action;
		if(so == sonone.buy)
			src = buy;
		if(so == sonone.buynot)
			src = buynot;
		// money reuses the click source.
		if(so == sonone.money)
			src = action;

		if (src != null) {
			src.Play ();
		}
	}

	/// <summary>
	/// Plays one of each category at this position.
	/// </summary>
	void sample(){
		

		me.play_sound (Sonnore.atk , this.transform.position);
		me.play_sound (Sonnore.bonus , this.transform.position);
		me.play_sound (Sonnore.click , this.transform.position);
		me.play_sound (Sonnore.hit , this.transform.position);

	}

	void Update () {
	
	}

	public void sound_click()
	{
		if (son_push_bonus != null)
			son_push_bonus.Play ();
	}

	public void play_sound(Sonnore so , Vector3 pos = new Vector3())
	{
		if (so == Sonnore.nothing) {
		
			return;
		}

		List <AudioSource> sources = null;
		AudioSource src = null;

		// A Sonnore with value 2 reads All[2].son.
		int val = (int)so ;
		sources = All[val].son;

		if (sources.Count != 0) {
			src = sources [Random.Range (0, sources.Count)];

			// A busy source is skipped unless force_play is set. PlayOneShot lets overlapping
			// plays stack.
			if (!src.isPlaying || force_play) {
				// The volume and pitch are set on the source itself, so they stay until the next
				// play changes them.
				src.pitch = Random.Range (0.9f, 1.1f);
				src.volume = Random.Range (0.6f, 0.8f);
				src.PlayOneShot (src.clip);



			
			}
		}
	}







}
