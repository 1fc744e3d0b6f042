/*
 * Moves the ball sideways at speed dir while bobbing on a sine wave. A hit by the player whose
 * turn it is reverses and speeds the ball up, lightens its body, and calls camera.Rotate with 90
 * degrees about it. Any other collision calls camera.Rotate with a reversed tilt.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Index of the player allowed to return the ball, alternating 0 and 1, starting at 0 when dir
    /// is positive.
    /// </summary>
    private int nextExpectedPlayer;

    [SerializeField] RotateCamera camera;
    
    [SerializeField] float dir = 3f;
    private float origin = 0f;

    void Start()
    {
        nextExpectedPlayer = dir > 0f ? 0 : 1;
    }

    void Update()
    {
        // Y is set outright, scaled by speed: dir 3 bobs ±0.3 around zero.
        transform.position = new Vector3(transform.position.x + Time.deltaTime * dir, Mathf.Sin(3 * (Time.time - origin)) * .1f * Mathf.Abs(dir), 0f);
    }

    private void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            if (c.gameObject.GetComponent<PlayerController>().player == nextExpectedPlayer)
            {
                // Reverse, then grow the magnitude by one: 3 becomes -4, then 5.
                dir *= -1f;
                dir += dir > 0f ? 1 : -1;

                Debug.Log(Camera.main.transform.eulerAngles.z);

                int sign;
                // Above 310 degrees gives sign 1, otherwise -1, for either player.
                if (Camera.main.transform.eulerAngles.z > 310 && nextExpectedPlayer == 0)
                {
                    Debug.Log("Caso 1");
                    sign = 1;
                }
                else if (nextExpectedPlayer == 0)
                {
                    Debug.Log("Caso 2");
                    sign = -1;
                }
                else if (Camera.main.transform.eulerAngles.z > 310 && nextExpectedPlayer != 0)
                {
                    Debug.Log("Caso 3");
                    sign = 1;
                }
                else
                {
                    Debug.Log("Caso 4");
                    sign = -1;
                }

                gameObject.GetComponent<Rigidbody2D>().mass -= .01f;
                
                camera.Rotate(90 * sign,transform.position);
                nextExpectedPlayer = (nextExpectedPlayer + 1) % 2;
            }
            
        }
        else
        {
            camera.Rotate(-Camera.main.transform.eulerAngles.z * 2f, transform.position);
        }
    }
}
