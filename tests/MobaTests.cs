// The MOBA battle (moba, Mobu), the building panel (work, interfac, Extensions2) and the villagers (paysan).
using System.Linq;
using System.Reflection;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using static BattleScenes;
using static LevelScene;

/// <summary>
/// Each test here builds its scene through the World base, moves simulated time with Host.Run or
/// Host.Step, and finishes by asserting that Host.Errors is empty.
/// </summary>
public class MobaTests : World
{
    /// <summary>
    /// Army returns the Mobu component of each object in team[t].all, in list order, so index 0 is
    /// the first unit in that list.
    /// </summary>
    static Mobu[] Army(moba m, int t) => m.team[t].all.Select(u => u.GetComponent<Mobu>()).ToArray();

    // A battle whose units stand still and whose bot buys nothing.
    static moba Still(bool tower = false)
    {
        var m = Moba(false);
        // With tower set, a Tower hero for team 1 is placed at x 20 and stored as
        // team[1].basic[0], which the second test later damages to end the battle.
        if (tower) m.team[1].basic.Add(Hero(1, "Tower", new Vector3(20, 0, 5)));
        // Only each team's unit[0] has its NavMeshAgent speed set to 0 here.
        foreach (var t in m.team) t.unit[0].GetComponent<NavMeshAgent>().speed = 0;
        // The 1.1 s run lets both armies spawn before the test continues; the first test already
        // sees all seven units per side at 0.54 s.
        Host.Run(1.1f);
        return m;
    }

