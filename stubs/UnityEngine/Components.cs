// Stand-in for the Unity engine (not Unity's code): camera, sprites, trails, audio and UI text hold
// what src/ sets; nothing is drawn or played. Sprites and audio clips are blank placeholders.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class TrailRenderer : Component
    {
        public float time = 5;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Placeholder: src/ imports this namespace and takes nothing from it.</summary>
    internal class Placeholder
    {
    }
}

namespace UnityEditor
{
    /// <summary>Placeholder: src/ imports this namespace and takes nothing from it.</summary>
    internal class Placeholder
    {
    }
}
