using UnityEngine;

public class ApplyForce : MonoBehaviour
{
    void Start()
    {
        // Gives this object's Rigidbody2D to the tower controller, so TowerGameController.instance
        // must already be set.
        TowerGameController.instance.AddBall(GetComponent<Rigidbody2D>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
