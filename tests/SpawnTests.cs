// Spawning: timed loops, spawners, waves at respawn points, generated waves of flyers, crafting buildings, the endless grid.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

public class SpawnTests : World
{
    /// <summary>
    /// e is the level's easy instance, set each time Level runs.
    /// </summary>
    easy e;

    /// <summary>
    /// Setting create_boss to nothing keeps a boss out of these levels.
    /// </summary>
    void Level() { e = Open(x => x.create_boss = Tagg.nothing); Host.Run(1f); }

    static GameObject Enemy(string name)
    {
        var prefab = Unit(Host.Prefab(name));
        // Enemy prefabs are units set to team 1 through their info component.
        prefab.GetComponent<info>().team = 1;
        return prefab;
    }

    [Fact]
    public void TimedLoopsSpawnAtTheirPointsUntilTheRunEnds()
    {
        Level();
        Point(Tagg.Fast, Vector3.left);
        Point(Tagg.Fast, Vector3.right);
        int events = 0, stopped = 0;
        // Loop gives the option a UnityEvent that calls count, then adds an AutoEvent whose only
        // option is op and whose stop is the given value.
        AutoEvent Loop(AutoEvent.Option op, UnityAction count, int stop = -1)
        {
            op.eve = new UnityEvent();
            op.eve.AddListener(count);
            return Add<AutoEvent>(Vector3.zero, a => { a.op = new() { op }; a.stop = stop; });
        }
        Loop(new AutoEvent.Option { wait = 1, tt = Tagg.Fast, obj = new[] { Enemy("Minion") }, team = 1, destroy_pos = true }, () => events++);
        Loop(new AutoEvent.Option { auto = Vector2.one * 2 }, () => stopped++, 1);
        Host.Run(2.1f);
        // After 2.1 s one event has fired and one Minion stands. Only one Fast point is left,
        // because destroy_pos removed the point that was used.
        Assert.Equal((1, 1, 1), (events, Count("Minion(Clone)"), GameObject.FindGameObjectsWithTag("Fast").Length));
        Host.Run(2f);
        // After 4.1 s three events have fired, but there are only two Minions, one per point. The
        // loop with stop 1 has not fired at all.
        Assert.Equal((3, 2, 0), (events, Count("Minion(Clone)"), stopped));
        // Each spawned Minion is on team 1 and tagged GameController.
        Assert.All(Object.FindObjectsOfType<info>().Where(i => i.name == "Minion(Clone)"), i => Assert.Equal((1, "GameController"), (i.team, i.tag)));
        e.finish("test");
        Host.Run(3f);
        // After finish, no further events fire for 3 s.
        Assert.Equal((3, 0), (events, Host.Errors.Count));
    }

