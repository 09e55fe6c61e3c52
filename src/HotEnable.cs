/*
 * Plays one DOTween effect, chosen by me. Start invokes the method whose name matches that enum
 * value after the delay in after, so enum names and method names must stay identical. Each effect
 * builds a sequence, takes its loop count from loop, where -1 repeats forever, and plays it. shake
 * always runs once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HotEnable : MonoBehaviour {
	[SerializeField]
	public enum Do
	{
		scale,move,fade,movefrom,rotation,shake,moveUp
	}
	public Do me;
	public Vector3 move_to;
	public float Speed =0.5f;
	public Vector3 rotate_to = new Vector3(0,360,0);
	public float after;
	public int loop =-1;
	void Start () {

		Invoke (me.ToString (), after);
	}

	public void moveUp()
	{
		DOTween.Init ();

		Sequence mySequence = DOTween.Sequence ();
		mySequence.SetEase (Ease.Linear);
		// The target is computed once from the start position, so every loop restarts from the
		// original place rather than climbing further.
		mySequence.Append (transform.DOMove (transform.position +move_to, Speed,false));
		mySequence.SetLoops(loop);
		mySequence.Play ();
	}
	public void scale()
	{
		DOTween.Init ();
		
		Sequence mySequence = DOTween.Sequence ();
		
		// Punches the scale by move_to over 2 seconds with one vibration and full elasticity, so
		// it ends at the original scale.
		mySequence.Append (transform.DOPunchScale ( move_to, 2f, 1, 1f));
		mySequence.SetLoops(loop);
		mySequence.Play ();
	}
	public void shake()
	{
		DOTween.Init ();
		
		Sequence mySequence = DOTween.Sequence ();
		
		mySequence.Append (transform.DOShakePosition ( 0.75f,new Vector3(0.5f,1,0.5f), 10, 30f, false,true));
		mySequence.SetEase (Ease.InOutBounce);
		mySequence.SetLoops(1);
		mySequence.Play ();
	}
	public void move()
	{
		DOTween.Init ();
		
		Sequence mySequence = DOTween.Sequence ();
		mySequence.SetEase (Ease.Linear);
		mySequence.SetRelative (true);
		mySequence.Append (transform.DOMove (move_to, Speed,false));
		mySequence.SetLoops(loop);
		mySequence.Play ();
	}
	public void movefrom()
	{

		Vector3 startpos = transform.position;
		Vector3 endPos = startpos + move_to;

		DOTween.Init ();
		
		Sequence mySequence = DOTween.Sequence ();
		// The zero-duration first step jumps to the offset position, and the second brings the
		// object back to where it started, snapping values to whole numbers.
		mySequence.Append (transform.DOMove ( endPos, 0,true));
		mySequence.Append (transform.DOMove (startpos, Speed,true));
		mySequence.SetLoops(loop);
		mySequence.Play ();
	}
	public void fade()
	{
		// Makes the image fully transparent black at once, so that the sequence fades it up to
		// opaque white over Speed seconds.
		GetComponent<Image> ().DOColor (new Color (0, 0, 0, 0), 0);
		DOTween.Init ();
		
		Sequence mySequence = DOTween.Sequence ();
		mySequence.Append (GetComponent<Image> ().DOColor (new Color (1, 1, 1, 1), Speed));
		mySequence.SetLoops (loop);
		mySequence.Play ();

	}
	public void rotation()
	{

		DOTween.Init ();
		
		Sequence mySequence = DOTween.Sequence ();
		// LocalAxisAdd adds rotate_to to the current local rotation over 3 seconds, so the default
		// value spins the object one full turn around Y per loop.
		mySequence.Append (transform.DORotate(rotate_to, 3,RotateMode.LocalAxisAdd));
		mySequence.SetEase (Ease.Linear);
		mySequence.SetLoops (loop);
		mySequence.Play ();

	}
}
