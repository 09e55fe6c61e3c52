// The egg-to-dino idle game (evo, oeuf, unit, food, gBoss, Txtevo, Iwant, Bluff).
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test ends by requiring that no error was logged during its run; the scene comes from
/// IdleScenes.Evo and time passes through Host.Run or Host.Step.
/// </summary>
public class IdleTests : World
{
    /// <summary>A finger lands, slides and lifts at the middle of the screen.</summary>
    static void Drag()
    {
        // One Gesture at the screen centre is reused for every event, and Host.Step runs a frame
        // after the press and again after the lift, so code that works per frame sees both the
        // held and the released touch.
        var g = new Gesture { position = new Vector2(Screen.width / 2, Screen.height / 2) };
        EasyTouch.RaiseTouchStart(g);
        EasyTouch.RaiseTouchDown(g);
        Host.Step();
        EasyTouch.RaiseTouchDown(g);
        EasyTouch.RaiseTouchUp(g);
        Host.Step();
    }

    /// <summary>
    /// Dinos filters every live unit by lvl. The tests compare its iam values only with all-equal
    /// sequences or by count, so the order FindObjectsOfType returns never matters.
    /// </summary>
    static unit[] Dinos(int lvl) => Object.FindObjectsOfType<unit>().Where(u => u.lvl == lvl).ToArray();

