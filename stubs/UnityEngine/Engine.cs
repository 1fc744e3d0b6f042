// Stand-in for the Unity engine (not Unity's code): the frame loop and scene loading. Engine and
// SceneManager.scenes are the stand-in's own: the host registers its scenes there and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int frames;
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting =
            new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Runs count frames with keys held: Awake, Start, FixedUpdate, a physics step, Update,
        /// due Invokes and coroutines, then the destroyed objects go.</summary>
        public static void Run(int count, params KeyCode[] keys)
        {
            for (int i = 0; i < count; i++)
            {
                Input.Hold(keys);
                frames++;
                Each(b => { if (!b.awoken) { b.awoken = true; b.Call("Awake"); } });
                Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
                Each(b => b.Call("FixedUpdate"));
                Physics2D.Step();
                Each(b => b.Call("Update"));
                foreach (var w in waiting.ToArray())
                {
                    if (w.owner == null) waiting.Remove(w);
                    else if (Time.time + 1e-4f >= w.at)
                    {
                        waiting.Remove(w);
                        Resume(w.owner, w.routine);
                    }
                }
                foreach (var o in doomed)
                {
                    o.destroyed = true;
                    if (o is GameObject g) GameObject.all.Remove(g);
                }
                doomed.Clear();
            }
        }

        static void Each(Action<MonoBehaviour> message)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.isActiveAndEnabled) message(b);
        }

        /// <summary>Runs the coroutine to its next yield; a WaitForSeconds puts it off by that time.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The stand-in's own: the scenes that the host registers, each built by its action.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every object of the scene and builds the one registered under sceneName.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out var build))
                throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded: no scene is registered under that name.");
            foreach (var o in GameObject.all) o.destroyed = true;
            GameObject.all.Clear();
            active = new Scene { name = sceneName };
            build();
        }
    }
}
