// Replacement for DOTween (not DOTween's code): only the camera shake that src/ calls. It really shakes
// the camera, ticking from a MonoBehaviour of its own on an object that it makes when none is there.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        readonly Transform target;
        readonly Vector3 start;
        readonly float duration, strength;
        readonly int vibrato;
        float elapsed;
        int shakes = -1;
        TweenCallback onComplete;

        internal Tweener(Transform target, float duration, float strength, int vibrato)
        {
            this.target = target;
            start = target.position;
            this.duration = duration;
            this.strength = strength;
            this.vibrato = vibrato;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Moves the target to a new random offset vibrato times a second; at the end puts it
        /// back and calls the OnComplete callback. False once done.</summary>
        internal bool Tick()
        {
            elapsed += Time.deltaTime;
            if (elapsed >= duration)
            {
                target.position = start;
                onComplete?.Invoke();
                return false;
            }
            if ((int)(elapsed * vibrato) != shakes)
            {
                shakes = (int)(elapsed * vibrato);
                float angle = UnityEngine.Random.Range(0f, 2 * MathF.PI), distance = UnityEngine.Random.Range(0f, strength);
                target.position = start + new Vector3(MathF.Cos(angle), MathF.Sin(angle)) * distance;
            }
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Shakes the camera for duration seconds by at most strength; randomness is not used.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness)
        {
            var ticker = UnityEngine.Object.FindObjectsOfType<TweenTicker>().FirstOrDefault()
                ?? new GameObject("[DOTween]").AddComponent<TweenTicker>();
            var tween = new Tweener(target.transform, duration, strength, vibrato);
            ticker.tweens.Add(tween);
            return tween;
        }
    }

    class TweenTicker : MonoBehaviour
    {
        internal readonly List<Tweener> tweens = new List<Tweener>();

        void Update() => tweens.RemoveAll(t => !t.Tick());
    }
}

namespace DG.DOTweenEditor
{
    /// <summary>Placeholder: src/ imports this namespace and takes nothing from it.</summary>
    internal class Placeholder
    {
    }
}
