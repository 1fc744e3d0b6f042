/*
 * Rotates this object by angle degrees around pivot on the z axis.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public void Rotate(float angle, Vector3 pivot)
    {
        transform.RotateAround(pivot, Vector3.forward, angle);
    }
}
