// A run from easy's start to the end screen; Ending's totals, stars, level-up, save, ad and buttons; the timers.
using System;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static LevelScene;
using Object = UnityEngine.Object;

public class LevelTests : World
{
    /// <summary>
    /// GameObject.Find returns null when no object has the name, so this throws in that case.
    /// </summary>
    static info Unit(string name) => GameObject.Find(name).GetComponent<info>();

    [Fact]
    public void TheRunSpawnsBothSidesAtTheirPointsAndEndsOnceIntoTheEndScreen()
    {
        // With two bots and inperso 2, the third perso prefab is scaled by 3 before the run, so
        // the spawned hero must carry that scale.
        var e = Open(x => x.bot_nombre = 2);
        GameManager.me.inperso = 2;
        GameManager.me.perso[2].iam.transform.localScale = Vector3.one * 3;
        Host.Run(2f);

        // The car stands at the Work point and the player at the Respawn point as team 0 with the
        // Player tag. The boss and both bot clones are team 1 bots, and only the boss has boss
        // set.
        Assert.Equal(GameObject.FindWithTag("Work").transform.position, e.car.transform.position);
        var player = Unit("Perso");
        Assert.Equal((e.player, Vector3.one * 3, GameObject.FindWithTag("Respawn").transform.position), (player.gameObject, player.transform.localScale, player.transform.position));
        Assert.Equal((0, 0, false, true, "Player"), (player.iam, player.team, player.bot, player.end_on_dead, player.tag));
        var boss = Unit("Boss");
        Assert.Equal((1, 1, true, true, "GameController"), (boss.iam, boss.team, boss.bot, boss.boss, boss.tag));
        var bots = Object.FindObjectsOfType<info>().Where(i => i.name == "Bot(Clone)").ToArray();
        Assert.Equal(2, bots.Length);
        Assert.All(bots, b => Assert.Equal((1, true, false), (b.team, b.bot, b.boss)));

        // finish is called twice, yet only one Ending may exist after the next frame.
        e.finish("first");
        e.finish("second");
        Host.Step();
        Assert.True(e.isfinish);
        Assert.Single(Object.FindObjectsOfType<Ending>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TouchesPickAndDragsSetFlagsAndTheGroundHit()
    {
        // Picking the car sets PickObj and iam. The ground's top face is at y = 0, so a held down
        // at the screen centre must leave hit_pos at the origin.
        var e = Open(x => x.Drag_always = true);
        Host.Run(1f);
        EasyTouch.RaiseTouchStart(new Gesture { pickedObject = e.car });
        Assert.Equal((e.car, e.car), (e.PickObj, e.iam));
        Host.Press("mouse 0");
        EasyTouch.RaiseTouchDown(new Gesture { position = new Vector2(Screen.width / 2f, Screen.height / 2f) });
        Assert.True(e.hit_pos.position == Vector3.zero);
        Host.Step();
        // An UpLeft drag sets drag_left. A Down drag end of length 100 leaves drag_down unset, but
        // one of 200 sets it.
        Assert.Equal(1f, e.droite_gauche);
        EasyTouch.RaiseDrag(new Gesture { swipe = EasyTouch.SwipeDirection.UpLeft });
        EasyTouch.RaiseDragEnd(new Gesture { swipe = EasyTouch.SwipeDirection.Down, swipeLength = 100 });
        Assert.True(e.drag_left && !e.drag_down);
        EasyTouch.RaiseDragEnd(new Gesture { swipe = EasyTouch.SwipeDirection.Down, swipeLength = 200 });
        Assert.True(e.drag_down);
        // After 0.6 s, a touch up clears both drag flags, PickObj and hitscreen.
        Host.Run(0.6f);
        EasyTouch.RaiseTouchUp(new Gesture());
        Assert.False(e.drag_left || e.drag_down || e.PickObj || e.hitscreen);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScoreAddsUpFromBotsAndCombos()
    {
        // With Repop on, a 1000-damage hit on the one bot scores 88 to 120, and 3.1 s later one
        // living bot clone exists again.
        var e = Open(x => { x.bot_nombre = 1; x.Repop = true; });
        Host.Run(2f);
        Unit("Bot(Clone)").Hit(1000);
        Assert.InRange(e.score, 88, 120);
        Host.Run(3.1f);
        Assert.Single(Object.FindObjectsOfType<info>(), i => i.name == "Bot(Clone)" && !i.dead);
        e.score = 0;
        var use = new GameObject("combo").AddComponent<Use>();
        use.combo = true;
        use.addscore = new Vector2(10, 10);
        // Three after_hit calls on a combo Use with addscore (10, 10) bring the score to 40 and
        // combo to 3.
        for (int i = 0; i < 3; i++) use.after_hit();
        Assert.Equal((10 + 10 + 20, 3), (e.score, e.combo));
    }

    /// <summary>
    /// End sets the outcome and score, calls finish and runs 3 s before returning the single
    /// Ending.
    /// </summary>
    static Ending End(easy e, bool win, int score)
    {
        e.youwin = win;
        e.score = score;
        e.finish("test");
        Host.Run(3f);
        return Object.FindObjectOfType<Ending>();
    }

    [Fact]
    public void AWonRunTotalsItsScoresKeepsTheBestGivesStarsAndMoneyMovesOnSavesAndShowsAnAd()
    {
        // Console output is captured so the ad line can be found, then restored once the end
        // screen has run.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        var e = Open();
        Host.Run(1f);
        var gm = GameManager.me;
        gm.lvl[0] = 100;
        gm.lvl_star[0] = 1;
        int money = gm.money, gems = gm.gemme;
        e.score_distance = 50;
        e.inpot[1].score = 25;
        ((GameObject)Resources.Load("Canvas_end")).GetComponent<Ending>().Random_Bonus = Vector2.one * 25;
        var end = End(e, true, 300);
        Console.SetOut(console);

        // Adding 300, score_distance 50, inpot score 25 and bonus 25 gives 400. It beats the best
        // of 100, which is still shown, so lvl[0] becomes 400, money and gemme each grow by 400,
        // lvl_star goes from 1 to 2 with two white stars, inlevel becomes 1, money is saved and an
        // ad show is logged.
        Assert.Equal("You Win\n400\nBest: 100", end.fin_score.text);
        Assert.Equal((400, money + 400, gems + 400, 2, 1), (gm.lvl[0], gm.money, gm.gemme, gm.lvl_star[0], gm.inlevel));
        Assert.Equal(2, end.GStar.all.Count(s => s.color == Color.white));
        Assert.Equal(gm.money, ES2.Load<int>("money"));
        Assert.Contains("Unity Ads: Show", log.ToString());
        Assert.True(end.menu.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALostRunKeepsItsLevelAndTheBetterBestAndAddsTheTimer()
    {
        var e = Open();
        // The growing timer is paused before the end, so its reading stays fixed while the
        // expected score is computed. For example, 1 s and 5 ms read as "15", giving 10 + 15 = 25.
        var timer = new GameObject("timer").AddComponent<Text>().gameObject.AddComponent<CountdownTimer>();
        timer.grow = true;
        ((GameObject)Resources.Load("Canvas_end")).GetComponent<Ending>().get_plus_gros_temps = true;
        Host.Run(1f);
        var gm = GameManager.me;
        gm.lvl[0] = 5000;
        int money = gm.money;
        timer.PauseTimer(false);
        int score = 10 + int.Parse(timer.m_seconds + "" + (int)timer.m_miliseconds);

        var end = End(e, false, 0);
        // A loss keeps the better best of 5000 in lvl[0], leaves lvl_star[0] and inlevel at 0, and
        // adds that score to money.
        Assert.Equal($"Good Game\nTime {timer.m_seconds}:{(int)timer.m_miliseconds}\n{score}\nBest: 5000", end.fin_score.text);
        Assert.Equal((5000, 0, 0, money + score), (gm.lvl[0], gm.lvl_star[0], gm.inlevel, gm.money));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Click finds the named button under the Ending's menu and calls its onClick listeners
    /// directly.
    /// </summary>
    static void Click(string button) => Object.FindObjectOfType<Ending>().menu.transform.Find(button).GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void TheEndButtonsReloadTheLevelOrLoadTheMenuOnceTheScreenIsReady()
    {
        var e = Open();
        // A Retry half a second after finish has no effect, since easy.me is still the same
        // instance. After 2 s more, Retry reloads Level1 and the old easy is destroyed.
        GameManager.me.inlevel = 1;
        Host.Run(1f);
        e.finish("test");
        Host.Run(0.5f);
        Click("Retry");
        Host.Step();
        Assert.Same(e, easy.me);
        Host.Run(2f);
        Click("Retry");
        Host.Step();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.False(e);

        // On a freshly opened level, finished and given 2.5 s, Menu loads the Menu scene and sets
        // Menu.me.
        Open().finish("test");
        Host.Run(2.5f);
        Click("Menu");
        Host.Run(1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(Menu.me);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheTimersCountInMinutesSecondsAndHundredthsAndTheClockDrains()
    {
        // A one-minute countdown, a growing timer and a clock image all run in frames of 0.05 s.
        var down = new GameObject("down").AddComponent<Text>().gameObject.AddComponent<CountdownTimer>();
        down.m_startingMinutes = 1;
        var up = new GameObject("up").AddComponent<Text>().gameObject.AddComponent<CountdownTimer>();
        up.grow = true;
        var img = new GameObject("clock").AddComponent<Image>();
        img.gameObject.AddComponent<clock>();
        Host.Run(0.1f, 0.05f);
        // At 0.1 s the clock's fill is 0.6. At 1.6 s in all it is 0, the countdown shows 0:58:40
        // and the growing timer shows 0:1:60.
        Assert.Equal(0.6f, img.fillAmount, 3);
        Host.Run(1.5f, 0.05f);
        Assert.Equal((0f, "0:58:40", "0:1:60"), (img.fillAmount, down.m_timerLabel.text, up.m_timerLabel.text));
        // At 59.8 s the countdown reads 0:0:20. At 61.1 s it holds at 0:0:00 while the growing
        // timer shows 1:1:10.
        Host.Run(58.2f, 0.05f);
        Assert.Equal("0:0:20", down.m_timerLabel.text);
        Host.Run(1.3f, 0.05f);
        Assert.Equal(("0:0:00", "1:1:10"), (down.m_timerLabel.text, up.m_timerLabel.text));
    }
}
