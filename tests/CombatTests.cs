// Characters and combat: movement, targeting, damage and death, weapons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static LevelScene;
using Object = UnityEngine.Object;

public class CombatTests : World
{
    /// <summary>
    /// Level fills these fields, so each test reads the current level, the player's info and the
    /// first bot.
    /// </summary>
    easy e;
    info player, bot;

    /// <summary>
    /// Calling Level again replaces all three fields with a freshly built fight. The inspector
    /// receives the hero and bot objects before the fight starts.
    /// </summary>
    void Level(Action<GameObject, GameObject> inspector = null, bool basic = false)
    {
        e = Fight(inspector, basic);
        (player, bot) = (e.scriptplayer, FirstBot());
    }

    /// <summary>
    /// Returns the player's displacement over one second. The input stays applied afterwards, so
    /// each later call first clears the previous one.
    /// </summary>
    Vector3 Walk(Action input)
    {
        var from = player.transform.position;
        input();
        Host.Run(1f);
        return player.transform.position - from;
    }

    static gWeapon Gun(GameObject unit) => unit.GetComponentInChildren<gWeapon>();

    [Fact]
    public void ThePlayerMovesFromKeysJoystickAndTouch()
    {
        Level();
        // Horizontal 1 moves about 9–10 units along +z per second. The joystick's Vertical at 0.5
        // moves about half as far along −x, and inpot[0].v at 1 moves along +x.
        Assert.InRange(Walk(() => Host.SetAxis("Horizontal", 1)).z, 9, 10);
        Assert.InRange(Walk(() => { Host.SetAxis("Horizontal", 0); ETCInput.SetAxis("Vertical", 0.5f); }).x, -5, -4.5f);
        Assert.InRange(Walk(() => { ETCInput.SetAxis("Vertical", 0); e.inpot[0].v = 1; }).x, 9, 10);
        // With canmove false the player drifts at most 0.5 units in a second.
        player.canmove = false;
        Assert.InRange(Walk(() => { }).magnitude, 0, 0.5f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABotWalksOrNavigatesToItsTarget()
    {
        // With zone_aggro 5, a bot moved 20 units away closes to within 5 units of the player and
        // then holds its place.
        Level((hero, b) => b.GetComponent<deplace>().zone_aggro = 5);
        Assert.Same(player.gameObject, bot.cib.Target);
        bot.transform.position = Vector3.right * 20;
        Host.Run(3f);
        var still = bot.transform.position;
        Host.Run(1f);
        Assert.InRange(bot.cib.target_distance, 0, 5);
        Assert.InRange(Vector3.Distance(still, bot.transform.position), 0, 0.1f);

        // A second fight whose bot has a NavMeshAgent; that bot must reach the player's position
        // within 0.1 units.
        Level((hero, b) => b.AddComponent<NavMeshAgent>());
        Host.Run(3f);
        Assert.InRange(Vector3.Distance(player.transform.position, bot.transform.position), 0, 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABasicAnimBotKeepsOneTargetOrWandersToARespawnPointAndGroundRaysLookDown()
    {
        var e = BattleScenes.Level();
        // A Respawn point at z 20. Hero A starts 20 units up and hero B at x 10.
        var spot = Point(Tagg.Respawn, new Vector3(0, 0, 20));
        var (a, b) = (BattleScenes.Hero(0, "A", new Vector3(-30, 20, 0)), BattleScenes.Hero(0, "B", new Vector3(10, 0, 0)));
        (b.skill, b.transform.localScale) = (Host.Prefab("Aura"), Vector3.one * 2);
        // Builds a team-1 hero flagged as a bot, with a CharacterController centred one unit up
        // and its auto_target tag set to aim.
        Basic_anim Bot(Tagg aim, Vector3 at)
        {
            var bot = BattleScenes.Hero(1, "Bot", at);
            bot.gameObject.AddComponent<CharacterController>().center = Vector3.up;
            (bot.bot, bot.bot_action.auto_target) = (true, aim);
            return bot;
        }
        // The hunter aims at the Player tag. The walker aims at nothing, so within a second it
        // must reach the Respawn point, within 1 unit.
        var (hunter, walker) = (Bot(Tagg.Player, Vector3.zero), Bot(Tagg.nothing, Vector3.forward * 5));
        Host.Step();
        var first = hunter.Target;
        // Whatever the hunter picks first must stay its target for twenty frames.
        for (int i = 0; i < 20; i++, Host.Step()) Assert.Same(first, hunter.Target);
        Assert.Equal((true, 25f), (a.OnGroud, a.hit_ground_distance));
        Host.Run(1f);
        Assert.InRange(Vector3.Distance(walker.transform.position, spot.transform.position), 0, 1);
        Assert.Equal((Vector3.one, 2f), (b.skill.transform.localScale, b.transform.Find("Aura(Clone)").lossyScale.x));
        var probe = new GameObject("probe");
        probe.transform.position = new Vector3(20, 3, 0);
        // hit_the_ground projects a probe at height 3 straight down to y 0.
        Assert.Equal(new Vector3(20, 0, 0), e.hit_the_ground(probe));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CibleTargetsByInfoTagNavMeshOrClosePlayer()
    {
        Level();
        var cib = bot.cib;
        // A second info one unit to the bot's right; with cible_info set, ChangeTarget must choose
        // it.
        var near = Add<info>(bot.transform.position + Vector3.right);
        Host.Step();
        cib.cible_info = true;
        cib.ChangeTarget();
        Assert.Same(near.gameObject, cib.Target);
        cib.cible_info = false;
        // Special_Target with Gold must land on an object at (5, 0, 0).
        cib.Special_Target(Tagg.Gold);
        Assert.Equal(Vector3.right * 5, cib.Target.transform.position);
        // A cible_player of 100 makes ChangeTarget choose the player.
        cib.cible_player = 100;
        cib.ChangeTarget();
        Assert.Same(player.gameObject, cib.Target);
        (cib.cible_player, cib.cible_nav_mesh, cib.change_max) = (0, true, 0);
        Host.Step();
        var spot = cib.Target.transform.position;
        Assert.InRange(Vector3.Distance(spot, bot.transform.position), 0, 5);
        Host.Step();
        Assert.NotEqual(spot, cib.Target.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HitsKillABotWhichScoresAndLevelsUpThePlayerWhoseDeathEndsTheRun()
    {
        // Criticals are off on both sides so damage can be bounded, and the bot shows its damage
        // text.
        Level((hero, b) => { (hero.GetComponent<info>().dosetup, hero.GetComponent<info>().critique) = (true, 0); var i = b.GetComponent<info>(); (i.dosetup, i.see_txt, i.critique) = (true, true, 0); });
        var gm = GameManager.me;
        // Player life and damage come straight from Calcul. Maximum speed y is 10 plus the
        // character's speed.
        Assert.Equal((gm.Calcul(cc.Player_life), gm.Calcul(cc.Player_dmg), 10 + gm.perso[0].speed), (player.life, player.pow_atk, player.dep.max_speed.y));
        // Bot life must be a whole number of player hits between 10 and 50, matching the range in
        // the Calcul tests.
        float life = bot.life, blows = life / player.pow_atk;
        Assert.True(blows == (int)blows && blows >= 10 && blows <= 50);
        // Two hits in the same frame remove only between one hit and 1.1 hits of life, so the
        // second hit does not land.
        bot.takedmg(player);
        bot.takedmg(player);
        Host.Step();
        Assert.InRange(life - bot.life, player.pow_atk, player.pow_atk * 1.1f);
        var txt = GameObject.Find("txt_dmg(Clone)").GetComponent<TextMesh>();
        Assert.InRange(float.Parse(txt.text), player.pow_atk, player.pow_atk * 1.1f + 1);
        Assert.Equal((10, true), (txt.fontSize, bot.meca.GetBool("hit")));

        int level = gm.perso[0].level;
        // Waits 0.2 s so the next hit is not blocked. Setting life to 1 then makes that hit fatal.
        Host.Run(0.2f);
        bot.life = 1;
        bot.takedmg(player);
        // Death sets both flags, disables the gun and collider, raises the player's level by one
        // and scores 88–120.
        Assert.True(bot.dead && bot.meca.GetBool("dead"));
        Assert.False(Gun(bot.gameObject).enabled || bot.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(level + 1, gm.perso[0].level);
        Assert.InRange(e.score, 88, 120);
        // One frame later the bot object and its components are destroyed.
        Host.Step();
        Assert.False(bot || bot.dep || bot.cib);
        // Hitting the player for its whole life ends the run on the next frame, and an Ending
        // appears.
        player.Hit(player.life);
        Host.Step();
        Assert.True(e.isfinish && player.dead && Object.FindObjectOfType<Ending>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CriticalsMultipliersGuardsAndABossDeath()
    {
        // A critique of 100 with factor 2 makes the hit critical. destroy_after of −1 keeps the
        // bot alive after death.
        Level((hero, b) => { var i = b.GetComponent<info>(); (i.see_txt, i.critique, i.critique_factor, i.destroy_after, i.life) = (true, 100, 2, -1, 100); });
        player.pow_atk = 10;
        player.fast = ScriptableObject.CreateInstance<zmeca>();
        player.fast.Dmg_Multiplier = 2;
        bot.takedmg(player);
        // Damage 10 × multiplier 2 × critical 2 = 40, with up to 10% more, leaves life between 56
        // and 60.
        Assert.InRange(bot.life, 100 - 44, 100 - 40);
        Host.Step();
        var txt = GameObject.Find("txt_dmg(Clone)").GetComponent<TextMesh>();
        // Critical text is red at size 20, against size 10 for a normal hit.
        Assert.Equal((20, Color.red), (txt.fontSize, txt.color));
        bot.fast = ScriptableObject.CreateInstance<zmeca>();
        // invu on the bot's zmeca blocks the next hit. The 0.2 s wait first clears the previous
        // hit's window.
        bot.fast.invu = true;
        Host.Run(0.2f);
        float life = bot.life;
        bot.takedmg(player);
        Assert.Equal(life, bot.life);

        var gm = GameManager.me;
        (bot.fast, bot.boss, e.score) = (null, true, 0);
        int ilvl = gm.ilvl, loot = gm.fakeloot;
        bot.Hit(1000);
        Assert.True(e.youwin && bot.dead && bot.CompareTag("Untagged"));
        Assert.InRange(e.score, 2500, 5000);
        Assert.Equal((ilvl + 1, loot + 1), (gm.ilvl, gm.fakeloot));
        Host.Run(1f);
        // Because of destroy_after −1 the boss still exists a second later, and the run is not
        // finished.
        Assert.True(bot && !e.isfinish);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThePlayersMissileHitsTheBotAmmoReloadsAndTheBotFiresWhenItsRaySeesThePlayer()
    {
        Level((hero, b) =>
        {
            var gun = Gun(hero);
            gun.sound = new[] { new AudioClip() };
            (gun.CanUse, gun.speed, gun.homming, gun.fireRate, gun.munition_max, gun.timeRecharge) = (true, 10, true, 0.1f, 2, 1);
            gun.missile.GetComponent<gMissile>().prefab_destroy = Host.Prefab("Boom");
            (Gun(b).TryUse, b.GetComponent<deplace>().zone_aggro, b.GetComponent<deplace>().enabled, b.GetComponent<info>().life) = (true, 10, false, 50);
        });
        // Missiles are told apart by the info that fired them.
        gMissile[] Shots(info by) => Object.FindObjectsOfType<gMissile>().Where(m => m.mono == by).ToArray();
        bot.transform.position = Vector3.forward * 5;
        ETCInput.SetButton("fire", true);
        Host.Step();
        ETCInput.SetButton("fire", false);
        var missile = Shots(player)[0];
        // The missile records the player as root, the bot as target and atk 1, and the gun's sound
        // plays.
        Assert.Equal((player.gameObject, bot.gameObject, 1, true), (missile.root, missile.target, missile.atk, Gun(player.gameObject).GetComponent<AudioSource>().isPlaying));
        Host.Run(0.3f);
        // At speed 10, the missile has travelled about 3 units along z after 0.3 s.
        Assert.Equal(3, missile.transform.position.z, 0);
        // Steps until the bounds overlap, at most 50 frames, then delivers the trigger message
        // directly.
        for (int i = 0; i < 50 && !bot.GetComponent<Collider>().bounds.Intersects(missile.GetComponent<Collider>().bounds); i++) Host.Step();
        missile.SendMessage("OnTriggerEnter", bot.GetComponent<Collider>());
        Host.Step();
        // The bot loses between 5 and 5.5 life; the missile is gone, leaving exactly one Boom.
        Assert.InRange(bot.life, 44.5f, 45);
        Assert.Equal((false, 1), ((bool)missile, Count("Boom(Clone)")));

        ETCInput.SetButton("fire", true);
        Host.Run(2f);
        ETCInput.SetButton("fire", false);
        // Holding fire for two seconds leaves exactly three player missiles, and the bot has fired
        // none.
        Assert.Equal(3, Shots(player).Length);
        Assert.Empty(Shots(bot));
        // Turning the bot towards the player at the origin makes it fire a single shot within 0.3
        // s.
        bot.transform.rotation = Quaternion.LookRotation(Vector3.back);
        Host.Run(0.3f);
        var shot = Assert.Single(Shots(bot));
        // Neither the firing bot nor another team-1 info is hurt by its own shot, and player life
        // still reads 5. Hitting the player kills it.
        shot.SendMessage("OnTriggerEnter", bot.GetComponent<Collider>());
        shot.SendMessage("OnTriggerEnter", Add<info>(Vector3.zero, i => i.team = 1).gameObject.AddComponent<BoxCollider>());
        Assert.Equal(5, player.life);
        shot.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(player.dead);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BlastsParticlesAndGrenadesHurtAndPushAndAJumpLands()
    {
        Level((hero, b) =>
        {
            var m = Gun(hero).missile.GetComponent<gMissile>();
            (m.Explode_After, m.Explo_send_takedmg, Gun(hero).atk, Gun(hero).speed) = (0.5f, true, 3, 4);
            (b.AddComponent<Rigidbody>().useGravity, b.GetComponent<info>().life, b.GetComponent<deplace>().enabled) = (false, 50, false);
        });
        var body = bot.GetComponent<Rigidbody>();
        bot.transform.position = Vector3.forward * 5;
        Gun(player.gameObject).oneshoot();
        Host.Run(0.8f);
        // The blast takes 3 to 3.3 life and pushes the bot along +z.
        Assert.InRange(bot.life, 50 - 3.3f, 50 - 3);
        Assert.True(body.velocity.z > 0);

        body.velocity = Vector3.zero;
        // A damage-7 particle collider with rig_boost. Its layer mask is copied into the particle
        // system's collision settings.
        var spray = Add<Parcticule_Collision>(Vector3.zero, p => { p.gameObject.AddComponent<ParticleSystem>(); (p.dmg, p.rig_boost, p.layerMask) = (7, true, 1 << Ground); });
        Assert.Equal(1 << Ground, spray.GetComponent<ParticleSystem>().collision.collidesWith.value);
        Host.Run(0.2f);
        var hit = new ParticleCollisionEvent(bot.transform.position, Vector3.right * 3);
        spray.GetComponent<ParticleSystem>().SetCollisionEvents(bot.gameObject, hit, hit);
        spray.SendMessage("OnParticleCollision", bot.gameObject);
        // The particle hit takes a further 7 to 7.7 life and sets the bot's velocity to exactly
        // 100 × fixedDeltaTime along +x.
        Assert.InRange(bot.life, 50 - 3.3f - 7.7f, 50 - 3 - 7);
        Assert.Equal(Vector3.right * 100 * Time.fixedDeltaTime, body.velocity);

        // A grenade aimed at the bot with durer 1. After 0.34 s it must be arcing above y 3 and
        // between z 1 and 5.
        var grenade = Add<ggrenade>(Vector3.zero, g => { g.gameObject.AddComponent<BoxCollider>(); g.gameObject.AddComponent<Rigidbody>(); (g.target, g.durer, g.sfx) = (bot.transform.position, 1, Host.Prefab("Fire")); });
        Host.Run(0.34f);
        var p = grenade.transform.position;
        Assert.True(p.y > 3 && p.z > 1 && p.z < 5);
        body.velocity = Vector3.zero;
        // Keeps the bot one unit ahead of the grenade until the grenade is destroyed. It must
        // leave one Fire and push the bot faster than 1.
        for (int i = 0; grenade && i < 50; i++, Host.Step()) bot.transform.position = grenade.transform.position + Vector3.forward;
        Assert.Equal((false, 1), ((bool)grenade, Count("Fire(Clone)")));
        Assert.True(body.velocity.magnitude > 1);

        // Two Easy-tagged marks at x 6 and x 3 on row z 9. The jumper starts at x 0 on the same
        // row.
        foreach (var x in new[] { 6, 3 }) new GameObject("mark") { tag = "Easy" }.transform.position = new Vector3(x, 0, 9);
        var jumper = Add<mijump>(new Vector3(0, 0, 9), j => { j.gameObject.AddComponent<Animator>(); (j.transform_pos, j.durer) = (j.transform, 0.5f); }, "Easy");
        Host.Step();
        jumper.Try_Jump();
        Host.Run(0.1f);
        Assert.True(jumper.transform.position.y > 1 && jumper.meca.GetBool("atka"));
        Host.Run(0.5f);
        // After rising and playing atka, the jumper lands exactly on the nearer mark, (3, 0, 9).
        Assert.Equal(new Vector3(3, 0, 9), jumper.transform.position);
        Assert.Empty(Host.Errors);
    }
}
