/*
 * A skill screen where each ski entry holds a rank shown by a GroupUi. Start loads saved ranks,
 * then binds each "Respawn"-tagged button to the entry at the same index so a click selects it.
 * Update shows the selected skill's text and the point count every frame and, while inmenu, gates
 * bt through Men. buy spends a point on the selected skill, and quit saves the ranks and loads the
 * "Menu" scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class SkillMenu : MonoBehaviour
{
    [System.Serializable]
    public class skill
    {
        public int level;
        public bool selected;
        public string txt;
        public Button bt;
        public GroupUi gr;
    }


    public bool inmenu;
    public int poin;

    public Text txt_info;
    public Text txt_point;

    public List<skill> ski;
    public int select;
    public Button bt;

    public void refresh()
    {
        // Available points are the player level minus the ranks already spent, never below 0: ilvl
        // 8 with ranks 2, 1 and 3 leaves 2.
        int level = GameManager.me.ilvl;

        foreach (skill item in ski)
        {
           level-=item.level;
        
        }

        if (level>0)
        {
            poin = level;
        }
        else
        {
            poin = 0;
        }

        txt_info.text = poin.ToString();
        txt_info.text = ski[select].txt;



    }

    public void Select(int index)
    {
        select = index;
        refresh();
    }

    public void buy()
    {
        // Raises the rank, redraws its GroupUi and uses up one point; the next refresh recomputes
        // poin from the levels.
        ski[select].level++;
        ski[select].gr.change(ski[select].level);
        Sonman.me.buy.Play();
        poin--;
    }

    public void quit()
    {
        Save();

        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");

    }

    public void Load()
    {
        // Keys are the index followed by "skilllevel", and entry 0's key is the marker for whether
        // a save exists.
        if (!ES2.Exists("0skilllevel"))
        {

            return;
        }

        int x = 0;
        foreach (skill item in ski)
        {
            item.level = ES2.Load<int>(x.ToString()+"skilllevel");
            x++;
        }
    }

    public void Save()
    {
        int x = 0;
        foreach (skill item in ski)
        {
            ES2.Save(item.level,x.ToString()+"skilllevel");

            x++;

        }
    }

    public void selection(int index)
    {
        select = index;
        refresh();
    }

    void Start()
    {
        // Loading first means gr.change below draws the saved ranks.
        Load();
        int x = 0;
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Respawn"))
        {
            // Each lambda captures its own copy of the index, not the loop counter.
            int index = x;
            ski[index].gr = item.GetComponentInChildren<GroupUi>();
            ski[index].bt = item.GetComponent<Button>();
            ski[index].bt.onClick.AddListener(() => { selection(index); });
            ski[index].gr.change(ski[index].level);

            x++;
        }
    }
    public void Men()
    {
        // Allows a purchase only with at least one point and a selected rank below 5.
        if (poin>=1 && ski[select].level<5)
        {
            bt.interactable = true;
        } else
        {
            bt.interactable = false;
        }
    }

    void Update()
    {
        // Button gating runs only while inmenu is set.
        if (inmenu)
        {
            Men();
        }
        txt_info.text = ski[select].txt;
        txt_point.text = poin.ToString();
    }
}
