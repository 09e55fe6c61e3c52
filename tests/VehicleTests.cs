// Vehicles and mounts: driving, the runner car and its wheel, traffic, getting in and out, riding, passengers, the prefab tools.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IdleScenes;
using static LevelScene;
using static VehicleScene;

public class VehicleTests : World
{
    /// <summary>
    /// Delivers a physics message straight to the target's scripts. Names starting with OnCollision
    /// get a Collision wrapping the collider, and trigger names get the collider itself, so each
    /// handler gets the argument type it takes.
    /// </summary>
    static void Hit(Component target, Collider by, string message = "OnCollisionEnter")
        => target.SendMessage(message, message.StartsWith("OnCollision") ? new Collision { collider = by } : by);

    [Fact]
    public void TheCarDrivesFromKeysOrButtonsTakesBonusesAndAWallStopsIt()
    {
        // The player car gets DriveCarMe with its wheel transforms wired, plus a vehicule marked
        // as the player.
        var e = Open(x => { Car<DriveCarMe>(Wheels); Car<vehicule>(v => v.player = true); });
        Host.Run(1f);
        var car = e.car.GetComponent<DriveCarMe>();
        var start = car.transform.position;
        Host.Press("w");
        Host.Run(1f);
        // Holding "w" for one second is expected to bring the speed to 0.1, and the car moves
        // toward negative z by 2 to 3 units.
        Assert.Equal(0.1f, car.Speed, 3);
        Assert.InRange(start.z - car.transform.position.z, 2f, 3f);
        // The front-left wheel turns while driving, and the rear-right wheel ends with the same
        // rotation.
        Assert.True(car.FL.localRotation != Quaternion.identity && car.RR.localRotation == car.FL.localRotation);
        Host.Release("w");
        // After release the car must be fully stopped within 1.1 s, and it must not drift over the
        // next 0.5 s.
        Host.Run(1.1f);
        var stop = car.transform.position;
        Host.Run(0.5f);
        Assert.Equal((0f, stop), (car.Speed, car.transform.position));
        // Steering buttons alone, with the car stopped, must not turn it.
        foreach (var key in new[] { "gauche", "droite" })
        {
            ETCInput.SetButton(key, true);
            Host.Run(0.2f);
            ETCInput.SetButton(key, false);
            Assert.Equal(0f, car.transform.eulerAngles.y);
        }

        // With "haut" and "gauche" held for 0.5 s, the yaw ends between 330 and 336 degrees, a 24
        // to 30 degree left turn, while x grows.
        ETCInput.SetButton("haut", true);
        ETCInput.SetButton("gauche", true);
        Host.Run(0.5f);
        Assert.InRange(car.transform.eulerAngles.y, 330f, 336f);
        Assert.True(car.transform.position.x > stop.x);

        // A trigger from a bonus-tagged collider destroys that coin, so it compares as null. An
        // untagged one is left alone.
        Collider coin = Body("bonus"), rock = Body("Untagged");
        Hit(car, coin, "OnTriggerEnter");
        Hit(car, rock, "OnTriggerEnter");
        // A ground-layer object that has a rigidbody must not stop the car.
        var crate = Body("Untagged");
        crate.gameObject.layer = Ground;
        crate.gameObject.AddComponent<Rigidbody>();
        Hit(car, crate);
        Host.Step();
        Assert.True(!coin && rock && car.Speed > 0);
        // A ground-layer object without a rigidbody is a wall: one collision drops the speed to
        // zero.
        var wall = Body("Untagged");
        wall.gameObject.layer = Ground;
        Hit(car, wall);
        Assert.Equal(0f, car.Speed);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DrivingCapsSpeedBothWaysAndBrakesFasterThanItReverses()
    {
        // Forward speed is expected to cap at 0.2. Holding "s" for 0.4 s cuts it to 0.1, and
        // holding it longer caps reverse at -0.1.
        var e = Open(x => Car<DriveCarMe>(Wheels));
        Host.Run(1f);
        var car = e.car.GetComponent<DriveCarMe>();
        Host.Press("w");
        Host.Run(3f);
        Assert.Equal(0.2f, car.Speed);
        Host.Release("w");
        Host.Press("s");
        Host.Run(0.4f);
        Assert.Equal(0.1f, car.Speed, 3);
        Host.Run(3f);
        Assert.Equal(-0.1f, car.Speed);
    }

    [Fact]
    public void TheRunnerSteersByTheWheelSpeedsUpBoostsScoresAndCrashes()
    {
        // No player is created. The runner starts at speed 900 with a cap of 1000 and a boost of
        // 300, and its crash object carries a Use whose info is "Crashed".
        var e = Open(x =>
        {
            x.create_player = Tagg.nothing;
            Car<fakespeed>(f =>
            {
                (f.speed, f.move_max, f.boost_bonus) = (900, 1000, 300);
                f.son_boost = f.gameObject.AddComponent<AudioSource>();
                f.ondead = Kid(f.gameObject, "crash").AddComponent<Use>().With(u => u.info = "Crashed");
            });
        });
        // The on-screen wheel is built with auto_walk off, so dragging it steers instead of
        // walking.
        var wheel = Wheel(false);
        Host.Run(2f);
        // After two seconds the speed has reached its 1000 cap. The velocity is 1000 × 0.02 = 20
        // even on this shorter 0.01 s frame.
        Host.Step(0.01f); // a faster frame keeps the same velocity
        var car = e.car.GetComponent<fakespeed>();
        Assert.Equal((1000f, 20f), (car.speed, car.rig.velocity.magnitude));

        // A 50-unit drag sets horizontal input to 2 and vertical to 0, and tips the wheel graphic
        // just below 360 degrees.
        wheel.OnDrag(Drag(50));
        Assert.Equal((2f, 0f), (e.inpot[0].h, e.inpot[0].v));
        Assert.True(wheel.rec.localEulerAngles.z > 358);
        Host.Run(1f);
        // One second of steering is expected to turn the car by 9 to 11 degrees.
        Assert.InRange(car.transform.eulerAngles.y, 9f, 11f);
        // Ending the drag resets horizontal input. The heading is kept, and over a second the
        // wheel graphic eases back almost to 360.
        wheel.OnEndDrag(Drag(0));
        Host.Run(1f);
        Assert.Equal(0f, e.inpot[0].h);
        Assert.InRange(car.transform.eulerAngles.y, 9f, 11f);
        Assert.True(wheel.rec.localEulerAngles.z > 359.9f);

        // Boosting adds 300 to the capped 1000, so the next step's velocity is 1300 × 0.02 = 26,
        // and the boost sound plays.
        car.setboost();
        Host.Step();
        Assert.Equal(1300 * 0.02f, car.rig.velocity.magnitude, 2);
        Assert.True(car.son_boost.isPlaying);
        // Two seconds later the boost has run out, and the score is expected to have risen by 8.
        int score = e.score;
        Host.Run(2f);
        Assert.Equal((0f, score + 8), (car.boost, e.score));

        // A bot car hitting an untagged body must not end the run.
        car.bot = true;
        Hit(car, Body("Untagged"));
        Assert.False(e.isfinish);
        car.bot = false;
        // A player collision runs ondead, which sets the info to "Crashed". It ends the run, drops
        // the speed to 250 and adds no score.
        Hit(car, Body("Untagged"));
        Host.Run(1f);
        Assert.Equal(("Crashed", true, 250f), (e.info, e.isfinish, car.speed));
        Assert.Equal(score + 8, e.score);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheWheelWalksTheHeroWhileHeldAndEasesBackWhenLetGo()
    {
        // No car or player is created. The controlled object and the player are one bare rigidbody
        // at the origin.
        var e = Open(x => { x.create_car = x.create_player = Tagg.nothing; x.iam = x.player = Add<Rigidbody>(Vector3.zero).gameObject; });
        // With auto_walk on, dragging the wheel moves the hero.
        var wheel = Wheel(true);
        Host.Run(1f);
        var hero = e.iam.GetComponent<Rigidbody>();
        var start = hero.position;
        // With auto_walk, a 50-unit drag gives vertical input 1 and turns the hero to about 30
        // degrees. The hero moves at speed 5, covering 4 to 5 units in the second.
        wheel.OnDrag(Drag(50));
        Host.Run(1f);
        Assert.Equal(1f, e.inpot[0].v);
        Assert.InRange(hero.transform.eulerAngles.y, 29f, 31f);
        Assert.Equal(5f, hero.velocity.magnitude, 1);
        Assert.InRange(Vector3.Distance(start, hero.position), 4f, 5f);
        // Ending the drag clears both inputs, and within a second the hero's velocity settles to
        // zero.
        wheel.OnEndDrag(Drag(0));
        Host.Run(1f);
        Assert.Equal((0f, 0f), (e.inpot[0].h, e.inpot[0].v));
        Assert.Equal(0f, hero.velocity.magnitude, 2);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TrafficDrivesOnUntilThePlayerHitsItAndTheRunEndsBelowZeroLife()
    {
        // Cam_Speed is set to 10 for this level.
        var e = Open(x => x.Cam_Speed = 10);
        // Traffic is spawned at z = 20 as a kinematic body without gravity, moving or parked.
        autorouteracer Traffic(bool move) => Add<autorouteracer>(new Vector3(0, 0, 20), a =>
        {
            a.move = move;
            a.gameObject.AddComponent<Rigidbody>().With(r => (r.isKinematic, r.useGravity) = (true, false));
        });
        autorouteracer moving = Traffic(true), parked = Traffic(false);
        Host.Run(1f);
        // The moving car advances 10 units in a second, from 20 to 30, while the parked one stays
        // put.
        Assert.Equal(30f, moving.transform.position.z, 1);
        Assert.Equal(20f, parked.transform.position.z);

        GameManager.me.life = 20;
        var player = e.player.GetComponent<Collider>();
        // A GameController-tagged collider costs no life.
        Hit(moving, Body("GameController"));
        Assert.Equal(20f, GameManager.me.life);
        // Two player hits are expected to take 10 to 18 life from 20. The hit moving car becomes a
        // dynamic body with gravity, and the parked car stays kinematic.
        Hit(moving, player);
        Hit(parked, player);
        Assert.InRange(GameManager.me.life, 20 - 18, 20 - 10);
        Assert.False(moving.rig.isKinematic || !moving.rig.useGravity || !parked.rig.isKinematic);
        Host.Run(1f);
        // After the hit, the moving car slows to a speed of 3 to 4.
        Assert.InRange(moving.speed, 3f, 4f);
        Assert.False(e.isfinish);
        // From 4 life, one more hit is expected to end the run.
        GameManager.me.life = 4;
        Hit(parked, player);
        Assert.True(e.isfinish);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePlayerRidesInTheCarAndGetsOutAtTheNearestExit()
    {
        // The car gets DriveCarMe and its wheels. The hero gets an animator and a rigidbody.
        var e = Open(x => { Car<DriveCarMe>(Wheels); Hero<Rigidbody>(); });
        // The two UI sets are on-foot and in-car. The "change" object is the switch button that
        // gets hidden later.
        GameObject onFoot = new GameObject("joystick"), inCar = new GameObject("pedals"), button = new GameObject("change");
        // The switch starts with inperso true and a seat offset of one unit up. It leaves the car
        // at points tagged Finish.
        var sw = Add<SwitchPerso>(Vector3.zero, s =>
        {
            (s.inperso, s.off, s.Tag_out, s.bouton_switch) = (true, Vector3.up, Tagg.Finish, button);
            (s.UIperso, s.UIcheval, s.scriptPlayer, s.scriptCheval) = (new[] { onFoot }, new[] { inCar }, new List<MonoBehaviour>(), new List<MonoBehaviour>());
            s.son = s.gameObject.AddComponent<AudioSource>();
        });
        // Two exits are placed at x = 8 and x = -30. After the car moves to x = 4, the first is 4
        // away and the second 34, so the first is picked.
        GameObject near = Point(Tagg.Finish, new Vector3(8, 0, 0)), far = Point(Tagg.Finish, new Vector3(-30, 0, 0));
        Host.Run(1.5f);
        GameObject player = e.player, car = e.car;
        // Seated checks every state that flips between riding and walking. That covers the
        // controlled object, both UI sets, the animator's "mount" flag, the hero's info, gravity
        // and trigger, and the car's drive script and physics. The first check is expected to
        // report riding.
        void Seated(bool inside)
        {
            Assert.Equal((inside ? car : player, inside ? car : player), (e.iam, e.scriptplayer.gameObject));
            Assert.Equal((!inside, inside, !inside), (sw.inperso, inCar.activeSelf, onFoot.activeSelf));
            Assert.Equal((inside, !inside, !inside, inside), (sw.Perso.GetBool("mount"), player.GetComponent<info>().enabled, player.GetComponent<Rigidbody>().useGravity, player.GetComponent<Collider>().isTrigger));
            Assert.Equal((inside, inside, !inside), (car.GetComponent<DriveCarMe>().enabled, car.GetComponent<Rigidbody>().useGravity, car.GetComponent<Rigidbody>().isKinematic));
        }
        Seated(true);
        // A riding hero follows the car each step at the car's position plus the one-unit-up
        // offset.
        car.transform.position += Vector3.right * 4;
        Host.Step();
        Assert.Equal(car.transform.position + Vector3.up, player.transform.position);

        // Pressing "change" gets the hero out, plays the switch sound and places the hero at the
        // nearer exit.
        ETCInput.SetButton("change", true);
        Host.Step();
        Seated(false);
        Assert.True(sw.son.isPlaying);
        Assert.Equal(near.transform.position, player.transform.position);
        // On the next step the switch button is hidden.
        Host.Step();
        Assert.False(button.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GettingIntoAParkedBoxCarSwapsItForThatGarageCar()
    {
        // No car is created, so the hero starts on foot.
        var e = Open(x => { x.create_car = Tagg.nothing; Hero<Rigidbody>(); });
        // Each parked car is an info with iam 1, disabled, created with "Box" passed in; one at x
        // = 3 and one at x = 40.
        info Parked(Vector3 at) => Add<info>(at, i => (i.iam, i.enabled) = (1, false), "Box");
        info close = Parked(new Vector3(3, 0, 0)), away = Parked(new Vector3(40, 0, 0));
        var button = new GameObject("change");
        var sw = Add<SwitchPerso>(Vector3.zero, s =>
        {
            (s.inperso, s.Check_Car, s.off, s.bouton_switch) = (true, true, Vector3.up, button);
            (s.UIperso, s.UIcheval, s.scriptPlayer, s.scriptCheval) = (new GameObject[0], new GameObject[0], new List<MonoBehaviour>(), new List<MonoBehaviour>());
        });
        // After 1.2 s no car has been picked and the button is still hidden. After another second
        // the close box is picked and the button shows.
        Host.Run(1.2f);
        Assert.True(sw.inperso && !button.activeSelf && e.iam == e.player);
        Host.Run(1f);
        Assert.Equal(close.gameObject, sw.Car);
        Assert.True(button.activeSelf);

        // Pressing "change" replaces the close box with a clone of garage car 1 at the box's spot
        // and sets incar to 1. The far box is kept.
        ETCInput.SetButton("change", true);
        Host.Run(1.1f);
        Assert.Equal(("Car1(Clone)", new Vector3(3, 0, 0), 1), (e.car.name, e.car.transform.position, GameManager.me.incar));
        Assert.True(!close && away && e.iam == e.car && !sw.inperso);
        // The rider sits at the box position plus the one-unit-up offset, (3, 1, 0).
        Assert.Equal(new Vector3(3, 1, 0), e.player.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheExitButtonWorksOnlyWhileNothingBlocksTheExit()
    {
        // is_on is set true here and turned off at the end of the test.
        var e = Open(x => x.is_on = true);
        Host.Run(1f);
        GameObject prompt = new GameObject("prompt"), carUi = new GameObject("car ui"), heroUi = new GameObject("hero ui");
        heroUi.SetActive(false);
        // The exit check sits at (3, 0, 2). It controls the prompt and the car/hero UI pair, and
        // starts with the player in the car.
        var exit = Add<check_if_can_out>(new Vector3(3, 0, 2), c => (c.obj, c.Obj_Set_Active, c.player, c.incar) = (prompt, new[] { carUi, heroUi }, e.player, true));
        var button = Add<Button>(Vector3.zero);
        button.onClick.AddListener(exit.bouton);
        Collider wall = Body("Untagged");
        // Before any trigger exit has been seen, a press leaves the player in the car and the
        // prompt hidden.
        Host.Step();
        button.onClick.Invoke();
        Assert.True(exit.incar && !prompt.activeSelf);

        // Once the blocking collider leaves, the prompt shows.
        Hit(exit, wall, "OnTriggerExit");
        Host.Step();
        Assert.True(prompt.activeSelf);
        // A collider staying in the trigger hides the prompt again, and a press does nothing.
        Hit(exit, wall, "OnTriggerStay");
        Host.Step();
        button.onClick.Invoke();
        Assert.True(exit.incar && !prompt.activeSelf);

        // With the exit clear, a press moves the player to the check's position, hides the car UI
        // and shows the hero UI. A second press puts the player back in the car and swaps the UI
        // back.
        Hit(exit, wall, "OnTriggerExit");
        button.onClick.Invoke();
        Assert.Equal((false, false, true, exit.transform.position), (exit.incar, carUi.activeSelf, heroUi.activeSelf, e.player.transform.position));
        button.onClick.Invoke();
        Assert.True(exit.incar && carUi.activeSelf && !heroUi.activeSelf);

        // With is_on off, a collider staying in the trigger does not block: ready stays true.
        e.is_on = false;
        Hit(exit, wall, "OnTriggerStay");
        Assert.True(exit.ready);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheMountTakesItsRidersInputAndSettlesToTheGroundUnlessMounted()
    {
        var e = Open(x => Hero<Basic_anim>());
        // The horse is dropped from y = 3 with an Animator as meca.
        var horse = Add<Cheval>(new Vector3(20, 3, 0), c => c.meca = c.gameObject.AddComponent<Animator>());
        Host.Run(1f);
        // Within a second the horse settles to y between 0.9 and 1.3, is moving, and takes the
        // hero's Basic_anim as its rider.
        Assert.InRange(horse.transform.position.y, 0.9f, 1.3f);
        Assert.True(horse.meca.GetFloat("magnitude") > 0);
        Assert.Same(e.player.GetComponent<Basic_anim>(), horse.perso);

        // The horizontal axis is copied to the animator's "Horizontal" float. After two steps
        // "jump" is false again.
        Host.SetAxis("Horizontal", 1);
        ETCInput.SetButton("Jump", true);
        Host.Step();
        Host.Step();
        Assert.Equal((1f, false), (horse.meca.GetFloat("Horizontal"), horse.meca.GetBool("jump")));

        // Once mounted, the horse no longer settles toward the ground, and its movement magnitude
        // falls to at most 0.1.
        horse.isMount = true;
        float y = horse.transform.position.y;
        Host.Run(2f);
        Assert.Equal(y, horse.transform.position.y);
        Assert.InRange(horse.meca.GetFloat("magnitude"), 0f, 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void APassengerWandersBetweenBonusesUntilSomethingTouchesItThenFallsAndEndsTheRun()
    {
        var e = Open();
        Host.Run(1f);
        // Two bonus points sit 10 units to each side of the passenger, giving it places to walk
        // to.
        LevelScene.Add<Transform>(new Vector3(10, 0, 0), null, "bonus");
        LevelScene.Add<Transform>(new Vector3(-10, 0, 0), null, "bonus");
        // The passenger has a nav agent, a disabled sphere collider, and two limbs that each have
        // a box collider and a rigidbody.
        var body = Add<bodyhelp>(Vector3.zero, b =>
        {
            b.gameObject.AddComponent<Animator>();
            b.nav = b.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
            b.co = b.gameObject.AddComponent<SphereCollider>().With(c => c.enabled = false);
            foreach (var limb in new[] { "arm", "leg" }) Kid(b.gameObject, limb).AddComponent<BoxCollider>().gameObject.AddComponent<Rigidbody>();
        });
        Host.Step();
        // At first the limbs are kinematic, gravity-free triggers, and the main collider stays
        // off.
        Assert.All(body.rig, r => Assert.True(r.isKinematic && !r.useGravity));
        Assert.All(body.col, c => Assert.True(c.isTrigger));
        Assert.False(body.co.enabled);
        var first = body.target;
        // Within four seconds the main collider is on. The passenger has switched target, and the
        // nav agent heads to the new one.
        Host.Run(4f);
        Assert.True(body.co.enabled);
        Assert.NotSame(first, body.target);
        Assert.Equal(body.target.transform.position, body.nav.destination);

        // The "jump" button sets the animator's "ready" flag.
        ETCInput.SetButton("jump", true);
        Host.Step();
        Assert.True(body.meca.GetBool("ready"));
        // The player touching the passenger leaves it standing. A GameController touch makes it
        // fall: the run ends, the agent stops, the animator turns off, and the limbs become solid
        // bodies with gravity.
        Hit(body, e.player.GetComponent<Collider>(), "OnTriggerEnter");
        Assert.False(body.active || e.isfinish);
        Hit(body, Body("GameController"), "OnTriggerEnter");
        Assert.True(body.active && e.isfinish && body.nav.isStopped && !body.meca.enabled);
        Assert.All(body.rig, r => Assert.True(!r.isKinematic && r.useGravity));
        Assert.All(body.col, c => Assert.False(c.isTrigger));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheToolsBuildCarsWithTheBodyPartsOnTheWheelsOrACharacterAboard()
    {
        // The tool gets a car model, a "van" body and two more bodies. Wheel moving is on, with
        // offset up, unit scale and a 90 degree angle.
        var tool = Add<Applycar>(Vector3.zero, a =>
        {
            (a.car, a.body, a.bodys, a.translate_roue) = (CarModel(), BodyModel("van"), new[] { BodyModel("bus"), BodyModel("cab") }, true);
            (a.vv, a.vs, a.vA) = (Vector3.up, Vector3.one, new Vector3(0, 90, 0));
        });
        // A single build yields an object named after the van body. Its van clone sits under
        // "body" at the one-unit-up offset, the "break_L" light is hidden, and the roof stays on
        // the clone.
        tool.one();
        var van = GameObject.Find("van").transform;
        var model = van.Find("body/van(Clone)");
        Assert.Equal(Vector3.up, model.localPosition);
        Assert.False(model.Find("break_L").gameObject.activeSelf);
        Assert.Equal(model, van.Find("body/van(Clone)/roof").parent);
        // Each body wheel part is moved under its tire at zero local position. Its suspension
        // takes the part's place plus the offset: for FL, (-1, 0, 1.5) × 0.9 + up = (-0.9, 1,
        // 1.35).
        for (int i = 0; i < 4; i++)
        {
            var part = van.Find("suspension" + Corners[i] + "/wheel/rim/tire/wheel" + Corners[i]);
            Assert.Equal(Vector3.zero, part.localPosition);
            Assert.Equal(Places[i] * 0.9f + Vector3.up, part.parent.parent.parent.parent.localPosition);
        }
        Assert.Equal(90f, van.Find("suspensionFL/wheel/rim/tire/wheelFL").localEulerAngles.y, 3);
        // Building all of them makes exactly one car each for "bus" and "cab".
        tool.all();
        Assert.Equal((1, 1), (Count("bus"), Count("cab")));

        // A rider is put aboard a kart placed at x = 1, turned by 180 degrees.
        var aboard = Add<ApplyPerso>(Vector3.zero, a => (a.car, a.body, a.bodys, a.offset_rotation) = (Host.Prefab("kart"), Host.Prefab("rider"), new[] { Host.Prefab("elf") }, new Vector3(0, 180, 0)));
        aboard.car.transform.position = Vector3.right;
        aboard.one();
        aboard.all();
        // The rider build is an object named rider(Clone) whose first child, also rider(Clone),
        // sits at the kart's position facing 180 degrees. The elf build is expected to leave
        // exactly two objects named elf(Clone).
        var kart = GameObject.Find("rider(Clone)").transform;
        Assert.Equal((Vector3.right, 180f), (kart.GetChild(0).position, kart.GetChild(0).eulerAngles.y));
        Assert.Equal("rider(Clone)", kart.GetChild(0).name);
        Assert.Equal(1, Count("elf(Clone)") - 1);
        Assert.Empty(Host.Errors);
    }
}