    [Fact]
    public void ABattleSpawnsBothArmiesPlaysItsTurnsAndEndsAfterAMinute()
    {
        var m = Moba();
        (GameManager.me.atk, GameManager.me.def, GameManager.me.inlevel) = (200, 150, 12);
        // After 0.54 s each side has 7 units, and unit_count matches. The loop checks name, layer
        // 8 + t, team, goal name and x rounded to -20 for the player or 20 for the bot.
        Host.Run(0.54f);
        foreach (var (t, name, x, goal) in new[] { (0, "pla", -20, "PLAYER"), (1, "bot", 20, "FLAG BOSS") })
        {
            Assert.Equal((7, 7), (m.team[t].all.Count, m.team[t].unit_count));
            Assert.All(Army(m, t), u => Assert.Equal((name, 8 + t, t, goal, x), (u.name, u.gameObject.layer, u.team, u.Goal.name, Mathf.RoundToInt(u.transform.position.x))));
        }
        Host.Run(0.56f);
        // By 1.1 s team 0 holds 1200 money and team 1 holds 1210.
        Assert.Equal((1200, 1210), (m.team[0].money, m.team[1].money));
        Host.Run(5f, 0.05f);
        // Any unit in team 1's list past the first seven counts as bought.
        int bought = m.team[1].all.Count - 7;
        // Each purchase costs 11. For example, 3 bought units leave 1210 - 33 = 1177.
        Assert.Equal(1210 - 11 * bought, m.team[1].money);
        // Each knight and each of the first seven orcs must be heading to within 30 units of its
        // goal on x and z, and must target a unit of the other side.
        Assert.All(Army(m, 0).Concat(Army(m, 1).Take(7)), u => Assert.True(Mathf.Abs(u.nav.destination.x - u.Goal.position.x) <= 30
            && Mathf.Abs(u.nav.destination.z - u.Goal.position.z) <= 30 && m.team[1 - u.team].all.Contains(u.Target.gameObject)));
        int volleys = 0;
        // Grenades are counted once per one-second sample over 55 s. A grenade that lasts through
        // two samples is counted twice, so volleys counts sightings rather than distinct throws.
        for (int i = 0; i < 55; i++) { Host.Run(1f, 0.05f); volleys += Count("Grenade(Clone)"); }
        // After about a minute the battle has finished as a loss, with exactly one end canvas and
        // more than five grenade sightings.
        Assert.Equal((true, false, 1, true), (easy.me.isfinish, easy.me.youwin, Count("Canvas_end(Clone)"), volleys > 5));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UnitsAnswerTheAttackDefenceAndBoostEventsAndTheBattleEndsWithASidesHeroes()
    {
        var m = Still(true);
        var tower = m.team[1].basic[0];
        var (knights, orcs) = (Army(m, 0), Army(m, 1));
        // The first orc is placed at x -19, beside the knights' side at -20.
        orcs[0].transform.position = new Vector3(-19, 0, 0);
        Host.Run(3.5f);
        // doatk is started by name with argument 1. One step later orcs[0] is dead, team 0 and
        // easy.me both score 1, and Particule_One[1] has emitted 3 particles.
        easy.me.StartCoroutine("doatk", 1);
        Host.Step();
        Assert.Equal((true, 1, 1, 3), (orcs[0].isdead, m.team[0].score, easy.me.score, easy.me.Particule_One[1].emitted));
        Assert.True(orcs[0].meca.GetBool("dead") && orcs[0].nav.isStopped);
        // doatk with 0, followed by 3 s, brings the orc back: its isdead flag and its animator's
        // dead flag are both cleared, and team 1's score stays 0.
        easy.me.StartCoroutine("doatk", 0);
        Host.Run(3f);
        Assert.Equal((false, false, 0), (orcs[0].isdead, orcs[0].meca.GetBool("dead"), m.team[1].score));

        easy.me.StartCoroutine("dodef", 0);
        Host.Run(0.4f);
        // After dodef(0), team 0's score is 1 plus the number of orcs now dead. Since that score
        // is above 1, the defence killed at least one orc.
        Assert.Equal((1 + orcs.Count(o => o.isdead), 0, true), (m.team[0].score, m.team[1].score, m.team[0].score > 1));

        // Two doboost calls in a row leave the knights at 16 and 240, double the 8 and 120 read
        // one second later, so the second call does not double them again.
        easy.me.StartCoroutine("doboost", 0);
        easy.me.StartCoroutine("doboost", 0);
        Host.Step();
        Assert.All(knights, k => Assert.Equal((16f, 240f), (k.nav.acceleration, k.nav.angularSpeed)));
        Host.Run(1f);
        Assert.All(knights, k => Assert.Equal((8f, 120f), (k.nav.acceleration, k.nav.angularSpeed)));
        // Ten points of direct damage to the tower end the battle as a player loss, with team 0's
        // money at 1001.
        tower.takedmg_direct(10);
        Assert.Equal((true, false, 1001), (easy.me.isfinish, easy.me.youwin, m.team[0].money));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GrenadesHitThePlayersSideEachBossSlotHoldsOnePlayerBossAndASideWithoutUnitsLoses()
    {
        var m = Still();
        // create_fleche(1) spawns a ggrenade whose target lies at height 0 and within 30 units of
        // easy.me.hit_pos on x and z.
        m.create_fleche(1);
        var grenade = Object.FindObjectOfType<ggrenade>();
        var off = grenade.target - easy.me.hit_pos.position;
        Assert.True(Mathf.Abs(off.x) <= 30 && grenade.target.y == 0 && Mathf.Abs(off.z) <= 30);
        Host.Run(1.96f);
        var knight = Army(m, 0)[0];
        // A knight is moved onto the grenade. Within 0.1 s the knight is dead and the grenade
        // destroyed; the !grenade check relies on Unity's equality for destroyed objects.
        knight.transform.position = grenade.transform.position;
        Host.Run(0.1f);
        Assert.True(knight.isdead && !grenade);
        // Each side's score equals the number of dead units on the other side.
        Assert.Equal((Army(m, 1).Count(o => o.isdead), Army(m, 0).Count(k => k.isdead)), (m.team[0].score, m.team[1].score));

        GameManager.me.item_stuff = new() { 0, 3 };
        // invoque_boss is called twice for slot 1, yet only one Giant appears. Team 0 then has 4
        // units and 999 money, the boss stands at x -20, and change[1]'s image drops to alpha 0.5.
        m.invoque_boss(1);
        m.invoque_boss(1);
        var boss = m.boss_life[1].GetComponent<Mobu>();
        Assert.Equal((1, 4, 999, -20f, 0.5f), (Count("Giant(Clone)"), m.team[0].unit_count, m.team[0].money, boss.transform.position.x, m.change[1].GetComponent<Image>().color.a));
        Assert.Contains(boss.gameObject, m.team[0].all);
        // BossDead restores change[0] to full alpha while change[1] stays at 0.5.
        m.BossDead();
        Assert.Equal((1f, 0.5f), (m.change[0].GetComponent<Image>().color.a, m.change[1].GetComponent<Image>().color.a));
        Host.Run(6f, 0.05f);
        Assert.Equal((0, "PLAYER"), (boss.team, boss.Goal.name));
        // checkend does not finish the battle while team 0 still counts units. Once unit_count is
        // 0, it finishes as a loss.
        m.checkend();
        Assert.False(easy.me.isfinish);
        m.team[0].unit_count = 0;
        m.checkend();
        Assert.Equal((true, false), (easy.me.isfinish, easy.me.youwin));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AUnitKilledAgainAndAgainKeepsOneRetargetingLoop()
    {
        var m = Still();
        // Stopping the repeating botshoot call keeps grenades out of this test, so the knight dies
        // only through Set_Dead.
        m.CancelInvoke("botshoot");
        var knight = Army(m, 0)[0];
        // The knight is killed five times, with 3.1 s after each death.
        for (int i = 0; i < 5; i++) { knight.Set_Dead(); Host.Run(3.1f); }
        var (changes, last) = (0, knight.nav.destination);
        // Destination changes are counted over 200 steps of 0.05 s, which is 10 s.
        for (int i = 0; i < 200; i++, Host.Step(0.05f))
            if (knight.nav.destination != last) (changes, last) = (changes + 1, knight.nav.destination);
        // Between 2 and 4 changes in 10 s is what the test accepts as a single retargeting loop
        // after five deaths.
        Assert.InRange(changes, 2, 4);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Building makes a work at x with info and cible components, sets cible_proche to true and
    /// installs the given options.
    /// </summary>
    static work Building(string name, float x, params work.Option[] op) => Add<work>(new Vector3(x, 0, 0), w =>
    {
        w.gameObject.name = name;
        w.gameObject.AddComponent<info>();
        w.gameObject.AddComponent<cible>().cible_proche = true;
        w.op = op.ToList();
    });

    [Fact]
    public void ThePanelFollowsTheTouchedBuildingWhoseOptionsSpawnAndRetarget()
    {
        Level();
        // The barracks at x 100 has two options: 0 creates a Peon and 1 retargets. The farm at x 0
        // has one option that creates a Cow and carries a sprite.
        var barracks = Building("Barracks", 100, new() { invo = "create", obj = Host.Prefab("Peon") }, new() { invo = "target" });
        var farm = Building("Farm", 0, new work.Option { invo = "create", obj = Host.Prefab("Cow"), img = new Sprite() });
        var panel = Add<interfac>(Vector3.zero, p => p.op = new() { new() { bb = Make<Button>("b0"), img = Make<Image>("i0") }, new() { bb = Make<Button>("b1"), img = Make<Image>("i1") } });
        // targets holds a Work point at 90, a Fast point at 95, a Gold point at 105 and a second
        // Work point at -100.
        var targets = new[] { (Tagg.Work, 90), (Tagg.Fast, 95), (Tagg.Gold, 105), (Tagg.Work, -100) }.Select(p => Point(p.Item1, new Vector3(p.Item2, 0, 0))).ToArray();
        Host.Run(1.5f);
        // Press touches the building so the panel follows it, then clicks one of the panel's
        // buttons, with a step after each action.
        void Press(work w, int button)
        {
            EasyTouch.RaiseTouchStart(new Gesture { pickedObject = w.gameObject });
            Host.Step();
            panel.op[button].bb.onClick.Invoke();
            Host.Step();
        }
        Press(barracks, 0);
        Press(farm, 0);
        // Clicking the second button while the farm is selected creates nothing, because the farm
        // has a single option. The panel shows the farm's sprite, with one Peon and one Cow in the
        // scene.
        panel.op[1].bb.onClick.Invoke();
        Assert.Equal((farm.op[0].img, 1, 1), (panel.op[0].img.sprite, Count("Peon(Clone)"), Count("Cow(Clone)")));

        var aim = barracks.GetComponent<cible>();
        // Each event started with 1 leaves the barracks' target unchanged. The same event started
        // with 0 retargets it to targets[i]; for doatk that is the Work point at 90, the nearer of
        // the two Work points to x 100.
        foreach (var (ev, i) in new[] { ("doatk", 0), ("dodef", 1), ("doboost", 2) })
        {
            easy.me.StartCoroutine(ev, 1);
            Host.Step();
            Assert.NotEqual(targets[i], aim.Target);
            easy.me.StartCoroutine(ev, 0);
            Host.Step();
            Assert.Equal(targets[i], aim.Target);
        }
        aim.tt = Tagg.Work;
        // With tt set to Work, pressing option 1 sets ido to 1 on the barracks only and points it
        // back at the Work point at 90.
        Press(barracks, 1);
        Assert.Equal((1, 0, targets[0]), (barracks.ido, farm.ido, aim.Target));
        // GetMethods must list exactly these six public instance void methods taking one int.
        var byInt = barracks.GetMethods(typeof(void), new[] { typeof(int) }, BindingFlags.Public | BindingFlags.Instance);
        Assert.Equal("change_work onatk onboost onbot ondef setdo", string.Join(" ", byInt.Select(x => x.Name).OrderBy(n => n)));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void VillagersCarryGoldOrWoodToTownForTenEach()
    {
        Level();
        var (town, gold, wood) = (Body("Untagged", "Town"), Body("Untagged", "Mine"), Body("Untagged", "Forest"));
        var gm = GameManager.me;
        // The two villagers differ only in gm.wood at creation, 100 for the miner and 900 for the
        // woodman. The test expects the first to head for the mine and the second for the forest.
        var (miner, woodman) = (Villager(100), Villager(900));
        paysan Villager(int stock)
        {
            (gm.money, gm.wood) = (500, stock);
            var v = Add<paysan>(Vector3.zero, p => (p.town, p.gold, p.wood) = (town.gameObject, gold.gameObject, wood.gameObject));
            v.gameObject.AddComponent<Animator>();
            v.gameObject.AddComponent<cible>();
            Host.Step();
            return v;
        }
        Host.Run(1.5f);
        Assert.Equal((gold.gameObject, wood.gameObject), (miner.cib.Target, woodman.cib.Target));
        // Entering a resource sends the villager to town, and entering town sends it back to
        // v.last.
        foreach (var (v, at) in new[] { (miner, gold), (woodman, wood), (miner, town), (woodman, town), (miner, town) })
        {
            v.SendMessage("OnTriggerEnter", at);
            Assert.Equal(at == town ? v.last : town.gameObject, v.cib.Target);
        }
        // Money rises from 500 to 510 and wood from 900 to 910. The miner's second town visit adds
        // nothing.
        Assert.Equal((510, 910, 0f, 0f), (gm.money, gm.wood, miner.meca.GetLayerWeight(1), miner.meca.GetLayerWeight(2)));
        miner.SendMessage("OnTriggerEnter", wood);
        // When the miner enters the forest, animator layer 1 is set to full weight and last
        // becomes the forest.
        Assert.Equal((1f, 0f, wood.gameObject), (miner.meca.GetLayerWeight(1), miner.meca.GetLayerWeight(2), miner.last));
        Assert.Empty(Host.Errors);
    }
}
