/*
 * Moves a worker between resources and town by changing its cible target. Start heads for gold
 * when money is at least wood, otherwise for wood. The trigger handler switches targets and
 * animator layers as the worker reaches each place.
 */
using UnityEngine;

public class paysan : MonoBehaviour {
    public Animator meca;
    public cible cib;
    public GameObject town;
    public GameObject gold;
    public GameObject wood;
    public GameObject last;
    
	void Start () {
        meca =this.gameObject.GetComponent<Animator>();
        cib =this.gameObject.GetComponent<cible>();

        if(GameManager.me.money>=GameManager.me.wood){
        cib.Target =gold;
        }else{
            cib.Target =wood;
        }
        last=cib.Target;
	}
    public void active(){
     
    }
    public void Destactive(){
     
    }
    void Update () {
        
	}
    /// <summary>
    /// Full weight on animator layer 1 marks carried wood and on layer 2 carried gold. Reaching
    /// town pays 10 of whichever is set, clears both, and sends the worker back to the last
    /// resource it visited.
    /// </summary>
    public void OnTriggerEnter(Collider other){
            if(other.gameObject==town){
                if(meca.GetLayerWeight(1)==1){
                    GameManager.me.wood+=10;
                }
                if(meca.GetLayerWeight(2)==1){
                    GameManager.me.money+=10;
                }
                meca.SetLayerWeight(1,0);
                meca.SetLayerWeight(2,0);

                cib.Target =last;
            }
            if(other.gameObject==gold){
                meca.SetLayerWeight(1,0);
                meca.SetLayerWeight(2,1);
                cib.Target =town;
                last=gold;
            }
            if(other.gameObject==wood){
                meca.SetLayerWeight(1,1);
                meca.SetLayerWeight(2,0);
                cib.Target =town;
                last=wood;
            }
        }
}