    [Fact]
    public void SpawnersPickInOrderAndWaitOutTheirCooldown()
    {
        Level();
        GameManager.me.incar = 4;
        // With both inperso and incar set and incar at 4, only Car1 spawns, at the spawner's
        // position plus off: (3, 1, 0).
        Add<instance_Random>(Vector3.right * 3, i => { i.inperso = i.incar = true; i.off = Vector3.up; });
        Host.Run(0.1f);
        Assert.Equal(new Vector3(3, 1, 0), GameObject.Find("Car1(Clone)").transform.position);
        Assert.Equal(1, Count("Hero0(Clone)") + Count("Car1(Clone)"));

        // This spawner waits 2 s per spawn and has check_distance 5, giving one crate by 2.5 s and
        // two by 4.5 s.
        var near = Add<instance_Random>(Vector3.zero, i => { i.onstarting = false; i.check_distance = 5; i.wait = 2; i.random_Obj = true; i.obj = new[] { Host.Prefab("Crate") }; });
        Host.Run(2.5f);
        Assert.Equal(1, near.count);
        Host.Run(2f);
        Assert.Equal((2, 2), (near.count, Count("Crate(Clone)")));

        var hidden = new GameObject("hidden");
        hidden.SetActive(false);
        // Active_Obj activates the existing hidden object instead of copying it, and destroyme
        // then removes the spawner.
        var once = Add<instance_Random>(Vector3.zero, i => { i.Active_Obj = i.destroyme = true; i.obj = new[] { hidden }; });
        Host.Run(0.1f);
        Assert.True(hidden.activeSelf && !once);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AStartedGameSpawnsAWaveAtRespawnPointsAndClearingItWins()
    {
        Level();
        var waves = Add<spawnfast>(Vector3.zero, s => { s.obj = new() { Enemy("Grunt") }; s.Spawn_Text = new GameObject().AddComponent<Text>(); });
        var start = new GameObject("start").AddComponent<Button>();
        start.onClick.AddListener(waves.GameStart);
        start.onClick.Invoke();
        // Eighteen seconds after the start click, the wave holds 15 Grunts, the score is 15, the
        // text reads "15/15" and ready is true, but the game is not finished.
        Host.Run(18f);
        Assert.Equal((15, 15, "15/15", true, false), (Count("Grunt(Clone)"), e.score, waves.Spawn_Text.text, waves.ready, e.isfinish));
        // The Grunts are tagged GameController. Destroying every such object ends the game as a
        // win within 0.6 s.
        foreach (var g in GameObject.FindGameObjectsWithTag("GameController")) Object.Destroy(g);
        Host.Run(0.6f);
        Assert.True(e.isfinish && e.youwin);
        Assert.Empty(Host.Errors);
    }

    static GameObject Flyer(string name)
    {
        var prefab = Host.Prefab(name);
        prefab.AddComponent<Animator>();
        // Each flyer gets an Animator and a bot component with randy set from -3 to 3.
        prefab.AddComponent<bot>().randy = new Vector2(-3, 3);
        return prefab;
    }

    [Fact]
    public void GeneratedWavesComeWhenNoFlyerIsLeftAndTheLastBossEndsTheRun()
    {
        Level();
        var gen = Add<Level_Generateur>(Vector3.zero, g => { g.lvl = new GameObject().AddComponent<Level>(); g.Spawn = new() { Host.Prefab("path") }; g.obj = new() { Flyer("Fly") }; g.Obj_boss = new() { Flyer("Queen") }; g.count = 3; });
        gen.go();
        var level = gen.lvl;
        // With count 3 the generator builds two Fly waves followed by a Queen boss wave with life
        // 2.
        Assert.Equal(new[] { "Fly", "Fly", "Queen True 2" }, level.lvl.Select(w => w.boss ? $"{w.obj.name} {w.boss} {w.life}" : w.obj.name));
        Host.Run(2.2f);
        var flyers = Object.FindObjectsOfType<bot>();
        // After 2.2 s the flyers number the second wave's count plus one.
        Assert.Equal(level.lvl[1].count + 1, flyers.Length);
        Host.Run(1f);
        Assert.All(flyers, f => Assert.NotEqual(Vector3.zero, f.transform.position));
        foreach (var f in flyers) f.herehit();
        Host.Run(2f);
        var boss = Object.FindObjectsOfType<bot>().Single();
        // Once every flyer is hit, the lone remaining bot is the boss, the score is 10 per flyer,
        // and two path copies exist.
        Assert.Equal((true, 10 * flyers.Length, 2), (boss.boss, e.score, Count("path(Clone)")));
        boss.atk();
        Host.Run(3f);
        Assert.True(e.isfinish && Object.FindObjectsOfType<bot>().Length == 0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABuildingCraftsOneUnitAtATimeForGemsOnATimerOrWhenHit()
    {
        Level();
        GameManager.me.gemme = 25;
        var spot = Point(Tagg.Work, Vector3.right * 9);
        // The barracks auto-crafts random Soldiers at the Work point every 1 s, at a cost of 10
        // gems each, starting from 25 gems.
        var barracks = Add<batiement>(Vector3.zero, b => { b.craft_random = new[] { Host.Prefab("Soldier") }; b.auto_craft = true; b.Craft_Time = Vector2.one; b.cost = 10; b.pos = spot.transform; });
        Host.Run(5.1f);
        Assert.Equal(spot.transform.position, GameObject.Find("Soldier(Clone)").transform.position);
        Host.Run(2f);
        // Only one Soldier exists at a time; 25 gems minus one craft leaves 15.
        Assert.Equal((1, 15), (Count("Soldier(Clone)"), GameManager.me.gemme));
        Object.Destroy(GameObject.Find("Soldier(Clone)"));
        Host.Run(1f);
        // Destroying the Soldier lets a new one be crafted, taking gems from 15 to 5.
        Assert.Equal((1, 5), (Count("Soldier(Clone)"), GameManager.me.gemme));
        Object.Destroy(GameObject.Find("Soldier(Clone)"));
        Host.Run(1.1f);
        // At 5 gems, below the cost of 10, nothing is crafted until gems are refilled.
        Assert.Equal(0, Count("Soldier(Clone)"));
        GameManager.me.gemme = 25;
        Host.Run(1.1f);
        Assert.Equal((1, 15), (Count("Soldier(Clone)"), GameManager.me.gemme));

        barracks.auto_craft = false;
        barracks.canhit = true;
        GameManager.me.gemme = 100;
        Host.Run(1.1f);
        barracks.hitme();
        barracks.hitme();
        Host.Run(1.1f);
        barracks.hitme();
        // Without auto-craft, the two hits in one frame add one Soldier and the later hit adds
        // another. That gives 3 Soldiers with the one already standing, and 100 - 20 = 80 gems.
        Assert.Equal((3, 80), (Count("Soldier(Clone)"), GameManager.me.gemme));

        var tower = Add<batiement>(Vector3.zero, b => { b.craft = Host.Prefab("Archer"); b.canhit = true; b.pos = spot.transform; });
        foreach (var kill in new[] { false, false, true })
        {
            // After the tower's craft prefab is destroyed, the third hit crafts nothing, leaving
            // two Archers.
            if (kill) Object.Destroy(tower.craft);
            Host.Run(1.1f);
            tower.hitme();
        }
        Assert.Equal(2, Count("Archer(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheEndlessGridFollowsItsObjectAndReusesPooledPieces()
    {
        Level();
        var rock = Host.Prefab("Rock");
        // The pool holds three Rock instances.
        Add<PoolingSystem>(Vector3.zero, p => p.poolingItems = new[] { new PoolingSystem.PoolingItems { prefab = rock, amount = 3 } });
        var world = new GameObject("world");
        // Grid makes a three-cell grid along x only, filled always with rocks parented to world,
        // with pooling switched on or off.
        Universe Grid(bool pool, float x = 0) => Add<Universe>(Vector3.right * x, u =>
        {
            u.objectTypes.Add(new Universe.ObjectType { name = "rock", transform = rock.transform, chance = 1 });
            u.gridSize = new Vector3(3, 1, 1); u.endlessAlongY = u.endlessAlongZ = false; u.use_pool = pool; u.paret = world;
        });
        var pooled = Grid(true);
        Host.Run(0.5f);
        var rocks = world.GetComponentsInChildren<Transform>().Where(t => t.name == "Rock(Clone)").OrderBy(t => t.position.x).ToArray();
        // The three pieces sit at -5, 0 and 5, 5 units apart.
        Assert.Equal(new[] { -5f, 0f, 5f }, rocks.Select(r => r.position.x));
        pooled.transform.position = Vector3.right * 5;
        Host.Step();
        Assert.Equal(new[] { 0f, 5f, 10f }, rocks.Select(r => r.position.x).OrderBy(x => x));
        // Moving the grid 5 units right moves the leftmost rock to 10 instead of making a new one,
        // so the count stays 3.
        Assert.Equal(10f, rocks[0].position.x);
        Assert.Equal(3, Count("Rock(Clone)"));
        (pooled.useMaxX, pooled.maxX) = (true, 10);
        pooled.transform.position = Vector3.right * 10;
        Host.Step();
        pooled.transform.position = Vector3.right * 5;
        Host.Step();
        Assert.Equal(new[] { 0f, 5f, 10f }, rocks.Where(r => r.gameObject.activeSelf).Select(r => r.position.x).OrderBy(x => x));

        Grid(false, 20);
        Host.Run(0.5f);
        // The grid without pooling makes three new rocks of its own, giving 6 in total.
        Assert.Equal(6, Count("Rock(Clone)"));
        Assert.Empty(Host.Errors);
    }
}
