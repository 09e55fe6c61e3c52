// Football (Ballon and the match manager sport).
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BattleScenes;
using static LevelScene;

/// <summary>
/// Each test builds the pitch with LevelScene.Football and drives the ball by sending it collision
/// and trigger messages directly.
/// </summary>
public class FootballTests : World
{
    /// <summary>
    /// Finds a player by object name and returns its Basic_anim.
    /// </summary>
    static Basic_anim Player(string name) => GameObject.Find(name).GetComponent<Basic_anim>();

    [Fact]
    public void AShotBouncesOffAPlayerTowardTheOtherGoalAndAGoalScoresAndResetsThePitch()
    {
        var ball = Football();
        int goals = 0;
        ball.action.AddListener(() => goals++);
        Host.Run(0.5f);
        var (striker, keeper) = (Player("Striker"), Player("Keeper"));
        // The ball moves along +z at 10 before it touches the keeper, which sets up the bounce
        // checked below.
        ball.rig.velocity = new Vector3(0, 0, 10);
        ball.SendMessage("OnCollisionEnter", new Collision { collider = keeper.GetComponent<Collider>() });
        var bounce = ball.rig.velocity;
        // The bounce turns the ball toward negative x while it keeps moving forward, with both
        // parts above 4, and plays the hit sound.
        Assert.True(bounce.x < -4 && bounce.z > 4 && ball.Son_Hit.isPlaying);
        // A keeper touch records Last_hit as 2 and emits 20 particles.
        Assert.Equal((2, 20), (ball.Last_hit, ball.partile.emitted));
        Host.Step();
        // One step later the speed is scaled by 1.5 and boost reads 1.
        Assert.Equal(bounce.magnitude * 1.5f, ball.rig.velocity.magnitude, 3);
        Assert.Equal(1f, ball.boost);

        // The striker is moved away first, so the reset can be seen putting it back.
        striker.transform.position = new Vector3(12, 0, 3);
        // Entering trigger b2 scores for side 1: the score and its text update, the action
        // listener fires once, and one Fireworks clone appears.
        ball.SendMessage("OnTriggerEnter", ball.b2);
        Assert.Equal((1, 0, "1", "0", 1, 1), (ball.scor1, ball.scor2, ball.T1.text, ball.T2.text, goals, Count("Fireworks(Clone)")));
        Assert.True(ball.Image_But.activeSelf && ball.Son_Goal.isPlaying);
        // A goal resets the pitch: the ball goes to Vector3.up and stops, and the striker returns
        // to (-5, 0, 0).
        Assert.Equal((Vector3.up, Vector3.zero, new Vector3(-5, 0, 0)), (ball.transform.position, ball.rig.velocity, striker.transform.position));
        Assert.InRange(easy.me.score, 1000, 2499);
        // After 0.6 seconds the goal image is hidden again.
        Host.Run(0.6f);
        Assert.False(ball.Image_But.activeSelf);

        // A striker touch sets Last_hit to 1, and trigger b1 then scores for side 2.
        ball.SendMessage("OnCollisionEnter", new Collision { collider = striker.GetComponent<Collider>() });
        ball.SendMessage("OnTriggerEnter", ball.b1);
        Assert.Equal((1, 1, 1, "1"), (ball.Last_hit, ball.scor1, ball.scor2, ball.T2.text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheBallTellsSportWhoHoldsItAboutGoalsInFrontOfTheMouthAndAboutBallsOut()
    {
        var ball = Football();
        // The "but"-tagged North body becomes team 0's attack position, and a Text is given for
        // its score.
        var (e, north) = (easy.me, Body("but", "North"));
        (e.team[0].atk_pos, e.team[0].txt_score) = (north.gameObject, Make<Text>("home"));
        Host.Run(0.5f);
        var (striker, keeper) = (Player("Striker"), Player("Keeper"));
        void Meet(Component c) => ball.SendMessage("OnTriggerEnter", c.GetComponent<Collider>());
        Meet(striker);
        // The first player the ball meets becomes its follow target and sport's controler, with no
        // previous holder pp.
        Assert.Equal((striker.gameObject, striker, null), (ball.follow, sport.me.controler, sport.me.pp));
        Meet(keeper);
        Meet(striker);
        // After the keeper takes the ball and the striker wins it back, the striker is both
        // controler and pp.
        Assert.Equal((striker, striker), (sport.me.controler, sport.me.pp));

        // Meeting the goal from (20, 0, 5) scores nothing and leaves the striker holding the ball.
        striker.transform.position = new Vector3(20, 0, 5);
        Meet(north);
        Assert.Equal((0, striker), (e.team[0].score, sport.me.controler));
        // With striker and ball at (20, 0, 1), in front of the goal mouth, the goal counts. youwin
        // is set, the holder is cleared and the pitch is reset.
        striker.transform.position = ball.transform.position = new Vector3(20, 0, 1);
        Meet(north);
        Assert.Equal((1, "1", true, null, null), (e.team[0].score, e.team[0].txt_score.text, e.youwin, sport.me.controler, ball.follow));
        Assert.Equal((Vector3.up, new Vector3(-5, 0, 0)), (ball.transform.position, striker.transform.position));

        Meet(keeper);
        (keeper.transform.position, ball.transform.position, ball.rig.velocity) = (new Vector3(0, 0, 40), new Vector3(0, 1, 41), Vector3.forward);
        Meet(Body("out", "touchline"));
        // A ball out clears the holder, resets the ball to Vector3.up at rest and moves the keeper
        // to (5, 0, 0), with no score change on either side.
        Assert.Equal((null, Vector3.up, Vector3.zero, new Vector3(5, 0, 0)), (sport.me.controler, ball.transform.position, ball.rig.velocity, keeper.transform.position));
        Assert.Equal((1, 0), (e.team[0].score, ball.scor1));
        Assert.Empty(Host.Errors);
    }
}
