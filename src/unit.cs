/*
 * Drives one creature in a merge scene. Start grows it from zero scale, gives it a draw order and,
 * after 1.5 s, lets it wander toward random points inside its zone. Dropping it near a unit with
 * the same iam and lvl, within 10 units, replaces both with a unit one level higher made by
 * evo.me.create_dino. Level-4 units are kept one per iam in evo.me.bigone and walk to a fixed
 * dino_pos. When dropped near the boss, they trade damage with it in goatk.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class unit : MonoBehaviour {
    public int iam;
    public int lvl;
    public int vie;
    public int def;
    public int atk;
    public int spd;
    public int cost;
    public int speed = 6;

    public enum type
    {
        oeuf = 0,
        dino,
        bouf,
        boss
    }
    public type typ;
    public string fake_name;
    public Sprite spr;
    public Collider zone;
    public GameObject myui;
    public Slider slide;
    public Text txt_star;
    public Text txt_life;
    public Text txt_def;

    public GroupUi grouplife;
    public float size;
    public bool canmove;
    public Vector3 gopos;
    public Vector3 velocity;
    public Vector3 lastpos;

    // Use this for initialization
    IEnumerator Start()
    {
        // Level-4 units use block_pos[2] as their area; all others use block_pos[1].
        zone = evo.me.block_pos[1].GetComponent<BoxCollider>();
        if (lvl == 4)
        {
            zone = evo.me.block_pos[2].GetComponent<BoxCollider>();
        }

        // The authored scale is saved before it is zeroed, so the tween grows back to it.
        size = gameObject.transform.localScale.y;
        // create_time rises with every unit, so newer units sort above older ones.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = evo.me.create_time;
        evo.me.create_time++;

        gameObject.transform.localScale = Vector3.zero;
        DOTween.Init();

        DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOScale(new Vector3(size, size, size), 1f));
        seq.Play();
        if (lvl == 1)
            StartCoroutine("gospeed");

        if (lvl == 4)
        {
            // Only the first level-4 unit per iam stays. Its biglife rises twice, from 0 to 2 for
            // example, and vie takes the second value. Later duplicates add one to biglife and
            // remove themselves after 1 s.
            if (evo.me.bigone[iam] == null)
            {
                StartCoroutine("gospeed");
                evo.me.bigone[iam] = gameObject;
                evo.me.biglife[iam]++;
                atk = evo.me.cost_buy[iam];
                vie = ++evo.me.biglife[iam];
                def = evo.me.bigdef[iam];
            }
            else
            {
                evo.me.biglife[iam]++;
                Destroy(gameObject, 1f);
            }
            gopos = evo.me.dino_pos[iam].transform.position;

        }

        yield return new WaitForSeconds(1.5f);
        canmove = true;
        // checkpos then reschedules itself every 1.5 to 3.5 s.
        Invoke("checkpos", 1.5f);
    }
    IEnumerator gospeed()
    {
        // Holds the unit still for its first 1.5 s, then restores speed 6.
        speed = 0;
        yield return new WaitForSeconds(1.5f);
        speed = 6;
    }
    public void create_gui()
    {
        myui = Instantiate(evo.me.Canvas_unit, transform.position, Quaternion.identity);
        myui.transform.SetParent(evo.me.Canvas_info.transform);
        myui.transform.localScale = new Vector3(-1f, 1f, 1f);
        myui.GetComponent<WorldPositionUI>().worldObject = gameObject;
        slide = myui.GetComponentInChildren<Slider>();
        txt_star = myui.GetComponent<WorldPositionUI>().txt_star;
        txt_life = myui.GetComponent<WorldPositionUI>().txt_life;
        txt_def = myui.GetComponent<WorldPositionUI>().txt_def;
        grouplife = myui.GetComponentInChildren<GroupUi>();
        myui.SetActive(true);


    }
    void random_direction()
    {

    }
    void checkpos()
    {

        Vector3 randPos = transform.position;
        // Adds a random offset within 2.5 in the x-y plane, then clamps it onto the zone's bounds;
        // a point already inside the zone is kept as is.
        Vector2 rand2 = Random.insideUnitCircle * 2.5f;
        randPos += new Vector3(rand2.x, rand2.y, 0);
        randPos = zone.ClosestPointOnBounds(randPos);
        // Level-4 units keep the dino_pos target set in Start.
        if (lvl != 4)
            gopos = randPos;
        evo.me.test.transform.position = gopos;
        Invoke("checkpos", Random.Range(1.5f, 3.5f));
    }
    void Update()
    {
        if (gameObject == evo.me.Select)
        {
            if (lvl == 4)
            {
                evo.me.Last_Big_Select = evo.me.Select;
            }
        }
        if (myui != null)
        {
            txt_star.text = atk.ToString();
            txt_life.text = vie.ToString();
            txt_def.text = def.ToString();
        }




        velocity = (transform.position - lastpos) / Time.deltaTime;
        // The unit that is evo.me.Select is not steered, and velocity is estimated from the last
        // frame's displacement.
        if (canmove && gameObject != evo.me.Select)
        {
            transform.position = Vector3.MoveTowards(transform.position, gopos, Time.deltaTime * speed);
        }

        lastpos = transform.position;
    }
    public void drop()
    {
        if (lvl == 4)
        {
            float dist = Vector3.Distance(evo.me.bigboss.gameObject.transform.position, transform.position);
            // Level-4 units never merge; they attack only when released within 2 units of the
            // boss.
            if (dist < 2)
            {
                StartCoroutine("goatk");
            }
            return;

        }
        Vector3 pos = transform.position;
        List<unit> units = FindObjectsOfType<unit>().ToList();
        for (int x = 0; x < units.Count; x++)
        {
            // The first other unit with the same iam and lvl within 10 units triggers one merge,
            // and break stops the search after it.
            if (Vector3.Distance(units[x].transform.position, pos) < 10)
            {
                if ((units[x].iam == iam) && (units[x].lvl == lvl) && (units[x] != this))
                {
                    evo.me.play_sound();
                    LevelMe();
                    Destroy(units[x].gameObject);
                    break;
                }
            }
        }
    }
    IEnumerator goatk()
    {
        if (evo.me.bigboss == null)
        {
            StopCoroutine("goatk");
        }
        gBoss shitboss = evo.me.bigboss;
        Debug.Log("Atk");
        yield return new WaitForSeconds(0.5f);
        shitboss.vie--;
        vie--;
        Debug.Log(shitboss.def + "ATKBOOS" + atk);
        // After the flat 1 point each side loses, damage is attack minus defence, floored at 0.
        // For example, atk 5 against a boss def of 3 costs the boss 3 in total.
        shitboss.vie -= Mathf.Clamp(atk - shitboss.def, 0, 999999);
        vie -= Mathf.Clamp(shitboss.atk - def, 0, 999999);
        evo.me.son_atk.Play();
        GameObject explo = Instantiate(evo.me.explo, shitboss.gameObject.transform.position, Quaternion.identity);
        GameObject magi = Instantiate(evo.me.magi, gameObject.transform.position, Quaternion.identity);
        Destroy(explo, 0.75f);
        Destroy(magi, 0.75f);
        if (shitboss.vie <= 0)
        {
            shitboss.dead();
        }
        // A defeated unit is untagged and shrinks over 0.5 s before it is destroyed; the floating
        // UI is removed after every attack.
        if (vie <= 0)
        {
            gameObject.tag = "Untagged";
            DOTween.Init();
            DG.Tweening.Sequence seq = DOTween.Sequence();
            seq.Append(transform.DOScale(new Vector3(0, 0, 0), 0.5f));
            seq.Play();
        }
        yield return new WaitForSeconds(0.0f);
        if (myui != null)
        {
            Destroy(myui);
        }
        yield return new WaitForSeconds(0.5f);
        if (vie <= 0)
            Destroy(gameObject);

    }
    public void LevelMe()
    {
        Debug.Log("LevelMe");
        // The new unit appears at this position, and this object is removed at the end of the
        // frame.
        GameObject go = evo.me.create_dino(iam, lvl + 1, transform.position);
        Destroy(gameObject);
        go.name = go.name;
    }
    public void combine(unit other)
    {

        // Ignores null and self; otherwise it destroys other only when iam matches, without
        // levelling up.
        if ((other == null) || (other == this))
        {
            return;
        }
        if (other.iam == iam)
        {
            Destroy(other.gameObject);
        }
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log(gameObject.name + "iam" + other.gameObject.name);
    }
}
