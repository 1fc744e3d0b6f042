/*
 * Plays whole matches through the Play helpers: the menu buttons, paddle input and limits, the
 * computer paddle, serves and paddle hits, the charged hit, goals, and the win rule. Each test
 * loads a scene, places the ball with Play.Put, runs frames of 1/60 second, and checks scene
 * names, positions, velocities, colours, trail times and UI texts. Goal, at the end, sets both
 * scores directly before sending the ball into a goal, so the win tests need no full rally.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MatchTests
{
    /// <summary>
    /// The exact colour a ball takes after a blue hit. It is compared by value, so each channel
    /// must match.
    /// </summary>
    static readonly Color Blue = new Color(0, 0, .78f, 1);

    [Fact]
    public void MenuButtonsLoadTheOneAndTwoPlayerMatches()
    {
        // Button 0 must open 1Player with the computer paddle, and button 1 must open 2Player
        // without it.
        foreach (var (button, scene, ai) in new[] { (0, "1Player", true), (1, "2Player", false) })
        {
            Play.Load("StartScene");
            Object.FindObjectsOfType<WavongSceneManager>()[0].ChangeScene(button);
            Play.Run(1);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            // The computer paddle marks the ball it plays.
            Assert.Equal(ai, GameObject.Find("Ball").GetComponent<PhysicBall>().isAI);
        }
    }

    [Fact]
    public void ArrowKeysMovePlayer1AndWSPlayer2WithinTheirLimits()
    {
        Play.Load("2Player");
        Transform player1 = GameObject.Find("Player1").transform, player2 = GameObject.Find("Player2").transform;
        Play.Run(10, KeyCode.UpArrow);
        // Ten frames at 10 per second lift Player1 by 10 / 6, and Player2 stays at 0.
        Assert.Equal(10 / 6f, player1.position.y, 3);
        Assert.Equal(0, player2.position.y);
        Play.Run(60, KeyCode.S);
        // A second of S stops Player2 between -3.67 and -3.5.
        Assert.InRange(player2.position.y, -3.67f, -3.5f);
    }

    [Fact]
    public void ComputerPaddleFollowsTheBallAndDropsTheTurretsItCatches()
    {
        var ball = Play.Begin("1Player");
        var tower = GameObject.Find("Tower1");
        Play.Put(ball, 0, 2, -5, 0);
        Play.Run(20);
        // Twenty frames are enough for the computer paddle to rise above y = 1 toward the ball.
        Assert.True(GameObject.Find("Player2").transform.position.y > 1);
        Play.Put(ball, 3, 2, -3, 0);
        Play.Run(1);
        Assert.Equal("1", Play.Text("RedTowers"));
        // The caught turret must come back between frame 30 and frame 120, and the count then
        // drops to 0.
        Assert.InRange(Play.RunUntil(() => tower.activeSelf, 130), 30, 120);
        Assert.Equal("0", Play.Text("RedTowers"));
    }

    [Fact]
    public void ServeThenAPaddleHitColoursTheBallAndBouncesItAndBallsPushEachOther()
    {
        var ball = Play.Begin("2Player");
        // After its first frame the serve is 10 plus one frame's gain of 2 per second.
        Assert.Equal(10 + 2 / 60f, ball.velocity.x, 3);
        Play.Put(ball, 7.2f, 0, 10, 0);
        // UpArrow moves Player1 at 10 per second during the hit, and that speed feeds the ball's
        // y.
        Play.Run(2, KeyCode.UpArrow);
        Assert.Equal(Blue, ball.GetComponent<SpriteRenderer>().color);
        // After a blue hit the blue trail lasts 3 and the red trail is off.
        Assert.Equal((3f, 0f), (Play.Trail("BlueTrail"), Play.Trail("RedTrail")));
        Assert.True(ball.velocity.x < -10.5f);
        // The paddle's own speed, 10 up, times its effect, 5.
        Assert.True(ball.velocity.y > 40);
        float vx = ball.velocity.x;
        Play.Run(1);
        // The ball keeps speeding up by 2 per second along its direction, so a negative x falls by
        // 2/60 each frame.
        Assert.Equal(vx - 2 / 60f, ball.velocity.x, 3);

        // The second ball needs the Ball tag, a body and a 0.25 collider to be pushed like a ball.
        var other = new GameObject("Ball2") { tag = "Ball" };
        other.AddComponent<Rigidbody2D>();
        other.AddComponent<CircleCollider2D>().radius = .25f;
        other.transform.position = new Vector3(0, -3);
        // Four frames at 10 per second carry the ball from x = -1 into the other ball at 0, which
        // must leave faster than 9.
        Play.Put(ball, -1, -3, 10, 0);
        Play.Run(4);
        Assert.True(other.GetComponent<Rigidbody2D>().velocity.x > 9);
    }

    [Fact]
    public void AfterSevenHitsRightArrowTriplesTheNextHitOnly()
    {
        var ball = Play.Begin("2Player");
        float Hit()
        {
            Play.Put(ball, 7.3f, 0, 10, 0);
            // The mass is reset on every hit, so each hit starts from the same mass.
            ball.mass = 1;
            Play.Run(2);
            return ball.velocity.x;
        }
        // RightArrow is first pressed after six hits, so the seventh hit stays plain. It is
        // pressed again after seven hits, so the eighth is charged.
        for (int i = 0; i < 6; i++) Hit();
        Play.Run(1, KeyCode.RightArrow);
        float plain = Hit();
        Play.Run(1, KeyCode.RightArrow);
        float charged = Hit();
        // Reflected to -9.93, then an impulse of -1.00, or three times that when charged.
        Assert.Equal(-10.94f, plain, 2);
        Assert.Equal(-12.95f, charged, 2);
        // The ninth hit is plain again.
        Assert.Equal(plain, Hit(), 4);
    }

    [Fact]
    public void GoalScoresBySideShakesTheCameraAndRestartsTheBallInThatSideColour()
    {
        var ball = Play.Begin("2Player");
        Play.Put(ball, 8, 3, 10, 0);
        // A ball at x = 8 moving +x must raise Score0 to 1 within five frames.
        Play.RunUntil(() => Play.Text("Score0") == "1", 5);
        Assert.Equal(Vector3.zero, ball.transform.position);
        Assert.Equal(Blue, ball.GetComponent<SpriteRenderer>().color);
        Assert.Equal(0, Play.Trail("BlueTrail"));
        // The camera is shaken away from its rest position, then is back there twenty frames
        // later.
        Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
        Play.Run(20);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(3, Play.Trail("BlueTrail"));
        Assert.Equal("0", Play.Text("Score1"));
        // The private field is read by reflection under its name as spelled.
        var strength = typeof(TowerGameController).GetField("strenght", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(10.25f, strength.GetValue(TowerGameController.instance));
    }

    [Fact]
    public void ElevenPointsWithALeadOfThreeWinsHoldsTheBallAndReturnGoesToTheMenu()
    {
        var ball = Play.Begin("2Player");
        // Score0 goes from 10 to 11 against 8, a lead of three.
        Goal(ball, 10, 8, 1);
        Assert.Equal("Red Player Wins", Play.Text("WinMessage"));
        Play.Run(5);
        // The ball is held at rest after the win.
        Assert.Equal(Vector2.zero, ball.velocity);
        Play.Run(1, KeyCode.Return);
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ElevenToNineIsNoWinButBlueWinsElevenToEight()
    {
        var ball = Play.Begin("2Player");
        // Eleven against nine leads by only two, so no win message is made.
        Goal(ball, 10, 9, 1);
        Assert.Null(GameObject.Find("WinMessage"));
        // Score1 goes from 10 to 11 against 8.
        Goal(ball, 8, 10, -1);
        Assert.Equal("Blue Player Wins", Play.Text("WinMessage"));
    }

    /// <summary>Sets the scores, then sends the ball into the lose area on the side given.</summary>
    static void Goal(Rigidbody2D ball, int score0, int score1, int side)
    {
        GameObject.Find("Score0").GetComponent<Score>().score = score0;
        GameObject.Find("Score1").GetComponent<Score>().score = score1;
        // The side given sets the sign: 1 sends the ball +x from x = 8, and -1 sends it -x from x
        // = -8.
        Play.Put(ball, 8 * side, 3, 10 * side, 0);
        Play.Run(3);
    }
}
