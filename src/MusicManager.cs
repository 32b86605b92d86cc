/*
 * Plays background music from one AudioSource on an object that survives scene loads, switching
 * between a game clip, a menu clip and a marker-search sound. The menu and marker-search switches
 * start a fade-down coroutine, pause, swap the clip and start a fade-up coroutine that restarts
 * playback from silence. The game switch swaps and plays at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    public static MusicManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<MusicManager>();
            }
            return _instance;
        }
    }
    private static MusicManager _instance;

    AudioSource audioSource;

    public AudioClip gameMusic;
    public AudioClip UIMusic;
    public AudioClip buscaMarcadorSound;
	AdminCanvas admin;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		admin = FindObjectOfType<AdminCanvas>();
	}
	// Start is called before the first frame update
	void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// 1 switches to the menu clip and plays it. 2 only swaps in the game clip and leaves playback
    /// to PlayMusic. Other values do nothing.
    /// </summary>
    public void ChangeTune(int selection)
    {
        if(selection == 1)
        {
            audioSource.clip = UIMusic;
            audioSource.Play();
        }else if(selection == 2)
        {
            audioSource.clip = gameMusic;
        }
            
    }
    public void stopPlay()
    {
        audioSource.Stop();
    }

    public void PlayMusic()
    {
        audioSource.Play();
    }


    public void changescreens()
    {
        // MenuManagerScript resets this flag to 0 whenever the app pauses, resumes or quits.
        PlayerPrefs.SetInt("Scores",2);
    }

    public void PlayGameMusic()
    {
		 audioSource.Pause();

        audioSource.clip = gameMusic;
		 audioSource.Play();

	
    }

    public void PlayMenuMusic()
    {
		StartCoroutine(loweringVolume(0.5f));
         audioSource.Pause();
         audioSource.clip = UIMusic;
		 StartCoroutine(risingVolume(0.5f));
	
    }

    public void PlayBuscaMarcador()
    {
		StartCoroutine(loweringVolume(0.5f));
		audioSource.Pause();
		audioSource.clip = buscaMarcadorSound;
		StartCoroutine(risingVolume(0.5f));
    }
	IEnumerator loweringVolume(float fadeTime)
	{
		float startVolume =audioSource.volume;

		while(audioSource.volume >= 0.1)
		{
			// Each frame removes startVolume * deltaTime / fadeTime: from 1.0 with fadeTime 0.5
			// that is 2 per second, so the loop ends below 0.1 after about 0.45 s and the volume
			// is then set back to its starting level.
			audioSource.volume -= startVolume * Time.deltaTime / fadeTime;

			yield return null;
		}

		audioSource.volume = startVolume;
	}
	IEnumerator risingVolume(float fadeTime)
	{
		 float volumePerFade = 0.2f;

		 audioSource.volume = 0;
         audioSource.Play();
		while(audioSource.volume <= 1)
		{
			// Rises 0.2 per fadeTime seconds: with fadeTime 0.5 that is 0.4 per second, about 2.5
			// s from silence to past 1, after which the volume is set to exactly 1.
			audioSource.volume += volumePerFade * Time.deltaTime / fadeTime;

			yield return null;
		}

		audioSource.volume = 1;
	}
}
