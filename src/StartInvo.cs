/*
 * Waits a tenth of a second after start, then calls invo.me.TryOpen once.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartInvo : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Invoke("after", 0.1f);
	}

    public void after()
    {
        invo.me.TryOpen();
    }
	// Update is called once per frame
	void Update () {
		
	}
}
