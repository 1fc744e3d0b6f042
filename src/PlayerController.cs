/*
 * Moves a paddle up and down, by keys or, when AI is set, toward the ball that will reach its x
 * soonest. It also counts collisions to earn a charge that the power key spends through
 * Bounce.SetCharge.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    public int player;
    KeyCode up, down, powerUp;

    private int score;

	Rigidbody2D ballRigidbody;
	Bounce bounce;
	float energyCounter;
	float charge;
	bool energyAvailable;

	[SerializeField]
	GameObject[] ballList;
	[SerializeField]
	bool AI;
	[SerializeField]
	float objectiveY;

    // Start is called before the first frame update
    void Start()
    {
        // Player 0 uses the arrow keys. Any other value uses W, S and D.
        if (player == 0)
        {
            up = KeyCode.UpArrow;
            down = KeyCode.DownArrow;
            powerUp = KeyCode.RightArrow;
        }
        else
        {
            up = KeyCode.W;
            down = KeyCode.S;
            powerUp = KeyCode.D;
        }

        score = 0;

		bounce = GetComponent<Bounce>();
		energyAvailable = false;
		energyCounter = 0;
    }

    // Update is called once per frame
    void Update()
    {
		if (AI) {
			// Among balls moving toward -x, the time to reach the paddle is -(ballX - paddleX) /
			// vx. For example, a ball at x 5, a paddle at -8 and vx -2 give 6.5. The smallest time
			// wins. If no ball moves left, objectiveY keeps its old value. Every ball is also
			// flagged isAI.
			float minT = 9999f;
			ballList = GameObject.FindGameObjectsWithTag("Ball"); 
			foreach (GameObject ball in ballList) {
				ball.GetComponent<PhysicBall>().isAI = true;
				ballRigidbody = ball.GetComponent<Rigidbody2D> ();
				if (ballRigidbody.velocity.x < 0) {
					if(-(ball.transform.position.x - transform.position.x) / ballRigidbody.velocity.x < minT) {
						minT = -(ball.transform.position.x - transform.position.x) / ballRigidbody.velocity.x;
						objectiveY = ball.transform.position.y;
					}
				}
			}
			// The paddle moves 10 units per second. The ±3.5 limit is checked before each step, so
			// it can overshoot slightly.
			if( objectiveY < transform.position.y)
				if(transform.localPosition.y > -3.5)
					transform.localPosition -= (Vector3.up * 10 *Time.deltaTime);
			if(objectiveY > transform.position.y)
				if(transform.localPosition.y < 3.5)
					transform.localPosition += (Vector3.up * 10 *Time.deltaTime);
		}

		if (energyAvailable && Input.GetKeyDown (powerUp)) {
			bounce.SetCharge (2);
			energyAvailable = false;
			energyCounter = 0;
		}
        if (Input.GetKey(down)) if (transform.localPosition.y > -3.5) transform.localPosition -= (Vector3.up * 10 * Time.deltaTime);
        if (Input.GetKey(up)) if (transform.localPosition.y < 3.5) transform.localPosition += (Vector3.up * 10 * Time.deltaTime);
    }
    public void BallIn()
    {
		bounce.IncreaseBounce(0f);
    }

	/// <summary>
	/// Starting from 0, the counter reaches 6 after six collisions. The seventh collision then
	/// makes energy available.
	/// </summary>
	void OnCollisionEnter2D(){
		if (energyCounter > 5f && !energyAvailable) {
			energyAvailable = true;
		}
		else{
			energyCounter++;
		}
	}

}
