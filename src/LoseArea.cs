/*
 * Holds a reference to a PlayerController; Start and Update do nothing.
 */
using UnityEngine;

public class LoseArea : MonoBehaviour
{
    public PlayerController player;
    private void Start()
    {
       
    }

    private void Update()
    {
      
    }
   
}
