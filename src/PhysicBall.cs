/*
 * Runs one ball of a two-sided game: a hit from a player gives the ball to blue or red, a hit on a
 * lose area scores a goal and may end the match, and a tower trigger captures that tower for the
 * current owner. Start registers the rigidbody with the TowerGameController singleton, so that
 * controller's FixedUpdate applies tower forces to it. A captured tower is deactivated, taken off
 * the controller's list and queued by color. ReleaseTower later hands it back through AddTower.
 * The isBlue flag is shared state that picks the queue, the release key and the drift direction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PhysicBall : MonoBehaviour
{
    [SerializeField]
    private Score score0;
    [SerializeField]
    private Score score1;

    private Rigidbody2D rb;

    [SerializeField]
    private GameObject catchedTower;
    /// <summary>
    /// Queues of captured, inactive tower objects, one per color. Index 0 is released first and
    /// also sets the indicator sprite.
    /// </summary>
    private List<GameObject> blueCatchedTower;
    private List<GameObject> redCatchedTower;

    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Holds the ball's current owner. It starts false, so the ball begins red-owned.
    /// </summary>
    private bool isBlue;

    [SerializeField]
    private TrailRenderer blueTrail;
    [SerializeField]
    private TrailRenderer redTrail;

    public bool isAI;

    public Text redTowers, blueTowers;

    /// <summary>
    /// Counts hits on anything other than a player or lose area. It wraps to 0 on the tenth such
    /// hit and is reset on a goal.
    /// </summary>
    private int nonPlayerHits;

    [SerializeField]
    private GameObject winMessage;
    [SerializeField]
    private Text winText;

    public AudioClip goal, bounce, turretCaptured, turretPlaced;

    public SpriteRenderer blueSprite, redSprite;
    public Sprite attractSprite, repelSprite;

    /// <summary>
    /// Set once a win is declared. After that, Update zeroes the velocity every frame and waits for
    /// Return.
    /// </summary>
    private bool gameEnded;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        rb = GetComponent<Rigidbody2D>();
        // TowerGameController.instance is set in its Awake, which runs before any Start, so this
        // registration is valid here.
        TowerGameController.instance.AddBall(GetComponent<Rigidbody2D>());

        blueCatchedTower = new List<GameObject>();
        redCatchedTower = new List<GameObject>();

        GetComponent<Rigidbody2D>().AddForce(new Vector2(10, 0), ForceMode2D.Impulse);

        nonPlayerHits = 0;

        gameEnded = false;
    }

    /// <summary>
    /// Puts the first queued tower 0.6 units behind the ball, opposite its velocity. For example, a
    /// velocity of (3,4) normalizes to (0.6,0.8), giving an offset of (-0.36,-0.48). If AddTower
    /// rejects the position, the tower stays queued and inactive, so the key can be pressed again.
    /// Callers must check that the list is not empty.
    /// </summary>
    private void ReleaseTower(List<GameObject> colorList, Text textToReplace)
    {
        GameObject tow = colorList[0];
        tow.transform.position = this.transform.position - new Vector3(rb.velocity.x, rb.velocity.y).normalized * 0.6f;

        if (TowerGameController.instance.AddTower(tow))
        {
            colorList.RemoveAt(0);
            tow.SetActive(true);
            tow = null;
            // The count label changes only when the release succeeds.
            textToReplace.text = colorList.Count.ToString();
            PlaySound(turretPlaced);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only the owning side can release: the left arrow for blue, "a" for red.
        if (Input.GetKeyDown("left") && isBlue)
        {
            if (blueCatchedTower.Count > 0)
            {
                ReleaseTower(blueCatchedTower, blueTowers);
            }
        }

        if (Input.GetKeyDown("a") && !isBlue)
        {
            if (redCatchedTower.Count > 0)
            {
                ReleaseTower(redCatchedTower, redTowers);
            }
        }
        // A blue next tower shows the repel sprite, a red one shows attract, and an empty queue
        // shows nothing. This matches the controller, which pushes balls away from blue towers.
        if (redCatchedTower.Count > 0)
        {
            if (redCatchedTower[0].GetComponent<Tower>().isBlue())
            {
                redSprite.sprite = repelSprite;
            }
            else
            {
                redSprite.sprite = attractSprite;
            }
        }
        else
        {
            redSprite.sprite = null;
        }

        if (blueCatchedTower.Count > 0)
        {
            if (blueCatchedTower[0].GetComponent<Tower>().isBlue())
            {
                blueSprite.sprite = repelSprite;
            }
            else
            {
                blueSprite.sprite = attractSprite;
            }
        }
        else
        {
            blueSprite.sprite = null;
        }

        if (gameEnded)
        {
            rb.velocity = Vector3.zero;
            if (Input.GetKeyDown(KeyCode.Return))
            {
                WavongSceneManager.BackToMainMenu();
            }
        }
    }

    private void FixedUpdate()
    {
        // A constant force of 2 each physics step pushes a blue-owned ball toward -x and a
        // red-owned ball toward +x.
        if (isBlue) rb.AddForce(Vector2.left * 2);
        else rb.AddForce(Vector2.right * 2);
    }

    /// <summary>
    /// Runs as the DOTween OnComplete callback of the goal shake and brings back only the current
    /// owner's trail.
    /// </summary>
    private void TurnTrailOn()
    {
        if (isBlue) blueTrail.time = 3;
        else redTrail.time = 3;
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.CompareTag("LoseArea"))
        {
            c.gameObject.GetComponent<LoseArea>().player.BallIn();
            TowerGameController.instance.IncreasePower();

            // Both trails are hidden during the 0.3 s shake, and the owner's trail is restored
            // when it completes.
            blueTrail.time = 0;
            redTrail.time = 0;
            Camera.main.DOShakePosition(0.3f,0.5f,50,90).OnComplete(TurnTrailOn);

            // A goal with the ball at x > 0 counts for score0, otherwise for score1.
            if (transform.position.x > 0) score0.IncreaseScore();
            else score1.IncreaseScore();

            // A win needs at least 11 and a lead of at least 3. So 11–8 wins, 11–9 does not, and
            // play goes on to, say, 13–10.
            if (score0.score >= 11 && (score0.score-score1.score)>2)
            {
                winMessage.SetActive(true);
                winText.text = "Red Player Wins";
                winText.color = Color.red;
                // Taking the ball off the controller's list stops tower forces on it.
                TowerGameController.instance.RemoveBall(GetComponent<Rigidbody2D>());
                gameEnded = true;
            }
            else if (score1.score >= 11 && (score1.score - score0.score) > 2)
            {
                winMessage.SetActive(true);
                winText.text = "Blue Player Wins";
                winText.color = Color.blue;
                TowerGameController.instance.RemoveBall(GetComponent<Rigidbody2D>());
                gameEnded = true;
            }
            else
            {
                // With no winner, the ball returns to the origin with mass 0.9. It becomes blue if
                // the goal was at x > 0, red otherwise.
                if (transform.position.x > 0)
                {
                    spriteRenderer.color = new Color(0, 0, 0.78f, 1); ;
                    isBlue = true;
                }
                else
                {
                    spriteRenderer.color = new Color(0.78f, 0, 0, 1);
                    isBlue = false;
                }

                transform.position = Vector3.zero;
                GetComponent<Rigidbody2D>().mass = 0.9f;

                nonPlayerHits = 0;
                
            }
            PlaySound(goal);
        }
        else if (c.gameObject.CompareTag("Ball"))
        {
            // The other ball gets an impulse along the negated first contact normal, scaled by
            // this ball's speed.
            c.gameObject.GetComponent<Rigidbody2D>().AddForce(-c.contacts[0].normal * this.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude, ForceMode2D.Impulse);
        }
        else if (c.gameObject.CompareTag("Player"))
        {
            // An object named "Player1" makes the ball blue. Any other Player-tagged object makes
            // it red. Only the owner's trail is shown.
            if (c.gameObject.name == "Player1")
            {
                spriteRenderer.color = new Color(0, 0, 0.78f, 1); ;
                isBlue = true;
                blueTrail.time = 3;
                redTrail.time = 0;
            }
            else
            {
                spriteRenderer.color = new Color(0.78f, 0, 0, 1); ;
                isBlue = false;
                blueTrail.time = 0;
                redTrail.time = 3;
            }
            PlaySound(bounce);
        }
        else
        {
            PlaySound(bounce);
        }

        if (!c.gameObject.CompareTag("Player") && !c.gameObject.CompareTag("LoseArea"))
        {
            nonPlayerHits++;
            if (nonPlayerHits == 10)
            {
                nonPlayerHits = 0;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.CompareTag("Tower"))                                               //Asegurarse que no acceda a otras cosas
        {
            // Deactivating the tower makes the controller skip it. The tower joins the queue of
            // whoever owns the ball at that moment.
            c.gameObject.SetActive(false);

            TowerGameController.instance.RemoveTower(c.gameObject);

            PlaySound(turretCaptured);
            if (!isBlue) { 
                redCatchedTower.Add(c.gameObject); 
                redTowers.text = redCatchedTower.Count.ToString();
            } else { 
                blueCatchedTower.Add(c.gameObject); 
                blueTowers.text = blueCatchedTower.Count.ToString();
            }
            // putTower is invoked by name after a random delay of 0.5–2 s.
            if (isAI){
                Invoke("putTower",Random.Range(0.5f,2.0f));
            }
        }
    }

    public bool isblue(){
        return isBlue;
    }

    /// <summary>
    /// Releases from the red queue only, whoever owns the ball.
    /// </summary>
    public void putTower()
    {
        if (redCatchedTower.Count > 0)
        {
            ReleaseTower(redCatchedTower, redTowers);
        }
    }

    /// <summary>
    /// All clips share one AudioSource, so a new sound cuts off the one playing.
    /// </summary>
    private void PlaySound(AudioClip clip)
    {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
}
