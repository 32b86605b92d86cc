/*
 * Keeps the running score of a play session and a high-score table saved as JSON. Awake publishes
 * the component through the static instance. Start zeroes the score and loads any saved file into
 * topPlayers. During play, callers change totalScore through AddScore and SubstractScore.
 * ShowHighScores then appends the result under the PlayerPrefs name, sorts the table in descending
 * order, rebuilds the UI rows and rewrites the file. ShowFinalText and getTopPlayer treat the
 * first entry of topPlayers as the best.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class Scores : MonoBehaviour
{
    /// <summary>
    /// Holds the last Scores whose Awake ran, so a second instance replaces the first.
    /// </summary>
    public static Scores instance;

	/// <summary>
	/// When this is false, ShowHighScores returns at once, and nothing is added, shown or saved.
	/// </summary>
	public bool enableHighScores = false;

    public int totalScore; // Score acumulado de la cursada
	public GameObject topScoreNumber, playerNameGO;
    Text topScore;
    Text playerName;

    [Header("Variables para mostrar scores en la UI")]
    public Text[] textTotalScore;
    public Transform transformTextScore;
    public GameObject prefabTextScore;
    List<PlayerInfo> topPlayers;
    PlayerInfoArray savedArray;

    public string savePath;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        totalScore = 0;
        topScore = topScoreNumber.GetComponent<Text>();
        playerName = playerNameGO.GetComponent<Text>();
        topPlayers = new List<PlayerInfo>();

        savePath = Path.Combine(Application.persistentDataPath, "highscores.json"); //persistentDataPath is writable on every platform

        savedArray = new PlayerInfoArray();

        // With no file the table starts empty, while savedArray stays non-null because
        // ShowHighScores writes into it.
        if (File.Exists(savePath))
        {
            savedArray = JsonUtility.FromJson<PlayerInfoArray>(File.ReadAllText(savePath));

            for (int i = 0; i < savedArray.playerInfoArray.Length; i++)
            {
                topPlayers.Add(savedArray.playerInfoArray[i]);
            }
        }

    }

    public void AddScore(int scorePoints)
    {
        totalScore += scorePoints;
    }

    public void SubstractScore(int scorePoints)
    {
        totalScore -= scorePoints;
    }

    public void ShowFinalText()
    {
        // The record note needs a non-empty table and a score strictly above its first entry. For
        // example, 120 against 100 shows the note, but 100 against 100 does not.
        Debug.Log("Juego terminado" + (topPlayers.Count > 0 && totalScore > topPlayers[0].Score ? "Has logrado un nuevo récord" : ""));
    }

    public void RestartScores()
    {
        totalScore = 0;
    }


    public void ShowHighScores()
	{
		
		if (!enableHighScores) {
			return;
		}
		Debug.Log ("Showing");
        // Every call appends a new entry and the table is never trimmed, so calling this twice
        // stores the same score twice.
        PlayerInfo player = new PlayerInfo();
		player.Score = totalScore;
        player.Name = PlayerPrefs.GetString("PlayerName");

        topScore.text = player.Score.ToString();
		
		topPlayers.Add (player);

        // The old rows are removed first so that the loop below leaves one row per table entry.
        PrefabScore[] thePrefabScores = transformTextScore.GetComponentsInChildren<PrefabScore>();
        for (int i = 0; i < thePrefabScores.Length; i++)
        {
            Destroy(thePrefabScores[i].gameObject);
        }

        // Una vez que esté añadido y todo esté bien, serializamos con JsonUtility.
        topPlayers.Sort(delegate(PlayerInfo s1, PlayerInfo s2) { return s2.Score.CompareTo(s1.Score); });

        // The rows are created in sorted order under transformTextScore, so the highest score
        // comes first.
        for (int i = 0; i < topPlayers.Count; i++)
        {
            PrefabScore newPrefabScore = Instantiate(prefabTextScore, transformTextScore, false).GetComponent<PrefabScore>();
            newPrefabScore.textScore.text = topPlayers[i].Score.ToString();
        }

        // This replaces the value set above with the best score. For example, a saved 150 and a
        // current 90 display 150.
        topScore.text = topPlayers[0].Score.ToString();

        //Serializar

        savedArray.playerInfoArray = topPlayers.ToArray();


        string jsonPlayerInfoArray = JsonUtility.ToJson(savedArray, true);
        // This overwrites the whole file with the full table each time.
        File.WriteAllText(savePath, jsonPlayerInfoArray);
    }

    public string getTopPlayer() {
        // Returns null when the table is empty, so callers must check before using the text.
        if (topPlayers != null && topPlayers.Count > 0)
        {
            return "\u00A0Best player " + " " + topPlayers[0].Name + " with " + topPlayers[0].Score;
        }


        return null;
    }
}

[System.Serializable]
public class PlayerInfo
{
    public int Score;
    public string Name;
}
[System.Serializable]
public class PlayerInfoArray
{
    public PlayerInfo[] playerInfoArray;
}