    [Fact]
    public void EvoEarnsFireSpawnsEggsAndADroppedEggHatchesADino()
    {
        // A little over one second of frames passes before the first checks.
        var e = IdleScenes.Evo();
        Host.Run(1.1f);

        // After that second there are five eggs and four level-1 dinos with iam 5, fire must equal
        // 25 (written 4 * 6 + 1), and the boss's vie of 10 shows as the life text of its
        // WorldPositionUI.
        Assert.Equal(5, Object.FindObjectsOfType<oeuf>().Length);
        Assert.Equal(new[] { 5, 5, 5, 5 }, Dinos(1).Select(u => u.iam));
        Assert.Equal(new Vector3(-10, 0, -7), Camera.main.transform.position);
        Assert.Equal(4 * 6 + 1, e.fire);
        Assert.Equal(10, e.bigboss.vie);
        Assert.Equal("10", e.Canvas_info.GetComponentInChildren<WorldPositionUI>().txt_life.text);

        // After one centre drag, four eggs carry the Player tag, one level-1 dino lies left of x =
        // -5, and gem is 0 or 1.
        Drag();
        Assert.Equal(4, Object.FindObjectsOfType<oeuf>().Count(o => o.CompareTag("Player")));
        Assert.Single(Dinos(1), u => u.transform.position.x < -5);
        Assert.InRange(e.gem, 0, 1);

        // fire and money are sampled after four more seconds, so the next one-second window can be
        // checked as a difference.
        Host.Run(4f);
        float fire = e.fire, money = GameManager.me.money;
        Host.Run(1f);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Player").Count(p => p.GetComponent<oeuf>()));
        // In that window fire must grow by the sum of iam + 1 over all units, plus 1, and money by
        // 5.
        Assert.Equal(fire + Object.FindObjectsOfType<unit>().Sum(u => u.iam + 1) + 1, e.fire);
        // txt_fire shows fire cut to an int and turned into a string by concatenation.
        Assert.Equal("" + (int)e.fire, e.txt_fire.text);
        Assert.Equal(money + 5, GameManager.me.money);
        // épée moves the camera from x = -10 to x = 10 and keeps y and z, and Iwant's image must
        // show one of its own spr sprites.
        e.épée();
        Assert.Equal(new Vector3(10, 0, -7), Camera.main.transform.position);
        Assert.Contains(Object.FindObjectOfType<Iwant>().img.sprite, Object.FindObjectOfType<Iwant>().spr);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TwoDinosOfOneTypeDroppedTogetherMergeIntoTheNextLevel()
    {
        var e = IdleScenes.Evo();
        Host.Run(0.1f);
        // coeur runs after a tenth of a second, and one drag then leaves two level-1 dinos and one
        // level-2 dino, all with iam 5.
        e.coeur();
        Drag();

        Assert.Equal(new[] { 5, 5 }, Dinos(1).Select(u => u.iam));
        Assert.Equal(5, Dinos(2).Single().iam);
        // The dino from create_dino(5, 2, position) must still stand at x = 3 one second later.
        var young = e.create_dino(5, 2, Vector3.right * 3);
        Host.Run(1f);
        Assert.Equal(Vector3.right * 3, young.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FoodRaisesABigDinosDefenceAndItsAttackKillsTheBossWhichComesBackStronger()
    {
        var e = IdleScenes.Evo();
        Host.Run(0.1f);
        // cost_buy[3] is set to 20 before the level-4 dino is made at dino_pos[3]. Two seconds
        // later it is bigone[3] with atk 20, vie 2 and def 0.
        e.cost_buy[3] = 20;
        var big = e.create_dino(3, 4, e.dino_pos[3].transform.position).GetComponent<unit>();
        Host.Run(2f);
        Assert.Same(big.gameObject, e.bigone[3]);
        Assert.Equal((20, 2, 0), (big.atk, big.vie, big.def));

        // épée, buy(3) and a drag use up the food, so no food object remains and bigdef[3] becomes
        // 1.
        e.épée();
        e.buy(3);
        Drag();
        Assert.Equal(1, e.bigdef[3]);
        Assert.Empty(Object.FindObjectsOfType<food>());

        // gem is read before the second drag so the kill reward can be checked as gem + 20.
        int gem = e.gem;
        Drag();
        Assert.Equal(("20", "1"), (e.txtlvl.text, e.txtdef.text));
        // 0.6 s after the drag Global_lvl is 2 and the dino has lost its Player tag.
        Host.Run(0.6f);
        Assert.Equal(2, e.Global_lvl);
        Assert.False(big.CompareTag("Player"));
        // 1.5 s later the dino is destroyed (Assert.False uses Unity's destroyed-object check),
        // the boss is back as boss0(Clone) with vie 20, atk 2 and def 6, and background 0 is
        // shown.
        Host.Run(1.5f);
        Assert.Equal(gem + 20, e.gem);
        Assert.False(big);
        Assert.Equal((20, 2, 6), (e.bigboss.vie, e.bigboss.atk, e.bigboss.def));
        Assert.Equal("boss0(Clone)", e.bigboss.name);
        Assert.Same(e.backround[0], e.obj_backround.sprite);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Button.OnPointerClick is called directly with a PointerEventData made without an
    /// EventSystem. Button ignores the click unless it is active and interactable.
    /// </summary>
    static void Click(Txtevo slot) => slot.GetComponentInChildren<Button>().OnPointerClick(new PointerEventData(null));

    [Fact]
    public void UpgradeButtonsPriceInFireOrGemsAndBuyOnlyWhenAffordable()
    {
        var e = IdleScenes.Evo();
        // cost_buy[1] is changed before the first frame, so slot 1 shows 3 from the start.
        e.cost_buy[1] = 3;
        Host.Step();
        // With fire 150 and gem still 0, slot 0 shows 100 and can be clicked, while slot 1 shows 3
        // and cannot.
        e.fire = 150;
        e.open_buy_menu();
        Host.Step();
        var slots = Object.FindObjectsOfType<Txtevo>().OrderBy(t => t.iam).ToArray();
        Assert.Equal(("100", "3"), (slots[0].txt.text, slots[1].txt.text));
        Assert.Equal((true, false), (slots[0].bb.interactable, slots[1].bb.interactable));

        // Slot 0 buys for 100, taking fire from 150 to 50, sets cost_buy[0] to 1 and raises its
        // price to 130. Slot 1 is not interactable, so its click leaves gem at 0 and cost_buy[1]
        // at 3.
        Click(slots[0]);
        Click(slots[1]);
        Host.Step();
        Assert.Equal((50f, 0, 1, 3), (e.fire, e.gem, e.cost_buy[0], e.cost_buy[1]));
        Assert.Equal(("130", "lvl:1"), (slots[0].txt.text, slots[0].txt_lvl.text));
        // With oeuf set, slot 0 turns non-interactable, so its click leaves fire at 50. It stays
        // off even with fire 1000 while count_oeuf is 50.
        slots[0].oeuf = true;
        Host.Step();
        Assert.False(slots[0].bb.interactable);
        Click(slots[0]);
        Assert.Equal(50f, e.fire);
        (e.fire, e.count_oeuf) = (1000, 50);
        Host.Step();
        Assert.False(slots[0].bb.interactable);

        // With gem 5, slot 1 becomes clickable; buying takes gem from 5 to 2 and raises
        // cost_buy[1] from 3 to 4.
        e.gem = 5;
        Host.Step();
        Click(slots[1]);
        Assert.Equal((2, 4), (e.gem, e.cost_buy[1]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuittingSavesEvosCountsAndTheNextStartLoadsThemBack()
    {
        var e = IdleScenes.Evo();
        Host.Run(0.1f);
        (e.fire, e.gem, e.Global_lvl, e.cost_buy[2], e.cost_lvl[4]) = (42.5f, 7, 3, 4, 2);
        e.gameObject.SendMessage("OnApplicationQuit");

        // After Restart, a new Evo must load all five values back, build four level-1 dinos with
        // iam 5 and a boss with vie 30.
        Restart();
        e = IdleScenes.Evo();
        Host.Run(0.1f);
        Assert.Equal((42.5f, 7, 3, 4, 2), (e.fire, e.gem, e.Global_lvl, e.cost_buy[2], e.cost_lvl[4]));
        Assert.Equal(4, Dinos(1).Count(u => u.iam == 5));
        Assert.Equal(30, e.bigboss.vie);
        Assert.Empty(Host.Errors);
    }
}
