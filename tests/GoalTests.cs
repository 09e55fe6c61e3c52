// The level's goals (checkpoints, zones, parking, finish markers, lives) and hazards (damage, respawns, safety nets, placement).
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;

/// <summary>
/// The tests share the level's easy and the player's collider, both set by Level().
/// </summary>
public class GoalTests : World
{
    easy e;
    Collider player;

    /// <summary>
    /// Opens a level with one particle system in Particule_One and runs it for a second, so the
    /// player exists before its collider is read.
    /// </summary>
    void Level()
    {
        e = Open(x => x.Particule_One = new[] { new GameObject("fx").AddComponent<ParticleSystem>() });
        Host.Run(1f);
        player = e.player.GetComponent<Collider>();
    }

    /// <summary>
    /// Reads isfinish, then clears both isfinish and youwin so the next check in the same test
    /// starts fresh.
    /// </summary>
    bool Ended() { bool end = e.isfinish; e.isfinish = e.youwin = false; return end; }

    [Fact]
    public void EachGoalEndsTheRunOnItsConditionOnly()
    {
        Level();
        // Two checkpoints are placed, and one step lets them initialise before they are triggered.
        EndCheck a = Add<EndCheck>(Vector3.zero), b = Add<EndCheck>(Vector3.one);
        Host.Step();
        a.SendMessage("OnTriggerEnter", player);
        b.SendMessage("OnTriggerEnter", Body("GameController"));
        // The player entering a alone hides it without ending the run, and a GameController body
        // entering b is ignored.
        Assert.False(a.gameObject.activeSelf || Ended());
        // Once the player has also entered b, the run ends.
        b.SendMessage("OnTriggerEnter", player);
        Assert.True(Ended());

        var car = new GameObject("car").AddComponent<Rigidbody>();
        // Builds a Player-tagged collider with the given name under the car's Rigidbody, which
        // Parking uses to tell front from rear.
        Collider End(string name) { var c = Body("Player", name); c.transform.SetParent(car.transform); return c; }
        Collider front = End("frontcollider"), rear = End("rearcollider"), ground = Body("Ground");
        var park = Add<Parking>(Vector3.zero);
        // At speed 2 both ends staying inside must not win.
        car.velocity = Vector3.forward * 2;
        park.OnTriggerStay(rear);
        park.OnTriggerStay(front);
        // At speed 1 the rear exits and the front stays, and entering a trigger Ground is ignored,
        // so nothing has ended yet.
        car.velocity = Vector3.forward;
        park.OnTriggerExit(rear);
        park.OnTriggerStay(front);
        ground.isTrigger = true;
        park.OnTriggerEnter(ground);
        Assert.False(Ended());
        // The rear staying again at speed 1 wins the parking.
        park.OnTriggerStay(rear);
        Assert.True(e.youwin && Ended());
        ground.isTrigger = false;
        // A solid Ground collider entering the zone ends the run as a loss.
        park.OnTriggerEnter(ground);
        Assert.True(!e.youwin && Ended());

        GameManager.me.inlevel = 7;
        var marks = new[] { Point(Tagg.Finish, Vector3.zero), Point(Tagg.Finish, Vector3.zero) };
        // Two Finish marks are spread and counted into a Text while inlevel is 7.
        var spread = Add<Position_by_level>(Vector3.zero, p => { p.obj = marks; p.txt = new GameObject().AddComponent<Text>(); });
        Host.Run(1.1f);
        Random.InitState(7);
        // The test reseeds Random with 7 and expects each mark's x to match the next draw of
        // Random.Range(-100, 100), in order.
        foreach (var m in marks) Assert.Equal(Random.Range(-100, 100), m.transform.position.x);
        marks[0].SetActive(false);
        Host.Step();
        // With one of the two marks hidden, the text reads "1/2" and the run continues; hiding the
        // second ends it.
        Assert.Equal("1/2", spread.txt.text);
        Assert.False(Ended());
        marks[1].SetActive(false);
        Host.Step();
        Assert.True(Ended());

        // A FakeLife with 2 lives ends the run on its second hit and not on its first.
        var life = Add<FakeLife>(Vector3.zero, f => f.life = 2);
        life.hit();
        Assert.False(Ended());
        life.hit();
        Assert.True(Ended());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AZoneReactsOnlyToItsTag()
    {
        Level();
        int entered = 0, left = 0;
        var zone = Add<Trigger_Envent>(Vector3.zero, z =>
        {
            // The zone enters on Player, exits on GameController, plays the bonus sound, adds 10
            // points, and spawns a spark that is destroyed after 0.5 s. It also disables its own
            // script.
            z.ontag = Tagg.Player; z.ontag_exit = Tagg.GameController; z.son = Sonnore.bonus; z.score = 10;
            z.obj = Host.Prefab("spark"); z.destroy = 0.5f; z.desactive_script = true;
            z.onenter.AddListener(() => entered++); z.onexit.AddListener(() => left++);
        });
        Collider other = Body("GameController");
        // Entering with the wrong tag and exiting with the player's tag fire neither event and add
        // no score.
        zone.OnTriggerEnter(other);
        zone.OnTriggerExit(player);
        Assert.Equal((0, 0, 0), (entered, left, e.score));
        zone.OnTriggerEnter(player);
        zone.OnTriggerExit(other);
        // The matching enter and exit each fire once, the script is disabled and one spark is
        // spawned.
        Assert.Equal((1, 1, false, 1), (entered, left, zone.enabled, Count("spark(Clone)")));
        // The score gain is at least 10 and below 20.
        Assert.InRange(e.score, 10, 19);
        Assert.InRange(Sonman.me.All[(int)Sonnore.bonus].son[0].volume, 0.6f, 0.8f);
        Host.Run(3.1f);
        // After 3.1 seconds the zone object and the spark are gone, and the level has not
        // finished.
        Assert.False(zone || GameObject.Find("spark(Clone)") || e.isfinish);
        // A zone with end set finishes the level on the player's entry.
        Add<Trigger_Envent>(Vector3.zero, z => { z.ontag = Tagg.Player; z.end = true; }).OnTriggerEnter(player);
        Assert.True(e.isfinish);
    }

    [Fact]
    public void DamageBreaksThingsWithEffectsAndScores()
    {
        Level();
        var crate = Add<Obj_Explo>(Vector3.zero);
        // The wall is player-flagged with life 0, so only the collision with a contact below
        // breaks it.
        var wall = Add<Obj_Explo>(Vector3.zero, o => { o.player = true; o.life = 0; });
        var target = Add<Fast_Take_Dmg>(Vector3.zero, f => { f.obj = Host.Prefab("smoke"); f.destoyafter = 0.5f; });
        var body = target.gameObject.AddComponent<Rigidbody>();
        body.useGravity = false;
        // First round: 50 damage to the crate, 60 to the target, and a collision without contacts
        // on the wall. None of them breaks, but the target's Rigidbody gains gravity.
        crate.takedmg(50);
        target.takethis(60);
        wall.SendMessage("OnCollisionEnter", new Collision());
        Host.Run(1.1f);
        Assert.True(crate && target && body.useGravity && Count("Explosion(Clone)") + Count("smoke(Clone)") == 0);
        // Second round: the crate's extra point and the target's 100 total break them. The contact
        // collision and 5 damage on the wall add explosions, making three in all with one smoke,
        // while the wall itself survives.
        crate.takedmg(1);
        target.takethis(40);
        wall.SendMessage("OnCollisionEnter", new Collision { contacts = new ContactPoint[1] });
        wall.takedmg(5);
        Assert.Equal((3, 1, true), (Count("Explosion(Clone)"), Count("smoke(Clone)"), (bool)wall));
        Assert.InRange(e.score, 77, 110);
        Host.Run(1f);
        // Broken objects are removed within a second, and the smoke is gone five seconds later.
        Assert.False(crate || target);
        Host.Run(5f);
        Assert.Equal(0, Count("smoke(Clone)"));

        var pins = Add<hit>(Vector3.zero);
        pins.gameObject.AddComponent<SphereCollider>();
        var piece = pins.gameObject.AddComponent<Rigidbody>();
        piece.isKinematic = true;
        // The player touching the pins both as a trigger and as a collision leaves no Rigidbody or
        // SphereCollider on them. piece is no longer kinematic, the action sound plays and 150
        // points are added.
        pins.SendMessage("OnTriggerEnter", player);
        pins.SendMessage("OnCollisionEnter", new Collision { collider = player });
        Host.Step();
        Assert.False(pins.GetComponent<Rigidbody>() || pins.GetComponent<SphereCollider>() || piece.isKinematic);
        Assert.True(Sonman.me.action.isPlaying);
        Assert.InRange(e.score, 77 + 150, 110 + 150);

        var impact = Add<Impact>(Vector3.zero);
        // Across three Deco hits, two of them after a 3.1 s wait, the level's first particle
        // system emits exactly once.
        impact.OnCollisionEnter(new Collision { collider = Body("Deco") });
        Host.Run(3.1f);
        impact.OnCollisionEnter(new Collision { collider = Body("Deco") });
        impact.OnCollisionEnter(new Collision { collider = Body("Deco") });
        Assert.Equal(1, e.Particule_One[0].emitted);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheHealStationPaysOnItsButtonThenMovesOn()
    {
        Level();
        var spot = Point(Tagg.Fast, new Vector3(20, 0, 0));
        var heal = Add<HealBeast>(Vector3.zero, h =>
        {
            h.heal = Host.Prefab("heal"); h.collid = h.gameObject.AddComponent<BoxCollider>();
            // Fast_Replace with wait 0 moves the station to the Fast-tagged spot once it closes.
            h.gameObject.AddComponent<Animation>(); var f = h.gameObject.AddComponent<Fast_Replace>(); f.tt = Tagg.Fast; f.wait = 0;
        });
        Host.Run(0.5f);
        // The button pressed before the player is inside pays nothing.
        ETCInput.SetButton("heal", true);
        Host.Step();
        Assert.Equal(0, e.score);
        heal.OnTriggerEnter(player);
        // The button is released and pressed again after the player enters, so a fresh press is
        // what pays.
        ETCInput.SetButton("heal", false);
        ETCInput.SetButton("heal", true);
        int loot = GameManager.me.fakeloot;
        Host.Step();
        // Paying plays "open", disables the collider, adds one fakeloot and spawns one heal
        // effect.
        Assert.Equal(("open", false, loot + 1, 1), (heal.GetComponent<Animation>().lastPlayed, heal.collid.enabled, GameManager.me.fakeloot, Count("heal(Clone)")));
        Assert.InRange(e.score, 150, 299);
        Host.Run(1.5f);
        // 1.5 seconds later the station plays "close", enables its collider again and stands on
        // the spot at (20, 0, 0).
        Assert.Equal(("close", true, spot.transform.position), (heal.GetComponent<Animation>().lastPlayed, heal.collid.enabled, heal.transform.position));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ReplacingMovesTheRootToTaggedPointsOnEachTrigger()
    {
        Level();
        GameManager.me.inlevel = 4;
        var spots = new[] { Point(Tagg.Fast, Vector3.left), Point(Tagg.Fast, Vector3.right), Point(Tagg.Fast, Vector3.up) };
        var root = new GameObject("root").AddComponent<Rigidbody>();
        root.velocity = Vector3.down * 5;
        // The replacer picks spots by level, hides the spot it uses, reacts to triggers, and
        // resets when the root falls below y -10 or strays more than 50 from e.iam.
        var fr = Add<Fast_Replace>(Vector3.zero, f => { f.tt = Tagg.Fast; f.bylvl = f.hide_spawn = f.OnTrigger = true; f.OnY = -10; f.Distance = 50; });
        fr.transform.SetParent(root.transform);
        Host.Run(0.3f);
        // The first placement puts the root on spots[1], zeroes its velocity and hides that spot.
        Assert.Equal((Vector3.right, Vector3.zero, false), (root.transform.position, root.velocity, spots[1].activeSelf));
        // Dropping below OnY moves the root to spots[0] and shows spots[1] again.
        root.transform.position = Vector3.down * 11;
        Host.Step();
        Assert.Equal((Vector3.left, true), (root.transform.position, spots[1].activeSelf));
        // A GameController body is ignored, while the player's trigger moves the root back to
        // spots[1].
        fr.OnTriggerEnter(Body("GameController"));
        Assert.Equal(Vector3.left, root.transform.position);
        fr.OnTriggerEnter(player);
        Assert.Equal(Vector3.right, root.transform.position);
        // 51 units from e.iam is past Distance, so the next step moves the root away to spots[0].
        root.transform.position = e.iam.transform.position + Vector3.forward * 51;
        Host.Step();
        Assert.Equal(Vector3.left, root.transform.position);
        // With the other two spots inactive, spots[0] is the only place left for the root to go.
        spots[1].SetActive(false);
        spots[2].SetActive(false);
        root.transform.position = Vector3.zero;
        fr.OnTriggerEnter(player);
        Assert.Equal(Vector3.left, root.transform.position);
    }

    [Fact]
    public void SafetyNetsAndPlacementHideShowReturnDropAndParent()
    {
        Level();
        // The net returns its object to Vv once the object drops from y -49 to -51.
        var secure = Add<GroundSecure>(Vector3.down * 49, g => g.Vv = Vector3.up);
        var far = Add<ondistance>(e.player.transform.position + Vector3.right * 24);
        // A default Sactive stays active on the first step. Distance mode hides the one at the
        // player's spot but not the one 11 units to the left.
        Sactive late = Add<Sactive>(Vector3.zero), right = Add<Sactive>(Vector3.zero, s => s.atstart = Sactive.Do.Distance);
        var left = Add<Sactive>(Vector3.left * 11, s => s.atstart = Sactive.Do.Distance);
        var back = Add<Reactive>(Vector3.zero, r => r.reac = 1f);
        var dead = Add<info>(Vector3.zero, i => { i.life = 1; i.destroy_after = -1; });
        // OnDead gives the info a Rigidbody and BoxCollider once its single life is taken by
        // Hit(10).
        dead.gameObject.AddComponent<OnDead>();
        var drop = new GameObject("drop");
        drop.AddComponent<BoxCollider>();
        drop.transform.position = new Vector3(-30, 10, 0);
        drop.AddComponent<hitdown>();
        // MagicFix on the Ground layer clears the 30 degree tilt and settles at y 3.5, and it
        // lands there again after being deactivated and reactivated.
        var tilt = Add<MagicFix>(new Vector3(30, 5, 0), m => { m.canBuildLayers = 1 << Ground; m.transform.rotation = Quaternion.Euler(0, 0, 30); });
        var roof = new GameObject("roof").AddComponent<BoxCollider>();
        roof.transform.position = new Vector3(50, 8, 0);
        var hang = new GameObject("hang");
        hang.transform.position = new Vector3(50, 5, 0);
        hang.AddComponent<getchild>();
        var move = Add<fastvelocity>(Vector3.zero, f => { f.value_transform = Vector3.right; f.velocity = Vector3.up; });
        var body = move.gameObject.AddComponent<Rigidbody>();
        Host.Step();
        Assert.False(back.gameObject.activeSelf || right.gameObject.activeSelf);
        Assert.True(left.gameObject.activeSelf && late.gameObject.activeSelf);
        secure.transform.position = Vector3.down * 51;
        // Moving the ondistance object from 24 to 26 units from the player destroys it within the
        // second.
        far.transform.position += Vector3.right * 2;
        dead.Hit(10);
        Host.Run(1f);
        Assert.Equal(Vector3.up, secure.transform.position);
        Assert.False(far);
        Assert.True(back.gameObject.activeSelf && dead.GetComponent<Rigidbody>() && dead.GetComponent<BoxCollider>());
        Assert.Equal((0f, Quaternion.identity, 3.5f), (drop.transform.position.y, tilt.transform.rotation, tilt.transform.position.y));
        tilt.gameObject.SetActive(false);
        tilt.gameObject.SetActive(true);
        Assert.Equal(3.5f, tilt.transform.position.y);
        // getchild parents the object under the roof collider above it and then removes itself.
        Assert.Same(roof.transform, hang.transform.parent);
        Assert.Null(hang.GetComponent<getchild>());
        // fastvelocity shifts the object by about value_transform and sets the body's velocity to
        // Vector3.up scaled by 0.02.
        Assert.InRange(move.transform.position.x, 0.95f, 1.05f);
        Assert.Equal(Vector3.up * 0.02f, body.velocity);
        Host.Run(0.5f);
        // A Sactive added after half a second is hidden on its first step, unlike the one added at
        // the start.
        late = Add<Sactive>(Vector3.zero);
        Host.Step();
        Assert.False(late.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
