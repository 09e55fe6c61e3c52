/*
 * Level-select camera over the scene's Pays objects. Start takes the first city transform of each
 * Pays that has one and picks a random index. Update places the camera above the selected city and
 * fills the UI from its Pays and from GameManager's per-level score and stars. Left and right
 * buttons cycle the selection, and START stores the index in GameManager.me.inlevel before loading
 * Level1.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class pays_camera : MonoBehaviour
{
    public Pays selection;
    public List<Pays> Level;
    public List<Transform> lvl;
    public int select;
    public Transform me;
    public UnityEngine.UI.Text txt_city;
    public UnityEngine.UI.Text txt_pays;
    public UnityEngine.UI.Text txt_gold;
    public UnityEngine.UI.Text txt_atk;
    public UnityEngine.UI.Image flag;
    public GameObject Star;
    public bool ready;
    public GameObject Loading;
    public float Distance;
    public Sprite fake_flag;
    public UnityEngine.UI.Text BestScore;

    public GroupUi BestStart;
    // Start is called before the first frame update
    void Start()
    {
        // Pays with no cities are skipped, so indexes in lvl (and in GameManager.me.lvl) can
        // differ from those in Level.
        Level=GameObject.FindObjectsOfType<Pays>().ToList();
             lvl.Clear();
        for(int i=0;i<Level.Count;i++)
        {
            if(Level[i].obj_city.Count>0)
            {
                lvl.Add(Level[i].obj_city[0]);
            }
        }
        select=Random.Range(0,lvl.Count);
    }

    // Update is called once per frame
    void Update()
    {
   
    
   if(ready==false)
   {
        // The camera sits Distance along the city's up axis from its local position and looks at
        // the world origin. The Pays is read from the city's direct parent.
        me=lvl[select].transform;
        selection=lvl[select].parent.GetComponent<Pays>();
        Vector3 pos=lvl[select].transform.localPosition;
        pos=pos+lvl[select].transform.up*Distance;
        transform.position=pos;
        txt_city.text=me.name;
        txt_pays.text = selection.name;
        if(selection.flag==null){flag.sprite=fake_flag;}else{flag.sprite=selection.flag;}
        
        transform.LookAt(Vector3.zero);

        if(ETCInput.GetButtonDown("droite")){select+=1;}
        if(ETCInput.GetButtonDown("gauche")){select-=1;}

    }
             // Gold is refreshed every frame, even after START.
             txt_gold.text=GameManager.me.money.ToString();


         // Wrap-around runs before any indexing. With 5 cities, select 4 plus droite gives 5,
         // which resets to 0. Select 0 minus gauche gives -1, which becomes 4.
         if(select<0){select=lvl.Count-1;}
        if(select>=lvl.Count){select=0;}
        BestScore.text="Best: "+GameManager.me.lvl[select].ToString();
        BestStart.change(GameManager.me.lvl_star[select]);
        if(GameManager.me.lvl[select]!=0){Star.SetActive(true);}else{Star.SetActive(false);}
        if(ETCInput.GetButton("START"))
        {
            Loading.SetActive(true);
            // ready freezes the camera and the selection while the scene loads.
            ready=true;
            GameManager.me.inlevel=select;
            
            UnityEngine.SceneManagement.SceneManager.LoadScene("Level1");
        }
        
    }
}
