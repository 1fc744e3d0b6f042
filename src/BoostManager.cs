/*
 * Initialises each Boost, links it back to this manager, then activates one randomly chosen pad.
 * Each ChooseNextBoost call activates another pad.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoostManager : MonoBehaviour
{
    [SerializeField] private List<Boost> boosts;

    private int currentBoostSelected;
    
    private void Start()
    {
        foreach (var boost in boosts)
        {
            boost.Init();
            boost.boostManager = this;
        }
        
        currentBoostSelected = Random.Range(0, boosts.Count);
        ChooseNextBoost();
    }

    private void Update()
    {
    }

    public void ChooseNextBoost()
    {
        int boostToSelect = Random.Range(0, boosts.Count);
        // A repeat pick moves to the next index with wraparound: with 3 boosts, a repeat of 2
        // becomes 0.
        if (boostToSelect == currentBoostSelected)
        {
            boostToSelect = (boostToSelect + 1) % boosts.Count;
        }
        
        boosts[boostToSelect].Activate();
        currentBoostSelected = boostToSelect;
    }
}
