using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes for the menu and game buttons and quits for the menu's Exit. A "Scores" preference
/// of 2, left by MusicManager.changescreens when a round ends, opens the scores panel.
/// </summary>
public class UIManager : MonoBehaviour
{
    public GameObject scoresPanel;

    void Start()
    {
        if (PlayerPrefs.GetInt("Scores") == 2)
        {
            scoresPanel.SetActive(true);
            PlayerPrefs.SetInt("Scores", 0);
        }
    }

    public void LoadScene(int index)
    {
        SceneManager.LoadScene(index);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
