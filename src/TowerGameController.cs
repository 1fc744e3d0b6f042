/*
 * Singleton that applies tower forces to registered balls on every physics step. Balls join and
 * leave through AddBall and RemoveBall. Towers join through AddTower, which checks the field
 * bounds and adds the tower one second later, and leave through RemoveTower. Blue towers push
 * balls away and red towers pull them in. IncreasePower raises the shared strength by 0.25 per
 * goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerGameController : MonoBehaviour
{
    public static TowerGameController instance;

    [SerializeField]
    private List<Rigidbody2D> balls;

    public List<GameObject> towers;

    [SerializeField]
    private float strenght;

    [SerializeField]
    private float pow;

    /// <summary>
    /// The first instance is kept, and any later one destroys its GameObject. The lists are created
    /// here so other scripts' Start calls can add to them.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            balls = new List<Rigidbody2D>();
            towers = new List<GameObject>();
        }
        else
        {
            Destroy(gameObject);
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        foreach (var b in balls)
        {
            foreach (var t in towers)
            {
                // Inactive towers, such as captured ones, are skipped even if still listed.
                if (t.activeSelf)
                {
                    // v points from the tower to the ball, with its x part scaled by 0.8. The
                    // force size is strenght / (d²)^pow, so with pow 1 and distance 2 it is
                    // strenght / 4.
                    Vector3 v = (b.transform.position - t.transform.position).normalized;
                    v = new Vector3(v.x * 0.8f, v.y, 0);
                    if (t.GetComponent<Tower>().isBlue())
                        b.AddForce(strenght* v /Mathf.Pow((b.transform.position - t.transform.position).sqrMagnitude,pow));
                    else
                        b.AddForce(strenght * -v / Mathf.Pow((b.transform.position - t.transform.position).sqrMagnitude,pow));
                }
            }
        }
    }

    public bool AddTower(GameObject tower)
    {
        // A tower is accepted only strictly inside x (-7.5, 7.5) and y (-4.5, 4.5). true is
        // returned at once, but the tower joins the list after one second, and the Contains check
        // then blocks duplicates.
        if (tower.transform.position.x < 7.5)
        {
            if (tower.transform.position.x > -7.5)
            {
                if (tower.transform.position.y > -4.5)
                {
                    if (tower.transform.position.y < 4.5)
                    {
                        StartCoroutine(AddTowerDelay(tower, 1));

                        return true;
                    }
                }
            }
        }
        return false;
    }

    IEnumerator AddTowerDelay(GameObject tower, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (!towers.Contains(tower))
        {
            towers.Add(tower);
        }
    }

    public void AddBall(Rigidbody2D ball) {
        balls.Add(ball);
    }

    public void RemoveTower(GameObject tower)
    {
        // Removing a tower that is not listed has no effect.
        if (!towers.Remove(tower))
        {
        }
    }

    public void RemoveBall(Rigidbody2D ball)
    {
        balls.Remove(ball);
    }

    public void IncreasePower()
    {
        strenght += 0.25f;
    }

    public void RedistributeTowers()
    {
    }
    
}
