using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loading by name; these names must match scenes in the build settings.
/// </summary>
public class WavongSceneManager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeScene(int amountOfPlayers)
    {
        // 0 loads the single-player scene; any other value loads the two-player scene.
        if (amountOfPlayers == 0)
        {
            SceneManager.LoadScene("1Player");
        }
        else
        {
            SceneManager.LoadScene("2Player");
        }
    }

    internal static void BackToMainMenu()
    {
        SceneManager.LoadScene("StartScene");
    }
}
