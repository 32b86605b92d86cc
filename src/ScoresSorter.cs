/*
 * Keeps the best score for each of five target images. Start reads them from PlayerPrefs and, for
 * any above zero, hides that entry's unlock panel and shows its scoreboard text as "N PTS".
 * AddScore matches the target-image name and saves a score to PlayerPrefs and the field only when
 * it beats the stored best. The instance is reached through Instance, survives scene loads and is
 * replaced by each newer copy in Awake, so the panels are rebuilt from PlayerPrefs whenever a
 * scene holding a sorter loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoresSorter : MonoBehaviour
{
    private static ScoresSorter _instance;
    public static ScoresSorter Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not set the instance yet; the result is
            // null if no sorter exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<ScoresSorter>();
            }

            return _instance;
        }
    }

    [Header("SCORES")]
    public int ScoreGlacs;
    public int ScoreChocoGlacs;
    public int ScoreChocoRonis;
    public int ScoreChocoNubis;
    public int ScoreFrutiRolls;

    [Header("GameObjects de scores")]
    public GameObject scoreGlacs;
    public GameObject desbloqueaPanelGlacs;

    public GameObject scoreboardGlacs;
    public Text scoreTextGlacs;


    [Header("GameObjects de scores")]
    public GameObject scoreChocoGlacs;
    public GameObject desbloqueaPanelChocoGlacs;


    public GameObject scoreboardChocoGlacs;
    public Text scoreTextChocoGlacs;



    [Header("GameObjects de scores")]
    public GameObject scoreChocoROnis;
    public GameObject desbloqueaPanelChocoROnis;


    public GameObject scoreboardChocoROnis;
    public Text scoreTextChocoROnis;

    [Header("GameObjects de scores")]
    public GameObject scoreChocoNubis;
    public GameObject desbloqueaPanelChocoNubis;


    public GameObject scoreboardChocoNubis;
    public Text scoreTextChocoNubis;




    [Header("GameObjects de scores")]
    public GameObject scoreFrutiRolls;
    public GameObject desbloqueaPanelFrutiRolls;


    public GameObject scoreboardFrutiRolls;
    public Text scoreTextFrutiRolls;




    public ConsultasAPI queryScores;


    private void Awake()
    {
        // A new load of the menu brings a new sorter wired to its panels; it replaces the old one.
        if (_instance != null && _instance != this)
        {
            Destroy(_instance.gameObject);
        }
        _instance = this;
        // Keeps the current sorter alive across loads until a newer one destroys it in its own
        // Awake.
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an entry never played reads as 0 and
        // keeps its unlock panel.
        ScoreChocoGlacs = PlayerPrefs.GetInt("ChocoGlacsScore");
        ScoreGlacs = PlayerPrefs.GetInt("GlacsScore");
        ScoreFrutiRolls = PlayerPrefs.GetInt("FrutiRollsScore");
        ScoreChocoNubis = PlayerPrefs.GetInt("ChocoNubisScore");
        ScoreChocoRonis = PlayerPrefs.GetInt("ChocoRonisScore");

        // A stored best above zero counts as unlocked: a best of 42 hides the unlock panel and
        // shows "42 PTS".
        if (ScoreGlacs > 0)
        {
            desbloqueaPanelGlacs.SetActive(false);
            scoreboardGlacs.SetActive(true);

            scoreTextGlacs.text = ScoreGlacs + " PTS";
        }

        if (ScoreChocoGlacs > 0)
        {
            desbloqueaPanelChocoGlacs.SetActive(false);
            scoreboardChocoGlacs.SetActive(true);

            scoreTextChocoGlacs.text = ScoreChocoGlacs + " PTS";
        }


        if (ScoreFrutiRolls > 0)
        {
            desbloqueaPanelFrutiRolls.SetActive(false);
            scoreboardFrutiRolls.SetActive(true);

            scoreTextFrutiRolls.text = ScoreFrutiRolls + " PTS";
        }


        if (ScoreChocoRonis > 0)
        {
            desbloqueaPanelChocoROnis.SetActive(false);
            scoreboardChocoROnis.SetActive(true);

            scoreTextChocoROnis.text = ScoreChocoRonis + " PTS";
        }

        if (ScoreChocoNubis > 0)
        {
            desbloqueaPanelChocoNubis.SetActive(false);
            scoreboardChocoNubis.SetActive(true);

            scoreTextChocoNubis.text = ScoreChocoNubis + " PTS";
        }

        Debug.Log("ronis at start " + ScoreChocoRonis);
    }

    /// <summary>
    /// The name is compared with all five strings, and an unknown name changes nothing. The texts
    /// set in Start are not updated here.
    /// </summary>
    public void AddScore(string nameOfTargetImage, int score)
    {
        Debug.Log("target image " + nameOfTargetImage);
        Debug.Log("score coming " + score);

        if (nameOfTargetImage == "chocoglacs_24")
        {
            // Only a strictly higher score is kept: with a best of 40, a score of 35 or 40 is
            // ignored, while 50 is saved and stored.
            if (score > ScoreChocoGlacs)
            {
                PlayerPrefs.SetInt("ChocoGlacsScore", score);
                ScoreChocoGlacs = score;
            }
        }

        if (nameOfTargetImage == "FrutiRolls_24")
        {
            if (score > ScoreFrutiRolls)
            {
                PlayerPrefs.SetInt("FrutiRollsScore", score);
                ScoreFrutiRolls = score;
            }
        }

        if (nameOfTargetImage == "glacs1_24")
        {
            Debug.Log(" score " + score + " GlacsScore " + scoreGlacs);
            if (score > ScoreGlacs)
            {
                PlayerPrefs.SetInt("GlacsScore", score);
                ScoreGlacs = score;
            }
        }

        if (nameOfTargetImage == "nubis_24")
        {
            if (score > ScoreChocoNubis)
            {
                PlayerPrefs.SetInt("ChocoNubisScore", score);
                ScoreChocoNubis = score;
            }
        }

        if (nameOfTargetImage == "ronis_24")
        {
            if (score > ScoreChocoRonis)
            {
                PlayerPrefs.SetInt("ChocoRonisScore", score);
                ScoreChocoRonis = score;
            }
        }
    }

    public void showScores()
    {
        // Logs only the Glacs best.
        Debug.Log("********************Glacs " + ScoreGlacs);
    }
}
