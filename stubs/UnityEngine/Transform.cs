// Stand-in for the Unity engine (not Unity's code): a transform in the screen plane. A child's position
// is its parent's plus its own; the only rotation is the z angle, kept in [0, 360).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        float angle;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, angle);
            set => angle = (value.z % 360 + 360) % 360;
        }

        public Vector3 right => new Vector3(MathF.Cos(angle * MathF.PI / 180), MathF.Sin(angle * MathF.PI / 180));
        public int childCount => children.Count;

        /// <summary>Turns the position round point, and the z angle with it, by angle degrees (counter-clockwise about +z).</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float turn = angle * axis.z, radians = turn * MathF.PI / 180;
            Vector3 d = position - point;
            position = point + new Vector3(d.x * MathF.Cos(radians) - d.y * MathF.Sin(radians),
                d.x * MathF.Sin(radians) + d.y * MathF.Cos(radians), d.z);
            eulerAngles = new Vector3(0, 0, this.angle + turn);
        }
    }
}
