/*
 * On any collision, rotates the main camera about the ball to cancel its z tilt.
 */
using UnityEngine;

public class Border : MonoBehaviour
{
        
    [SerializeField] private Transform ball;

    private void OnCollisionEnter2D()
    {
        Camera.main.transform.RotateAround(ball.position, Vector3.forward,-Camera.main.transform.eulerAngles.z);
    }
}
