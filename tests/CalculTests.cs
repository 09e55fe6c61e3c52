// GameManager.Calcul for each cc value, and txt_int's suffixes and decimals.
using UnityEngine;
using Xunit;

public class CalculTests : World
{
    /// <summary>
    /// Opens the menu and gives every stat that the formulas read its own small value, so each term
    /// in the expected expressions below traces back to one field.
    /// </summary>
    GameManager Stats()
    {
        OpenMenu();
        var gm = GameManager.me;
        gm.inlevel = 7;
        gm.inperso = 1;
        gm.inweapon = 1;
        gm.perso[1].def = 2;
        gm.perso[1].atk = 3;
        gm.perso[1].level = 4;
        gm.def = 5;
        gm.atk = 6;
        gm.ilvl = 1;
        return gm;
    }

    [Fact]
    public void PlayerAndBossAttackFollowTheirFormulas()
    {
        var gm = Stats();
        // At these stats the expected life is 100 + 30 + 50 + 5 + 100 = 285, and the expected
        // damage is (6 + 46 × 2) × 2 = 196.
        float life = 100 * 1 + (2 + 1) * 10 + (4 + 1) * 10 + 5 + 1 * 100;
        float dmg = (6 + (1 + 4 + 1 + (3 + 1) * 10) * 2) * 2;

        Assert.Equal(life, gm.Calcul(cc.Player_life));
        // After the Calcul call, gm.life holds the same value that Calcul returned.
        Assert.Equal(life, gm.life);
        Assert.Equal(dmg, gm.Calcul(cc.Player_dmg));
        // At level 7 the boss hits for life / 23, about 12.391, and a bot hits for one more than
        // that.
        Assert.Equal(life / 23, gm.Calcul(cc.Boss_atk), 3);
        Assert.Equal(life / 23 + 1, gm.Calcul(cc.Bot_atk), 3);
        // Level 40 switches the divisor to 10, and the expected value reads Calcul again at the
        // new level.
        gm.inlevel = 40;
        Assert.Equal(gm.Calcul(cc.Player_life) / 10, gm.Calcul(cc.Boss_atk), 3);
    }

    [Fact]
    public void BossAndBotLifeAreRandomMultiplesOfPlayerDamage()
    {
        var gm = Stats();
        float dmg = gm.Calcul(cc.Player_dmg);
        for (int seed = 0; seed < 20; seed++)
        {
            Random.InitState(seed);
            // Boss life minus def must be a whole number of player hits, from 25 + inlevel to 50 +
            // inlevel − 1. At level 7 that is 32 to 56 hits of 196.
            float boss = (gm.Calcul(cc.Boss_Life) - gm.def) / dmg;
            Assert.Equal(boss, Mathf.Round(boss));
            Assert.InRange(boss, 25 + 7, 50 + 7 - 1);
            float bot = gm.Calcul(cc.Bot_life) / dmg;
            Assert.Equal(bot, Mathf.Round(bot));
            Assert.InRange(bot, 10, 50);
        }
    }

    [Fact]
    public void TxtIntShortensWithSuffixesAndKeepsThreeFigures()
    {
        var gm = Stats();
        // Values below 1000 print with a trailing space. Exactly 1000 prints "1 K" without
        // decimals, and other values keep three significant figures.
        Assert.Equal("0 ", gm.txt_int(0));
        Assert.Equal("999 ", gm.txt_int(999));
        Assert.Equal("1 K", gm.txt_int(1000));
        Assert.Equal("1.50 K", gm.txt_int(1500));
        Assert.Equal("25.0 K", gm.txt_int(25000));
        Assert.Equal("250 K", gm.txt_int(250000));
        Assert.Equal("2.00 M", gm.txt_int(2000000));
        Assert.Equal("1.00 E", gm.txt_int(1e36f));
    }
}
