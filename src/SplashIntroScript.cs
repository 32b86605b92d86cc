/*
 * Shows one randomly chosen intro video on a matching background colour, then loads the scene at
 * build index 1. Awake forces portrait orientation, picks the shared random index and, on the
 * first launch only, saves the system language name under "Lang". Start applies the choice and
 * runs the timed coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Color = UnityEngine.Color;

public class SplashIntroScript : MonoBehaviour
{
    public  UnityEngine.Video.VideoClip[] intros;
    public Color[] colors;
    public string sceneName;
    public Image backGround;
    public CanvasGroup introScreen;
    public UnityEngine.Video.VideoPlayer introImg;
    private int rnd;

    private void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        // The same index picks the colour, so colors needs at least as many entries as intros.
        rnd = Random.Range(0, intros.Length);
        Debug.Log("Language in system " + Application.systemLanguage);
        // GetInt gives 0 until firstTime is set to 1, so the language is recorded once.
        if (PlayerPrefs.GetInt("firstTime") == 0)
        {
            PlayerPrefs.SetString("Lang", Application.systemLanguage.ToString());
            PlayerPrefs.SetInt("firstTime", 1);
        }

    }
    private void Start()
    {
        backGround.color = colors[rnd];
        introImg.clip = intros[rnd];

        StartCoroutine(playIntro());
    }

    IEnumerator playIntro()
    {
        Debug.Log("Playing shit, " + introImg.clip.name);

        yield return new WaitForSeconds(0.5f);
        introImg.Play();
        // Waits the clip length plus 0.81 s: with a 3 s clip, the next scene starts loading about
        // 4.31 s after the coroutine begins.
        yield return new WaitForSeconds((float)introImg.clip.length + 0.81f);

        backGround.color = Color.white;
        yield return SceneManager.LoadSceneAsync(1);
    }
}
