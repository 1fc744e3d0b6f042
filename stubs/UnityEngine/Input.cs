// Stand-in for the Unity engine (not Unity's code): the keys that the host holds in each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, W, S, D, A, Return }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>True in the first frame the key is held.</summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        /// <summary>Unity's key names: "a", "left" for LeftArrow.</summary>
        public static bool GetKeyDown(string name) =>
            GetKeyDown(Enum.TryParse(name, true, out KeyCode key) ? key : Enum.Parse<KeyCode>(name + "Arrow", true));
    }
}
