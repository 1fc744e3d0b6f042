/*
 * Drives scenes through the Play helpers: each test loads a scene, places a body with Play.Put,
 * advances whole frames with Play.Run or Play.RunUntil, then checks positions, velocities, texts,
 * sprite names and colours. Positions and speeds are checked in frames of 1/60 second, so one
 * second is Run(60). Together they cover turrets being caught, dropped and pulling or pushing,
 * ring animation, boost pads, camera turns and the IsSameOrSubclassOf helper.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FieldTests
{
    [Fact]
    public void BallCatchesTurretsForItsColourAndDropsTheOldestBehindIt()
    {
        var ball = Play.Begin("2Player");
        GameObject blue = GameObject.Find("Tower1"), red = GameObject.Find("Tower2");
        string Icon() => GameObject.Find("BlueTowersIcon").GetComponent<SpriteRenderer>().sprite.name;
        // By then the serve has come back blue off Player1, and the turrets are on the field.
        Play.Run(60);
        Assert.Contains(blue, TowerGameController.instance.towers);
        // Each placement rests 0.4 inside a turret, Tower1 at (3, 2) and then Tower2 at (3, -2),
        // so one frame is enough for the ball to take it.
        Play.Put(ball, 3, 1.6f, 0, 0);
        Play.Run(1);
        Play.Put(ball, 3, -1.6f, 0, 0);
        Play.Run(1);
        // Both turrets are hidden, and Tower1 also leaves the controller's towers list.
        Assert.False(blue.activeSelf || red.activeSelf);
        Assert.DoesNotContain(blue, TowerGameController.instance.towers);
        // Comparing a tuple checks the counter text and the icon's sprite name in one assertion.
        Assert.Equal(("2", "repel"), (Play.Text("BlueTowers"), Icon()));
        Play.Put(ball, 0, 0, 5, 0);
        // The ball moves +x at 5, and LeftArrow is held for one frame. The turret that comes back
        // is Tower1, the first one caught.
        Play.Run(1, KeyCode.LeftArrow);
        Assert.True(blue.activeSelf);
        // The dropped turret lands 0.6 behind the ball on x, to three decimals.
        Assert.Equal(ball.transform.position.x - .6f, blue.transform.position.x, 3);
        Assert.Equal(("1", "attract"), (Play.Text("BlueTowers"), Icon()));
    }

    [Fact]
    public void ATurretDroppedOutsideTheFieldStaysHeld()
    {
        var ball = Play.Begin("2Player");
        var tower = GameObject.Find("Tower1");
        Play.Put(ball, 3, 2, 0, 0);
        Play.Run(1);
        // The first drop is tried at x = -7.3, with A held for one frame.
        Play.Put(ball, -7.3f, 0, 5, 0);
        Play.Run(1, KeyCode.A);
        // The second drop is tried at y = 4.2, moving down. One plain frame runs before A is held
        // again.
        Play.Put(ball, 0, 4.2f, 0, -5);
        Play.Run(1);
        Play.Run(1, KeyCode.A);
        // After both tries the turret is still hidden and still counted in RedTowers.
        Assert.False(tower.activeSelf);
        Assert.Equal("1", Play.Text("RedTowers"));
    }

    [Fact]
    public void AfterTheirFirstSecondBlueTurretsPushAndRedOnesPullWeakerWithDistance()
    {
        var ball = Play.Begin("2Player");
        // Tower1, blue, stands at (3, 2) and Tower2, red, at (3, -2).
        float Pushed(float y)
        {
            // The ball starts at rest each time, so the y velocity after one frame is the whole
            // push from the turrets.
            Play.Put(ball, 3, y, 0, 0);
            Play.Run(1);
            return ball.velocity.y;
        }
        // Inside the first second no turret acts on the ball yet.
        Assert.Equal(0, Pushed(2.6f));
        // Sixty frames is one second.
        Play.Run(60);
        // At 2.6 the ball is 0.6 from Tower1, and at 3.2 it is 1.2 away, so the nearer ball must
        // be pushed harder.
        Assert.True(Pushed(2.6f) > Pushed(3.2f));
        Assert.True(Pushed(3.2f) > 0);
        // At -2.6 the ball is below red Tower2 at -2, so a pull toward that turret gives a
        // positive y velocity.
        Assert.True(Pushed(-2.6f) > 0);
        var tower = GameObject.Find("Tower1").GetComponent<Tower>();
        tower.setBlue(false);
        Assert.Equal(Color.red, tower.GetComponent<SpriteRenderer>().color);
        // Once Tower1 is set red it pulls instead, so the ball above it now moves down.
        Assert.True(Pushed(2.6f) < 0);
    }

    [Fact]
    public void RepelRingsGrowAndFadeAttractRingsShrinkAndFadeInInALoop()
    {
        Play.Load("2Player");
        // GetComponentsInChildren includes the turret's own renderer, so index 1 is taken as the
        // ring.
        SpriteRenderer repel = GameObject.Find("Tower1").transform.GetComponentsInChildren<SpriteRenderer>()[1];
        SpriteRenderer attract = GameObject.Find("Tower2").transform.GetComponentsInChildren<SpriteRenderer>()[1];
        // The values are sampled after thirty frames, half a second in.
        Play.Run(30);
        Assert.Equal(.55f, repel.transform.localScale.x, 3);
        Assert.Equal(.1f, repel.color.a, 3);
        Assert.Equal(.6f, attract.transform.localScale.x, 3);
        Assert.Equal(.3f, attract.color.a, 3);
        Play.Run(50);
        // Fifty frames later each ring has looped, so only a range is checked.
        Assert.InRange(repel.transform.localScale.x, .15f, .5f);
        Assert.InRange(attract.transform.localScale.x, .65f, 1f);
    }

    [Fact]
    public void TurretPullsTheBodyAndTheLitPadPushesItThenDarkensAndLightsAnother()
    {
        var body = Play.Begin("Boost", "Body");
        Play.Run(70);
        // The pull from the turret alone gives the body +x speed.
        Assert.True(body.velocity.x > 0);
        var pad = LitPads().Single();
        // The body is put at rest on the lit pad's x.
        Play.Put(body, pad.transform.position.x, 0, 0, 0);
        Play.Run(2);
        Assert.True(body.velocity.x > 2);
        Assert.All(pad.GetComponentsInChildren<SpriteRenderer>(), arrow => Assert.Equal(Color.white, arrow.color));
        // Up to thirty frames are allowed for the pad to switch its collider off.
        Play.RunUntil(() => !pad.GetComponent<Collider2D>().enabled, 30);
        Assert.All(pad.GetComponentsInChildren<SpriteRenderer>(), arrow => Assert.Equal(Color.grey, arrow.color));
        // Another pad must be lit once this one goes dark.
        Assert.NotSame(pad, LitPads().Single());
    }

    [Fact]
    public void BoostManagerNeverLightsTheSamePadTwiceRunning()
    {
        Play.Load("Boost");
        Play.Run(1);
        var last = LitPads().Single();
        for (int i = 0; i < 30; i++)
        {
            // Switching off every collider makes all pads unlit before the next choice.
            foreach (var pad in Object.FindObjectsOfType<Boost>()) pad.GetComponent<Collider2D>().enabled = false;
            Object.FindObjectsOfType<BoostManager>()[0].ChooseNextBoost();
            // Arguments are evaluated left to right, so the first is the pad lit before the call
            // and the second is the pad lit after it.
            Assert.NotSame(last, last = LitPads().Single());
        }
    }

    /// <summary>
    /// A pad counts as lit exactly when its Collider2D is enabled.
    /// </summary>
    static Boost[] LitPads() => Object.FindObjectsOfType<Boost>().Where(pad => pad.GetComponent<Collider2D>().enabled).ToArray();

    [Fact]
    public void BallBobsAcrossTheExpectedPaddleTurnsItAndTheCameraOtherHitsTurnTheCameraBack()
    {
        Transform ball = Play.Begin("Ball").transform, camera = Camera.main.transform;
        var borders = Object.FindObjectsOfType<Border>();
        Play.Run(29);
        // Begin ran one frame, and Run(29) runs twenty-nine more. Thirty frames at 3 per second
        // gives x = 30 × 3 / 60 = 1.5.
        Assert.Equal(1.5f, ball.position.x, 3);
        Assert.NotEqual(0, ball.position.y);
        // With the borders off, only paddle hits can turn the camera.
        foreach (var border in borders) border.enabled = false;
        Play.RunUntil(() => camera.eulerAngles.z != 0, 150);
        Assert.Equal(270, camera.eulerAngles.z);
        float x = ball.position.x;
        Play.Run(1);
        // After the turn the ball moves -x at 4 per second.
        Assert.Equal(x - 4 / 60f, ball.position.x, 3);
        // A wall: minus twice the tilt.
        Play.RunUntil(() => camera.eulerAngles.z != 270, 150);
        // 270 minus 180 gives 90.
        Assert.Equal(90, camera.eulerAngles.z, 3);
        foreach (var border in borders) border.enabled = true;
        // A hit after the borders are switched back on turns the camera back to 0.
        Play.RunUntil(() => camera.eulerAngles.z != 90, 150);
        Assert.Equal(0, camera.eulerAngles.z, 3);
    }

    [Fact]
    public void AHitByTheUnexpectedPaddleChangesNothing()
    {
        var ball = Play.Begin("Ball").transform;
        ball.position = new Vector3(-7.55f, 0);
        Play.Run(5);
        // Five frames at 3 per second take the ball from -7.55 to -7.30, and the camera does not
        // turn.
        Assert.Equal(-7.55f + 5 * 3 / 60f, ball.position.x, 3);
        Assert.Equal(0, Camera.main.transform.eulerAngles.z);
    }

    [Fact]
    public void IsSameOrSubclassOfTakesTheTypeItselfAndItsSubclassesOnly()
    {
        Assert.True(typeof(PhysicBall).IsSameOrSubclassOf(typeof(PhysicBall)));
        // A type derived from MonoBehaviour counts, but the reverse does not.
        Assert.True(typeof(PhysicBall).IsSameOrSubclassOf(typeof(MonoBehaviour)));
        Assert.False(typeof(MonoBehaviour).IsSameOrSubclassOf(typeof(PhysicBall)));
    }
}
