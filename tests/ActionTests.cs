// Action buttons, Use actions and animation helpers of the characters.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static LevelScene;
using Object = UnityEngine.Object;

/// <summary>
/// Each fact builds its scene with helpers such as Fight, Add and Point, moves time with Host.Run
/// or Host.Step, and ends by requiring Host.Errors to be empty.
/// </summary>
public class ActionTests : World
{
    /// <summary>
    /// Makes a T at the origin whose object also carries an Image and a UI Button, both added
    /// before the caller's inspector runs.
    /// </summary>
    static T Button<T>(Action<T> inspector) where T : Component
        => Add<T>(Vector3.zero, b => { b.gameObject.AddComponent<Image>(); b.gameObject.AddComponent<Button>(); inspector(b); });
    static void Press(Component b) => ((IPointerDownHandler)b).OnPointerDown(new PointerEventData(null));

    [Fact]
    public void AnActionButtonDrivesThePlayerThenWaitsForItsFillAndCost()
    {
        var player = Fight().scriptplayer;
        var meca = player.meca;
        // -1 means OnResest was not raised; after the real press it must hold 3, the sevent set
        // below.
        int reset = -1, clicks = 0;
        btplay.Resest on = n => reset = n;
        // The event is static, so the handler comes off again before any assertion could fail and
        // leave it attached for later tests.
        btplay.OnResest += on;
        var bt = Button<btplay>(b => (b.pact, b.trig, b.bol, b.action, b.sevent, b.boost) = (Paction.atka, true, true, 2, 3, true));
        bt.GetComponent<Button>().onClick.AddListener(() => clicks++);
        (player.Energie, player.dep.can_boost) = (3, true);
        // At 0.5 s the press is refused: fill 0.5 (rounded to 3 places), button not interactable,
        // no click.
        Host.Run(0.5f);
        Press(bt);
        Assert.Equal((0.5f, false, 0), ((float)Math.Round(bt.img.fillAmount, 3), bt.bt.interactable, clicks));
        Host.Run(0.6f);
        Press(bt);
        btplay.OnResest -= on;
        // Expected: atka set, random 2 from the action, a boost of 10 in x, energy down from 3 to
        // 0 and exactly one click.
        Assert.True(meca.GetBool("atka") && meca.GetFloat("random") == 2 && player.dep.boost.x == 10);
        Assert.Equal((3, 1, 0), (reset, clicks, player.Energie));
        ((IPointerUpHandler)bt).OnPointerUp(null);
        Assert.False(meca.GetBool("atka"));
        // With cost 5 and no energy the button stays disabled through 1.5 s; giving 5 energy
        // enables it within one step.
        bt.cost = 5;
        Host.Run(1.5f);
        Assert.False(bt.bt.interactable);
        player.Energie = 5;
        Host.Step();
        Assert.True(bt.bt.interactable);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EventButtonsSkillBarAndMyPlayerButtons()
    {
        var e = Fight();
        int atk = -1;
        easy.FastEvent on = g => atk = g;
        easy.onatk += on;
        var ev = Button<btevent>(b => b.doo = doEvent.doatk);
        Host.Run(1.1f);
        Press(ev);
        easy.onatk -= on;
        Host.Step();
        Assert.Equal((0, false), (atk, ev.bt.interactable));

        GameManager.me.igot_now_skill = new List<int> { 1, 0 };
        var icons = new[] { new Sprite(), new Sprite() };
        var bar = Add<skillBar>(Vector3.zero, s => s.ico = icons);
        // ToArray creates both slots, as children of the bar in order, before the step; the index
        // i itself is not used.
        var slots = new[] { 0, 1 }.Select(i => Button<btplay>(b => b.transform.SetParent(bar.transform))).ToArray();
        Host.Step();
        // The skill list {1, 0} picks the sprites, so slot 0 shows icons[1]; action and sevent
        // follow the slot index instead.
        Assert.Equal((icons[1], 0, 0, icons[0], 1, 1), (slots[0].img.sprite, slots[0].action, slots[0].sevent, slots[1].img.sprite, slots[1].action, slots[1].sevent));

        var meca = e.scriptplayer.meca;
        e.scriptplayer.gameObject.AddComponent<MyPlayer>();
        e.car = Point(Tagg.nothing, Vector3.right * 50);
        var stone = new GameObject("stone") { tag = "Stone" }.AddComponent<ETCButton>();
        // Sets a named button through ETCInput, then steps one frame so the change is read.
        void Tap(string name, bool down) { ETCInput.SetButton(name, down); Host.Step(); }
        Tap("Shoot", true);
        Assert.True(meca.GetBool("atk"));
        Tap("Shoot", false);
        Assert.True(meca.GetBool("atka") && !meca.GetBool("atk"));
        Tap("CallMount", true);
        Assert.True(e.car.transform.position == e.scriptplayer.transform.position && Sonman.me.boost.isPlaying);
        Tap("CallMount", false);
        Assert.False(stone.activated);
        Host.Run(1.5f);
        Assert.True(stone.activated);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AUseThePlayerTouchesPaysAndRunsItsEffectsOrSaysNoMoney()
    {
        var e = Fight();
        var gm = GameManager.me;
        var player = e.scriptplayer.GetComponent<Collider>();
        var gate = Point(Tagg.Finish, new Vector3(7, 0, 7)).transform;
        // Each shop Use stands at (1, 1, 1) with a box collider, is ready at once and costs 60
        // gems.
        Use Shop(Action<Use> inspector) => Add<Use>(Vector3.one, u => { u.gameObject.AddComponent<BoxCollider>(); (u.ready_to_active, u.gemme_cost) = (true, 60); inspector(u); });
        var use = Shop(u => (u.addscore, u.Insta_forever, u.info, u.bonus.perso_atk, u.Move_Here, u.You_Win, u.finish, u.destroy) = (Vector2.one * 40, Host.Prefab("Chest"), "Bought", 2, gate, true, true, 0));
        var dear = Shop(u => u.addscore = Vector2.one * 1000);
        (gm.gemme, e.score) = (100, 0);
        int atk = gm.perso[0].atk;
        Host.Step();
        // A body tagged GameController buys nothing: gems stay at 100.
        use.OnTriggerEnter(Body("GameController"));
        Assert.Equal(100, gm.gemme);
        // The player pays 60 of 100, leaving 40 gems; score rises by 40, attack by 2 and one Chest
        // clone appears.
        use.OnTriggerEnter(player);
        Assert.Equal((40, 40, "Bought", atk + 2, 1), (gm.gemme, e.score, e.info, gm.perso[0].atk, Count("Chest(Clone)")));
        Assert.True(e.youwin && e.isfinish && e.iam.transform.position == gate.position);
        // 40 gems are under the cost of 60, so gems and score stay and the info says No Money.
        dear.OnTriggerEnter(player);
        Assert.Equal((40, 40, "No Money"), (gm.gemme, e.score, e.info));
        // With destroy 0 the bought Use is gone after one step, so Unity's object test reads
        // false.
        Host.Step();
        Assert.False(use);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AUseRunsOnPressAfterItsDelayOnContactWhenAllowedAndRearms()
    {
        var e = Fight();
        int fired = 0;
        var use = Add<Use>(Vector3.zero, u => { u.gameObject.AddComponent<Button>(); (u.after, u.reactive_after) = (0.5f, 1); u.action.AddListener(() => fired++); });
        ((IPointerUpHandler)use).OnPointerUp(null);
        Host.Run(0.4f);
        Assert.Equal(0, fired);
        Host.Run(0.2f);
        // The first contact comes before Active_Collision is set; after both contacts the run
        // count is expected to be exactly 1.
        var touch = new Collision { collider = e.scriptplayer.GetComponent<Collider>() };
        use.SendMessage("OnCollisionEnter", touch);
        use.Active_Collision = true;
        use.SendMessage("OnCollisionEnter", touch);
        Assert.Equal(1, fired);
        // After the 1 s rearm a contact runs the action again, and send_Obj is the touching player
        // object.
        Host.Run(1f);
        use.SendMessage("OnCollisionEnter", touch);
        Assert.Equal((2, e.scriptplayer.gameObject), (fired, use.send_Obj));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AUseKeepsItsHeroRunsOnReleaseWithoutAButtonAndLoadsItsScene()
    {
        Fight();
        var gm = GameManager.me;
        // iam 1 aims the bonus at perso[1]: two after_hit calls add 2 to its attack and leave
        // perso[0] unchanged.
        var hero = Add<Use>(Vector3.zero, u => (u.iam, u.bonus.perso_atk) = (1, 1));
        var (atk0, atk1) = (gm.perso[0].atk, gm.perso[1].atk);
        hero.after_hit();
        hero.after_hit();
        Assert.Equal((atk0, atk1 + 2), (gm.perso[0].atk, gm.perso[1].atk));
        // No Button is added; the release alone loads Menu within 0.1 s.
        var door = Add<Use>(Vector3.zero, u => u.scene = "Menu");
        ((IPointerUpHandler)door).OnPointerUp(null);
        Host.Run(0.1f);
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StateBehavioursAndBotAttacksDriveTheUnit()
    {
        // Set up before the battle starts: the hero gets an atk Use child, mecaenable and a
        // MecaBot the player must not keep; the other unit attacks with atkb at once.
        var e = Fight((hero, b) =>
        {
            var use = new GameObject("atk").AddComponent<Use>();
            (use.addscore, use.transform.parent) = (Vector2.one, hero.transform);
            hero.GetComponentInChildren<Animator>().gameObject.AddComponent<mecaenable>();
            hero.AddComponent<MecaBot>();
            (b.AddComponent<MecaBot>().wait, b.GetComponent<MecaBot>().strs) = (0, new[] { "atkb" });
            b.AddComponent<MecaMagnitude>();
        });
        var (player, bot) = (e.scriptplayer, FirstBot());
        var meca = player.meca;
        Host.Run(0.5f);
        Assert.True(bot.meca.GetBool("atkb") && bot.meca.GetFloat("magnitude") > 0 && !player.GetComponent<MecaBot>());
        // A step with time stopped must not give a NaN magnitude; the scale is restored before
        // asserting, so a failure cannot leave time frozen for later tests.
        Time.timeScale = 0;
        Host.Step();
        Time.timeScale = 1;
        Assert.False(float.IsNaN(bot.meca.GetFloat("magnitude")));

        var z = ScriptableObject.CreateInstance<zmeca>();
        (z.use_action, z.use_at_start, z.shoot, z.setbool, z.canmove, z.idle) = (Paction.atk, "shoot", true, "jump", false, true);
        e.score = 0;
        meca.SetBool("jump", true);
        z.OnStateEnter(meca, default, 0);
        z.OnStateUpdate(meca, default, 0);
        var gun = player.GetComponentInChildren<gWeapon>();
        // Enter plus one update give shooting, idle on, jump off, movement stopped, the state
        // stored as fast, score 1 and one gMissile.
        Assert.True(gun.shoot && meca.GetBool("idle") && !meca.GetBool("jump") && !player.canmove);
        Assert.Equal((z, 1, 1), (player.fast, e.score, Object.FindObjectsOfType<gMissile>().Length));
        z.OnStateExit(meca, default, 0);
        Assert.False(gun.shoot);
        var zb = ScriptableObject.CreateInstance<zbase>();
        zb.hit = true;
        zb.OnStateEnter(meca, default, 0);
        Assert.True(meca.GetBool("hit"));

        // mecaenable is 1 after 0.4 s in atk, then 0.4 after 0.2 s in move, a drop of 0.6.
        var enable = meca.GetComponent<mecaenable>();
        meca.Play("atk");
        Host.Run(0.4f);
        Assert.Equal(1, enable.value);
        meca.Play("move");
        Host.Run(0.2f);
        Assert.Equal(0.4f, enable.value, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABasicAnimPlayerRunsAndAimLookRootMotionIKAndSmallHelpersWork()
    {
        var e = Fight((hero, b) =>
        {
            hero.AddComponent<Rigidbody>().useGravity = false;
            (hero.AddComponent<Myik>().Speed, hero.GetComponent<Myik>().lookat) = (1, true);
            var gun = hero.GetComponentInChildren<gWeapon>();
            (gun.hand_droite, gun.hand_gauche) = (gun.transform, gun.transform.parent);
            b.GetComponentInChildren<Animator>().gameObject.AddComponent<LookAt>();
        }, true);
        var player = e.scriptplayer;
        var (meca, anim, from) = (player.meca, player.GetComponent<Basic_anim>(), player.transform.position);
        // Yaw in degrees: scaling by (1, 0, 1) drops the height difference, so a target straight
        // along +x gives 90.
        float Yaw(Transform from, Vector3 to) => Quaternion.LookRotation(Vector3.Scale(to - from.position, new Vector3(1, 0, 1))).eulerAngles.y;
        var model = FirstBot().meca.transform;
        Assert.Equal(Yaw(model, player.transform.position), model.eulerAngles.y, 1);
        // A second with Horizontal at 1 turns the player to yaw 90 and carries it 13 to 15 units
        // along x.
        Host.SetAxis("Horizontal", 1);
        Host.Run(1f);
        Assert.False(anim.bot || anim.boss);
        Assert.Equal(90, player.transform.eulerAngles.y, 1);
        Assert.InRange(player.transform.position.x - from.x, 13, 15);
        Host.SetAxis("Horizontal", 0);
        (meca.deltaPosition, meca.rootRotation) = (Vector3.forward * 0.1f, Quaternion.Euler(0, 30, 0));
        // Root motion of 0.1 forward gives a velocity of 5 forward, a factor of 50; the IK pass
        // puts the right hand on the gun at weight 1.
        player.SendMessage("OnAnimatorMove");
        player.SendMessage("OnAnimatorIK");
        var body = player.GetComponent<Rigidbody>();
        Assert.Equal((Vector3.forward * 5, 30f), (body.velocity, body.rotation.eulerAngles.y));
        Assert.Equal((1f, player.GetComponentInChildren<gWeapon>().transform.position), (meca.GetIKPositionWeight(AvatarIKGoal.RightHand), meca.GetIKPosition(AvatarIKGoal.RightHand)));

        var turret = Add<see_angle>(Vector3.back * 20);
        var barrel = new GameObject("barrel").transform;
        barrel.SetParent(turret.transform, false);
        // Both Enemy points are √101 ≈ 10.05 from the turret at (0, 0, -20); the expected one, (1,
        // 0, -10), lies almost straight ahead along +z.
        Point(Tagg.nothing, new Vector3(1, 0, -10)).tag = Point(Tagg.nothing, new Vector3(-10, 0, -19)).tag = "Enemy";
        var look = Add<fastlook>(Vector3.right * 9, f => f.iny = true);
        anim.Target = model.gameObject;
        var label = Add<console>(Vector3.zero, c => (c.tt, c.basic) = (new GameObject().AddComponent<Text>(), anim));
        var ghost = new GameObject("ghost").AddComponent<Animator>();
        Add<fast_move>(Vector3.one * 3, f => (f.ooo, f.meca) = (ghost.gameObject, true));
        var txt = Add<Txt>(Vector3.zero, t => (t.txt, t.Dmg) = (t.gameObject.AddComponent<TextMesh>(), 42));
        Host.Run(0.2f);
        // The barrel direction (1, 1, 10) is the offset (1, 0, 10) to the chosen point, raised by
        // 1 in y.
        Assert.Equal((new Vector3(1, 0, -10), Quaternion.LookRotation(new Vector3(1, 1, 10))), (turret.target.transform.position, barrel.rotation));
        Assert.Equal(Yaw(look.transform, player.transform.position), look.transform.eulerAngles.y, 1);
        Assert.Equal(("Truemodel", "42", Vector3.one * 3, 0.6f), (label.tt.text, txt.txt.text, ghost.transform.position, ghost.GetFloat("Speed")));
        Assert.NotEqual(Quaternion.identity, Add<fixrotation>(Vector3.zero).transform.rotation);
        Host.Run(1f);
        Assert.False(txt);
        Assert.Empty(Host.Errors);
    }
}
