// Test helpers: load a scene of example/, run frames, put a body where a test begins.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>Loads the scene, runs its first frame (Awake and Start) and returns the body named body.</summary>
    public static Rigidbody2D Begin(string scene, string body = "Ball")
    {
        Load(scene);
        Run(1);
        return Body(body);
    }

    public static void Run(int frames, params KeyCode[] keys) => Engine.Run(frames, keys);

    /// <summary>Runs frames until done holds, at most most of them; returns how many it ran.</summary>
    public static int RunUntil(Func<bool> done, int most)
    {
        for (int frames = 1; frames <= most; frames++)
        {
            Run(1);
            if (done()) return frames;
        }
        throw new Xunit.Sdk.XunitException($"not within {most} frames");
    }

    public static Rigidbody2D Body(string name) => GameObject.Find(name).GetComponent<Rigidbody2D>();

    public static void Put(Rigidbody2D body, float x, float y, float vx, float vy)
    {
        body.transform.position = new Vector3(x, y);
        body.velocity = new Vector2(vx, vy);
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static float Trail(string name) => GameObject.Find(name).GetComponent<TrailRenderer>().time;
}
