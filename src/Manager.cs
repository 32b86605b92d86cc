using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one round: the name or welcome canvas, the countdown, scoring, pause, game over and
/// restart.
/// </summary>
public class Manager : MonoBehaviour
{
    public GameObject ResetPanel;
    public GameObject PausePanel;

    public GameObject CanvasInputName;
    public GameObject CanvasWelcome;
    public GameObject CanvasGeneral;

    public GameObject CanvasPause;
    public GameObject CounterPanel;


    public GameObject input;
    public GameObject playernametext;

    public Text counter;
    public Text textNumber;
    public Text finalScore;


    InputField inputField;
    Text playerName;

    public float score;
    public GameObject spawner;
    Spawner spawnerScript;
    public GameObject destroyer;

    public bool HasGameStarted;
    public float durationOfCounter = 3;
    private PlayerMoveControls player;
    void Start()
    {
        player = FindObjectOfType<PlayerMoveControls>();
        inputField = input.GetComponent<InputField>();
        playerName = playernametext.GetComponent<Text>();

        spawnerScript = spawner.GetComponent<Spawner>();
        // The spawner object and its component stay off until sequenceStart finishes the
        // countdown.
        spawner.SetActive(false);
        spawnerScript.enabled = false;
        CounterPanel.SetActive(false);
        score = 0;

        ResetPanel.SetActive(false);

        textNumber.text = score.ToString();
    }

    public void Startseq()
    {
        Debug.Log("Main start, check if the player prefs is set");
        Debug.Log(" name of player " + PlayerPrefs.GetString("Player"));

        //check if user not started, doesn't have the pref's name and didn't skip it
        if (!HasGameStarted && !PlayerPrefs.HasKey("Player") && PlayerPrefs.GetInt("GamePlayedOnce") != 1)
        {
            CanvasInputName.SetActive(true);
        }
        else
        if (!HasGameStarted && PlayerPrefs.HasKey("Player") || PlayerPrefs.GetInt("GamePlayedOnce") == 1)
        {   //player has played the game more than once
            Debug.Log(" player returned " + PlayerPrefs.GetString("Player"));
            playerName.text = PlayerPrefs.GetString("Player");

            CanvasWelcome.SetActive(true);
        }
    }

    /// <summary>
    /// Remember that the player has already played the game
    /// </summary>
    public void PlayerSkippedName()
    {   //crear la variable que nos ayuda a darle prioridad a la memoria de qué jugador se quiere mostrar
        // Startseq reads this flag, so a player with no saved "Player" name can still reach the
        // welcome canvas.
        PlayerPrefs.SetInt("GamePlayedOnce", 1);
    }

    /// <summary>
    /// Keeps the name typed on the name canvas, so the next round shows the welcome canvas with it.
    /// </summary>
    public void SavePlayerName()
    {
        if (inputField.text != "")
        {
            PlayerPrefs.SetString("Player", inputField.text);
        }
    }

    public void StartGame()
    {
        StartCoroutine(sequenceStart());
    }

    public void ResetButton()
    {
        RestartGame();
    }

    public void AddScore()
    {
        score++;
        textNumber.text = score.ToString();
        finalScore.text = score.ToString();
    }

    public void RestartGame()
    {
        ResetPanel.SetActive(false);
        CanvasPause.SetActive(false);
        score = 0;
        textNumber.text = score.ToString();
        // GameOver and the hit turned these off; the new round needs them back.
        destroyer.GetComponent<Collider>().enabled = true;
        player.enabled = true;
        spawnerScript.isGamePaused = false;

        Startseq();
    }
    /// <summary>
    /// End of the game when hitting an obstacle
    /// </summary>
    public void GameOver()
    {
        player.CharacterHitWall();
        Debug.Log("game over, reseting hasgamestarted ");
        HasGameStarted = false;
        CanvasPause.SetActive(false);
        spawner.GetComponent<Spawner>().enabled = false;
        // Gameplay stops by disabling the collider and the controls, while their objects stay
        // active.
        destroyer.GetComponent<Collider>().enabled = false;
        player.GetComponent<PlayerMoveControls>().enabled = false;
        finalScore.text = score.ToString();
        ResetPanel.SetActive(true);
    }



    public void ShowPausePanel()
    {
        CanvasPause.SetActive(true);
        // A time scale of 0 also freezes WaitForSeconds. ResumeGame restores the scale from the
        // spawner's timeInGame, not from 1.
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        spawner.GetComponent<Spawner>().enabled = true;
        Time.timeScale = spawnerScript.timeInGame;
    }

    /// <summary>
    /// Each step waits one scaled second, so a pause during the countdown stalls it. The counter
    /// text is set back to "3" when this starts.
    /// </summary>
    IEnumerator sequenceStart()
    {
        Debug.Log("starting game again");
        HasGameStarted = true;
        counter.text = "3";

        CounterPanel.SetActive(true);
        CanvasGeneral.SetActive(true);

        yield return new WaitForSeconds(1f);
        counter.text = "2";
        yield return new WaitForSeconds(1f);
        counter.text = "1";
        yield return new WaitForSeconds(1f);
        counter.text = "GO!";
	  
	  
		// The player starts running at "GO!" and spawning starts half a second later.
		player.CharacterRun();

        yield return new WaitForSeconds(0.5f);
        CounterPanel.SetActive(false);
        spawner.SetActive(true);
        spawnerScript.enabled = true;
        yield return null;
    }

}
