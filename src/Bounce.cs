/*
 * Tracks its own velocity each frame from its change in position. On collision, it gives the other
 * rigidbody an impulse built from that body's velocity, dir, its own motion times effect, and a
 * stored charge. It then cuts the other body's mass by 2% and resets the charge.
 */
using UnityEngine;

public class Bounce : MonoBehaviour
{
    [SerializeField] private Vector2 dir;
    Vector2 vel;
    Vector2 colVel;
    Vector3 lastPos;

    float charge = 0f;

    [SerializeField] private float effect = 5f;

    // Start is called before the first frame update
    void Start()
    {
        lastPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        colVel = transform.position - lastPos;
        // Dividing by frame time turns the per-frame offset into units per second.
        colVel *= (1.0f / Time.deltaTime);

        lastPos = transform.position;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        vel = col.gameObject.GetComponent<Rigidbody2D>().velocity;
        // A charge of 0.5 scales the whole impulse by 1.5.
        col.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2( (vel.x + 1/(vel.x+1))* dir.x + colVel.x*effect, (vel.y + 1/(vel.y+1)) * dir.y + colVel.y * effect) * (1 + charge), ForceMode2D.Impulse);

        col.gameObject.GetComponent<Rigidbody2D>().mass *= .98f;
        charge = 0;
    }

    public void IncreaseBounce(float intensity)
    {
        if (dir.x < 0)
        {
            dir.x = dir.x - intensity;
        }
        else
        {
            dir.x = dir.x + intensity;
        }
    }

    public void SetCharge(float cha)
    {
        charge = cha;
    }
}
