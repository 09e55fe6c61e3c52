/*
 * Randomizes a creature's material, scale, animation branch and NavMeshAgent speed on start, then
 * becomes ready after 1.5 s. Once ready, each later change made through hitme plays a sound and
 * runs check_all. check_all compares this instance's indices with every other fast_hit in the
 * scene. Matching material index a and scale index z add score, and when every instance shares
 * both, the score is doubled and the round finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class fast_hit : MonoBehaviour
{
    public Material[] mat;
    public Basic_anim bb;
    public SkinnedMeshRenderer skin;
    public Animator meca;
    public NavMeshAgent nav;
    public int a;
    public int b;
    public int c;
    public int z;
    public bool ready;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        bb = gameObject.GetComponent<Basic_anim>();
        meca = gameObject.GetComponentInChildren<Animator>();
        nav = gameObject.GetComponentInChildren<NavMeshAgent>();
        change_mat();
        rand_scale();
        rand_move();
        rand_speed();
        // Until ready is set, the four initial calls play no sound and check_all returns at once,
        // so the start-up randomizing never scores.
        yield return new WaitForSeconds(1.5f);
        ready = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void change_mat()
    {
        int r = UnityEngine.Random.Range(0, mat.Length);
        skin.material = mat[r];
        a = r;
        if (ready)
            Sonman.me.son_best.Play();
        check_all();
    }
    public void rand_scale()
    {
        int r = UnityEngine.Random.Range(1, 5);
        z = r;
        // r is 1 to 4, so the uniform scale is 1.5, 2, 2.5 or 3; for example, r = 2 gives 2 on
        // each axis.
        transform.localScale = new Vector3(r * 0.5f + 1f, r * 0.5f + 1f, r * 0.5f + 1f);

        if (ready)
            Sonman.me.son_bonus.Play();
        check_all();
    }
    public void rand_move()
    {
        // The upper bound is exclusive, so r is 1 or 2 and the state played is up.1 or up.2.
        int r = UnityEngine.Random.Range(1, 3);
        meca.Play("up." + r.ToString());
        if (ready)
            Sonman.me.son_push_bonus.Play();
        b = r;
        check_all();
    }
    public void rand_speed()
    {

        if (ready)
            Sonman.me.son_take_bonus.Play();

        int r = UnityEngine.Random.Range(1, 5);
        c = r;
        // r = 4 matches no case, so nav.speed keeps its previous value while c still records 4.
        switch (r)
        {
            case 1:
                nav.speed = 3f;
                break;
            case 2:
                nav.speed = 9f;
                break;
            case 3:
                nav.speed = 9f;
                break;
        }
        check_all();
    }
    public void check_all()
    {
        if (!ready)
            return;
        var all = FindObjectsOfType<fast_hit>();
        int bad_a = 0;
        int bad_b = 0;
        int bad_c = 0;
        int bad_z = 0;
        foreach (var x in all)
        {
            if (x != this)
            {
                if (a == x.a)
                    bad_a++;
                if (b == x.b)
                    bad_b++;
                if (c == x.c)
                    bad_c++;
                if (z == x.z)
                    bad_z++;
            }
        }
        // Each other instance that shares z or a adds 10, on every call; bad_b and bad_c are
        // counted but never added to the score.
        easy.me.score += bad_z * 10;
        easy.me.score += bad_a * 10;
        int won = 0;
        // Both checks must hold for won to reach 2. With three instances all at a = 1 and z = 2,
        // bad_a and bad_z are both 2, and 2 + 1 equals all.Length.
        if (bad_a + 1 == all.Length)
            won++;
        else
            won = 0;
        if (bad_z + 1 == all.Length)
            won++;
        else won = 0;
        Debug.Log(bad_z + "zz " + all.Length);
        if (won == 2)
        {
            easy.me.score *= 2;
            easy.me.youwin = true;
            easy.me.finish("Fast Hit");
        }
    }
    public void hitme(int iam)
    {
        Debug.Log("hitby" + iam);
        // Only codes 2 and 4 have an effect; any other value is only logged.
        if (iam == 2)
        {
            change_mat();
        }
        if (iam == 4)
        {
            rand_scale();

        }
    }
}
