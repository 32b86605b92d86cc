using UnityEngine;

/// <summary>
/// Ends a round: by an obstacle hit (StopGame) or by the clock running out (gameOverTimer), and
/// keeps the best score of the cereal box that was found.
/// </summary>
public class ARManager : MonoBehaviour
{
    public bool gameOver;

    public Manager manager;
    public Timer timer;
    public Spawner spawner;
    public PlayerMoveControls player;

    public AudioSource audioSource;
    public AudioClip gameOverClip;

    public GameObject gameOverPanel;
    public GameObject timesUpPanel;

    /// <summary>
    /// Called by the player when it hits an obstacle. Manager.GameOver is not called here, because
    /// it calls CharacterHitWall again.
    /// </summary>
    public void StopGame()
    {
        Debug.Log("game over, obstacle");
        gameOver = true;
        timer.PauseClock();
        gameOverPanel.SetActive(true);
    }

    public void GameOverSound()
    {
        audioSource.PlayOneShot(gameOverClip);
    }

    /// <summary>
    /// Keeps the best score per cereal box in the ScoresSorter that the menu left loaded.
    /// </summary>
    public void ScoreQuery()
    {
        ScoresSorter.Instance.AddScore(spawner.kindOfTree, (int)manager.score);
    }

    /// <summary>
    /// Called by the Timer when the clock runs out.
    /// </summary>
    public void gameOverTimer()
    {
        Debug.Log("times up");
        gameOver = true;
        player.CharacterDown();
        spawner.stillPlayingToFalse();
        ScoreQuery();
        timesUpPanel.SetActive(true);
    }
}
