// Host example: the scenes that the Unity editor would hold, built in code from the project's own
// classes, with private [SerializeField] fields set as the editor would. Sprites and audio clips are
// blank placeholders.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register puts one build action per scene into SceneManager.scenes. Objects join GameObject.all
/// in the order they are made here, and FindObjectsOfType keeps that order, so it is also the order
/// in which the frame loop calls Awake, Start and Update.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.scenes["StartScene"] = () => Make("Menu").AddComponent<WavongSceneManager>();
        // The two match scenes differ only in the ai flag, which Match passes to Player2's paddle.
        SceneManager.scenes["1Player"] = () => Match(true);
        SceneManager.scenes["2Player"] = () => Match(false);
        SceneManager.scenes["Ball"] = BallScene;
        SceneManager.scenes["Boost"] = BoostScene;
    }

    /// <summary>
    /// The paddles sit at x = 8 and -8, each with its lose area one unit further out, between walls
    /// at y = 5 and -5. Each half of the field gets one blue and one red turret.
    /// </summary>
    static void Match(bool ai)
    {
        MainCamera();
        Wall(5);
        Wall(-5);
        // Each lose area is linked to the controller of the paddle in front of it: Player1's box
        // spans x 7.75 to 8.25 and its lose area spans 8.5 to 9.5.
        LoseArea(9, Paddle("Player1", 8, 0, Color.blue, false));
        LoseArea(-9, Paddle("Player2", -8, 1, Color.red, ai));
        Controller(10);
        Turret("Tower1", 3, 2, true);
        Turret("Tower2", 3, -2, false);
        Turret("Tower3", -3, 2, false);
        Turret("Tower4", -3, -2, true);

        var ball = Body("Ball", 0, "Ball");
        ball.AddComponent<AudioSource>();
        var physicBall = ball.AddComponent<PhysicBall>();
        Set(physicBall, "score0", Score("Score0"));
        Set(physicBall, "score1", Score("Score1"));
        Set(physicBall, "blueTrail", Make("BlueTrail", parent: ball.transform).AddComponent<TrailRenderer>());
        Set(physicBall, "redTrail", Make("RedTrail", parent: ball.transform).AddComponent<TrailRenderer>());
        physicBall.redTowers = Label("RedTowers");
        physicBall.blueTowers = Label("BlueTowers");
        physicBall.redSprite = Make("RedTowersIcon").AddComponent<SpriteRenderer>();
        physicBall.blueSprite = Make("BlueTowersIcon").AddComponent<SpriteRenderer>();
        physicBall.attractSprite = new Sprite { name = "attract" };
        physicBall.repelSprite = new Sprite { name = "repel" };
        // One AudioClip instance serves all four sounds.
        physicBall.goal = physicBall.bounce = physicBall.turretCaptured = physicBall.turretPlaced = new AudioClip();
        var winMessage = Make("WinMessage");
        Set(physicBall, "winMessage", winMessage);
        Set(physicBall, "winText", winMessage.AddComponent<Text>());
        // The object is switched off only after its Text is added. While it is inactive,
        // FindObjectsOfType skips it, so neither the frame loop nor Print sees it until something
        // activates it.
        winMessage.SetActive(false);
    }

    static void BallScene()
    {
        var rotateCamera = MainCamera().AddComponent<RotateCamera>();
        var ball = Make("Ball");
        // The ball is kinematic, so Physics2D.Step neither moves it by its velocity nor reflects
        // it. It goes only where its script puts it, yet as a body it still finds contacts with
        // the body-less paddles and borders.
        ball.AddComponent<Rigidbody2D>().isKinematic = true;
        ball.AddComponent<CircleCollider2D>().radius = .25f;
        ball.AddComponent<SpriteRenderer>();
        var script = ball.AddComponent<Ball>();
        Set(script, "camera", rotateCamera);
        Set(script, "dir", 3f);
        Paddle("Player1", 8, 0, Color.blue, false);
        Paddle("Player2", -8, 1, Color.red, false);
        // Close enough that the ball's bob reaches them once it goes faster than at the serve.
        Set(Wall(1.1f).AddComponent<Border>(), "ball", ball.transform);
        Set(Wall(-1.1f).AddComponent<Border>(), "ball", ball.transform);
    }

    static void BoostScene()
    {
        Controller(100);
        Body("Body", -4, "Untagged").AddComponent<ApplyForce>();
        Turret("Tower", 4, 0, false);
        var boosts = new List<Boost>();
        for (int i = 0; i < 3; i++)
        {
            // Pads are placed at x = 2i - 2, which gives -2, 0 and 2.
            var pad = Make("Boost" + i, 2 * i - 2);
            // Each pad is a trigger, so bodies crossing it get trigger messages instead of
            // bouncing off.
            Box(pad, 1, 2).isTrigger = true;
            Make("Arrow", -.2f, 0, pad.transform).AddComponent<SpriteRenderer>();
            Make("Arrow", .2f, 0, pad.transform).AddComponent<SpriteRenderer>();
            boosts.Add(pad.AddComponent<Boost>());
        }
        Set(Make("BoostManager").AddComponent<BoostManager>(), "boosts", boosts);
    }

    /// <summary>
    /// The position is set after the parent, as local coordinates, so x and y are relative to the
    /// parent when there is one. z is always 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// Writes an instance field: public ones, and private ones declared on the target's own class.
    /// An unknown name makes GetField return null, so the call throws NullReferenceException. A
    /// value the field's type can't take makes SetValue throw ArgumentException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static BoxCollider2D Box(GameObject o, float width, float height)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// The MainCamera tag is what lets Camera.main find this object.
    /// </summary>
    static GameObject MainCamera()
    {
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Walls have no Rigidbody2D, so they register contacts only with colliders that have one.
    /// </summary>
    static GameObject Wall(float y)
    {
        var wall = Make("Wall", 0, y);
        Box(wall, 20, 1);
        return wall;
    }

    /// <summary>
    /// AI is private, so it goes through Set. The controller is returned so that LoseArea can link
    /// to it.
    /// </summary>
    static PlayerController Paddle(string name, float x, int player, Color color, bool ai)
    {
        var paddle = Make(name, x, 0, tag: "Player");
        Box(paddle, .5f, 2);
        paddle.AddComponent<SpriteRenderer>().color = color;
        var controller = paddle.AddComponent<PlayerController>();
        controller.player = player;
        Set(controller, "AI", ai);
        Set(paddle.AddComponent<Bounce>(), "dir", new Vector2(.1f, .1f));
        return controller;
    }

    static void LoseArea(float x, PlayerController player)
    {
        var area = Make("LoseArea", x, 0, tag: "LoseArea");
        // At ten units tall, the area spans y from -5 to 5, the centres of the walls.
        Box(area, 1, 10);
        area.AddComponent<LoseArea>().player = player;
    }

    static void Controller(float strength)
    {
        var controller = Make("TowerGameController").AddComponent<TowerGameController>();
        Set(controller, "strenght", strength);
        Set(controller, "pow", 1f);
    }

    /// <summary>
    /// A blue turret's ring starts opaque yellow at scale .15, and a red turret's ring starts
    /// transparent at scale 1. Its WaveExpansion gets atract only for red turrets.
    /// </summary>
    static void Turret(string name, float x, float y, bool blue)
    {
        var turret = Make(name, x, y, tag: "Tower");
        var trigger = turret.AddComponent<CircleCollider2D>();
        trigger.radius = .3f;
        trigger.isTrigger = true;
        turret.AddComponent<SpriteRenderer>().color = blue ? Color.blue : Color.red;
        Set(turret.AddComponent<Tower>(), "blue", blue);
        var ring = Make("Ring", parent: turret.transform);
        ring.transform.localScale = (blue ? .15f : 1f) * Vector3.one;
        ring.AddComponent<SpriteRenderer>().color = new Color(1, 1, 0, blue ? 1 : 0);
        ring.AddComponent<WaveExpansion>().atract = !blue;
    }

    static GameObject Body(string name, float x, string tag)
    {
        var body = Make(name, x, 0, tag: tag);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>().radius = .25f;
        body.AddComponent<SpriteRenderer>();
        return body;
    }

    static Text Label(string name)
    {
        var text = Make(name).AddComponent<Text>();
        // The label starts at "0". Print leaves out empty texts, so the label shows from the first
        // frame.
        text.text = "0";
        return text;
    }

    static Score Score(string name)
    {
        var text = Label(name);
        // The Score component sits on the label's own object and gets that Text through its
        // private text field.
        var score = text.gameObject.AddComponent<Score>();
        Set(score, "text", text);
        return score;
    }
}
