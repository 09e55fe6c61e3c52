/*
 * Adds fixed resource and stat amounts to GameManager.me over and over. routine waits a random
 * delay between auto.x and auto.y seconds, applies every amount, then starts itself again until
 * easy.me.isfinish stops all coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bluff : MonoBehaviour {
    public bool player;
    info inf;
    public int money ;
    public int gemme ;
    public int wood;
    public int food;
    public int Gatk;
    public int Gdef;
    public int Gmatk;
    public float duration=-1;
    public Vector2 auto=new Vector2(1,1);
	void Start () {
	    
        if( transform.root.GetComponentInChildren<info>()!=null){
            inf=transform.root.GetComponentInChildren<info>();
        }
        StartCoroutine("routine");

        // A duration of -1 leaves the object alive; any other value destroys it after that many
        // seconds.
        if(duration!=-1) Destroy(this.gameObject,duration);
    }
    public IEnumerator routine(){
       
        float delay=Random.Range(auto.x,auto.y);
      
        yield return new WaitForSeconds(delay);
        GameManager.me.money+=money;
        GameManager.me.gemme+=gemme;
        GameManager.me.wood+=wood;
        GameManager.me.food+=food;
        GameManager.me.atk+=Gatk;
        GameManager.me.def+=Gdef;
        GameManager.me.mtk+=Gmatk;
        StartCoroutine("routine");
    }
    void Update () {
        if(easy.me.isfinish==true){
            StopAllCoroutines();
        }
    }
}
