/*
 * Counts one side's goals and writes the count to a UI text.
 */
using UnityEngine;
using UnityEngine.UI;
public class Score : MonoBehaviour
{
    [SerializeField]
    Text text;
    public int score = 0;
    
    public void IncreaseScore()
    {
        score++;
        text.text = score.ToString();
    }
}
