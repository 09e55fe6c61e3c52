// The checkerboard tactics board (damier, Block, rpg).
using System.Collections.Generic;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;
using static BattleScenes;

/// <summary>
/// Each test builds a fresh board with BattleScenes.Damier(), adjusts the bot's rpg stats, and
/// drives the board by advancing Host time in steps.
/// </summary>
public class DamierTests : World
{
    /// <summary>
    /// Projects a point half a unit above the block's centre into screen space and raises an
    /// EasyTouch touch-down there, so the board's touch handling reacts as if the player tapped
    /// that block.
    /// </summary>
    static void Touch(Block b)
        => EasyTouch.RaiseTouchDown(new Gesture { position = Camera.main.WorldToScreenPoint(b.transform.position + Vector3.up * 0.5f) });

    [Fact]
    public void TheBoardFieldsFiveUnitsASideWhoFightUntilOneSideIsWipedOut()
    {
        var d = Damier();
        // The bot's attack is raised to 40 so that team 0 is the side wiped out, as the end of the
        // test expects.
        d.bot_Ia.GetComponent<rpg>().atk = 40;
        // A short run lets the board build its blocks and their neighbour and line lists before
        // they are read.
        Host.Run(0.2f);
        Block a = d.allbock[0], b = d.allbock[34];
        // Block 0 sits in a corner, so its hit neighbours are exactly blocks 1, 10 and 11, sorted
        // by iam; block 34 lies inside the board and has all 8.
        Assert.Equal((64, "1 10 11", 8), (d.onlyblock.Count, string.Join(" ", a.block_hit.Select(n => n.iam).OrderBy(i => i)), b.block_hit.Count));
        // The four ligne lists give per-direction counts: the corner has 7 along two directions
        // and none along the other two, while block 34 gets 4, 3, 4 and 3.
        Assert.Equal((7, 0, 0, 7, 4, 3, 4, 3), (a.ligne1.Count, a.ligne2.Count, a.ligne3.Count, a.ligne4.Count, b.ligne1.Count, b.ligne2.Count, b.ligne3.Count, b.ligne4.Count));
        for (int t = 0; t < 2; t++)
        {
            // Each placed unit must be linked both ways with its block, and the block's team must
            // match. Team 0 starts on blocks numbered above 50, team 1 on blocks below 20.
            Assert.All(d.team[t].inplay, u => Assert.True(u.pos.unit == u && u.pos.team == t && (t == 0 ? u.pos.iam > 50 : u.pos.iam < 20)));
            Assert.Equal((5, "275"), (d.team[t].inplay.Count, d.team[t].txt.text));
        }

        // Collects every floating TextMesh seen during the fight as a (text, colour) pair, so
        // damage numbers of both colours can be checked afterwards.
        var hits = new HashSet<(string, Color)>();
        var start = d.team[1].inplay.Select(u => u.pos).ToArray();
        var moved = false;
        // Runs at most 1200 steps of 0.05 s, which is 60 simulated seconds, and stops early once
        // the level reports it is finished.
        for (int i = 0; i < 1200 && !easy.me.isfinish; i++)
        {
            Host.Step(0.05f);
            // moved latches to true as soon as any team 1 unit stands on a block other than its
            // starting one, and it stays true after that.
            moved |= !d.team[1].inplay.Select(u => u.pos).SequenceEqual(start);
            foreach (var text in Object.FindObjectsOfType<TextMesh>()) hits.Add((text.text, text.color));
        }
        Assert.True(moved && easy.me.isfinish && !easy.me.youwin && d.team[0].inplay.Count == 0);
        Assert.Subset(new HashSet<(string, Color)> { ("4", Color.red), ("5", Color.red), ("39", Color.blue), ("40", Color.blue) }, hits);
        Assert.True(hits.Any(h => h.Item2 == Color.red) && hits.Any(h => h.Item2 == Color.blue));
        // Two more seconds after the end let the dead team 0 rpg objects be removed and the team's
        // text drop to "0".
        Host.Run(2f);
        Assert.Equal((0, "0"), (Object.FindObjectsOfType<rpg>().Count(r => r.team == 0), d.team[0].txt.text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHigherDefenceThanAttackLetsOnlyTheRandomPointsThrough()
    {
        var d = Damier();
        // A defence of 50 above the attack means every red hit shown must be 1 or 2, and at least
        // one such hit must appear.
        d.bot_Ia.GetComponent<rpg>().def = 50;
        var hits = new HashSet<string>();
        // The loop stops at the first step that shows any red text, and it runs at most 600 steps.
        for (int i = 0; i < 600 && hits.Count == 0; i++, Host.Step(0.05f))
            hits.UnionWith(Object.FindObjectsOfType<TextMesh>().Where(t => t.color == Color.red).Select(t => t.text));
        Assert.Subset(new HashSet<string> { "1", "2" }, hits);
        Assert.NotEmpty(hits);
    }

    [Fact]
    public void ATouchSelectsAHeroAndMovesItAndAWinLevelsUpTheSurvivors()
    {
        var d = Damier();
        // The bot's life is cut to 5 so that the player's side wins the fight later in the test.
        d.bot_Ia.GetComponent<rpg>().life = 5;
        Host.Run(0.2f);
        var hero = d.team[0].inplay[1];
        var from = hero.pos;
        Touch(from);
        Host.Step();
        // The first touch on the hero's own block selects it: select_unit, the select index and
        // the selection marker's position all follow the hero.
        Assert.Equal((hero, from.iam, hero.transform.position), (d.select_unit, d.select, d.obj_select.transform.position));
        // The target is an empty block with iam from 30 to 49, between the two starting areas.
        var free = d.onlyblock.First(b => b.unit == null && b.iam >= 30 && b.iam < 50);
        Touch(free);
        // The second touch moves the hero in data at once: the hero's pos and the free block's
        // unit and team change, and the old block is cleared to team -1 with no unit. The visible
        // move follows over time.
        Assert.Equal((free, hero, 0, -1, null), (hero.pos, free.unit, free.team, from.team, from.unit));
        Host.Run(1f);
        Assert.Equal(free.transform.position + Vector3.up * 0.5f, hero.transform.position);
        var enemy = d.team[1].inplay[0];
        // Touching an enemy whose hit neighbours include the hero's block keeps the hero selected
        // and does not switch the selection to the enemy.
        Touch(enemy.pos);
        Assert.Equal(hero, d.select_unit);
        Assert.Contains(hero.pos, enemy.pos.block_hit);
        // A gesture at the default position must leave the board's down flag false.
        EasyTouch.RaiseTouchDown(new Gesture());
        Assert.False(d.down);

        // Snapshot of each hero's level before the fight, indexed like GameManager.me.perso.
        var levels = GameManager.me.perso.Select(p => p.level).ToArray();
        for (int i = 0; i < 2400 && !easy.me.isfinish; i++) Host.Step(0.05f);
        Assert.True(easy.me.isfinish && easy.me.youwin && d.team[1].inplay.Count == 0);
        var up = d.team[0].inplay.Select(u => u.iam).ToArray();
        Assert.NotEmpty(up);
        // up holds the iam of each surviving team 0 unit and is used as an index into perso. Only
        // those heroes gain one level; for example, with survivors 0 and 2, levels [3, 5, 2]
        // become [4, 5, 3].
        Assert.Equal(levels.Select((l, i) => up.Contains(i) ? l + 1 : l), GameManager.me.perso.Select(p => p.level));
        Assert.Empty(Host.Errors);
    }
}
