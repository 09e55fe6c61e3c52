/*
 * Spawns a wave and declares a win once every unit is gone. GameStart waits 3 s, then PlayGame
 * waits 1.5 s and creates 15 units, one every 0.75 s, at random "Respawn" points before setting
 * ready. Refresh runs every 0.5 s, counts "GameController"-tagged objects and, once none remain
 * while ready is set, triggers easy.me's win and clears ready so it fires once.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;



public class spawnfast : MonoBehaviour
{
    List<GameObject> spawn;
    public List<GameObject> obj;

    public int count;
    public Text Spawn_Text;

    public int Total;
    public int unit_count;

    public bool ready;

    IEnumerator Start()
    {

        // The count check runs on a 0.5 s timer rather than every frame.
        InvokeRepeating("Refresh", 0.5f, 0.5f);
        yield return new WaitForSeconds(3);
       
    }

    public void GameStart()
    {
        StartCoroutine("StartGame");
    }

    public void Refresh()
    {
      
        unit_count = GameObject.FindGameObjectsWithTag("GameController").Length;

        if (unit_count==0 && ready)
        {
            easy.me.youwin = true;
            easy.me.finish("NC");
            ready = false;
        }
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(3);
        StartCoroutine("PlayGame");

    }

    public IEnumerator PlayGame()
    {
        Debug.Log(" SPAWN SPAWN SPAWN");
        yield return new WaitForSeconds(1.5f);
        // Keeping ready false while spawning stops Refresh from declaring a win before the first
        // units exist.
        ready = false;
        spawn = (from x in GameObject.FindGameObjectsWithTag("Respawn")
                 select x).ToList<GameObject>();
        Total = 15;
       
        // Timeline from GameStart: the first unit appears at 4.5 s, the fifteenth at 15 s, and
        // ready is set at 17.25 s.
        for (int i = 0; i < Total; i++)
        {
            create();
          yield return new WaitForSeconds(0.75f);
          
        }
        yield return new WaitForSeconds(1.5f);
        ready = true;

    }

    public void check()
    {
        if (count == 0)
        {
        }
    }

    public void create()
    {

        easy.me.score += 1;
        // The spawn list must be non-empty; the integer Random.Range never returns spawn.Count.
        GameObject spot = spawn[Random.Range(0, spawn.Count)];
        // The prefab cycles with the level: inlevel 7 with 3 prefabs picks obj[1].
        GameObject prefab = obj[GameManager.me.inlevel % obj.Count];
        GameObject clone = Instantiate(prefab, spot.transform.position, spot.transform.rotation);
        // This local count is overwritten by the next Refresh with the actual number of tagged
        // objects.
        unit_count += 1;
        clone.SetActive(true);

    }

    public void updatepath()
    {

    }

    void Update()
    {
     
        Spawn_Text.text = unit_count.ToString() + "/" + Total.ToString();

    }
    
}
