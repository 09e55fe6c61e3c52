/*
 * Links a board cell to nearby cells by index. On Start it collects the cells whose iam differs by
 * 1, 9, 10 or 11 into block_hit. It then walks four straight rays through dam.allbock into ligne1
 * to ligne4: steps of +10, -10, -1 and +1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class Block : MonoBehaviour {
	public damier dam;
	public int team = -1;

    public int can_create=0;
	public rpg unit;
    public int iam;
    public List<Block> block_hit;
    public List<Block> diagonal;
    public List<Block> ligne1;
    public List<Block> ligne2;
    public List<Block> ligne3;
    public List<Block> ligne4;

    /// <summary>
    /// Subscribing on enable and removing on disable keeps the static damier.OnResest event from
    /// calling reset on a disabled cell.
    /// </summary>
    void OnEnable(){damier.OnResest +=reset;}
    void OnDisable(){damier.OnResest -=reset;}
    void reset(){

    }
	void Start () {

        gameObject.layer = 4;

        block_hit.Clear();
        ligne1.Clear();
        ligne2.Clear();
        ligne3.Clear();
        ligne4.Clear();
        // Reassigning from dam.onlyblock replaces the list cleared above; for a cell at 23 the
        // offsets select 22, 24, 13, 33, 12, 14, 32 and 34.
        block_hit = dam.onlyblock.Where<Block>(b => b.gameObject != this.gameObject && b.iam == (iam + 1) || b.iam == (iam - 1) || b.iam == (iam + 10) || b.iam == (iam - 10) || b.iam == (iam + 11) || b.iam == (iam - 9) || b.iam == (iam - 11) || b.iam == (iam + 9)).ToList<Block>();

			// Each ray takes at most seven cells (i runs 1 to 7) and ends at the first index
			// outside allbock or the first null entry, so a gap in the board cuts the ray short.
			int count=8;
            for (int i = 1; i < count; i++) {
            if(iam+(i*10)<dam.allbock.Count && dam.allbock[iam+(i*10)]!=null){
                    ligne1.Add(dam.allbock[iam+(i*10)]);
                }else{
                    break;
                }
            }
            for (int i = 1; i < count; i++) {
                if(iam+(i*-10)>=0 && dam.allbock[iam+(i*-10)]!=null){
                    ligne2.Add(dam.allbock[iam+(i*-10)]);
                }else{
                    break;
                }
            }
             for (int i = 1; i < count; i++) {
                if(iam+(i*-1)>=0 && dam.allbock[iam+(i*-1)]!=null){
                    ligne3.Add(dam.allbock[iam+(i*-1)]);
                }else{
                    break;
                }
            }
             for (int i = 1; i < count; i++) {
                if(iam+(i*+1)<dam.allbock.Count && dam.allbock[iam+(i*+1)]!=null){
                    ligne4.Add(dam.allbock[iam+(i*+1)]);
                }else{
                    break;
                }
            }


	}
	
	void Update () {
	}
}
