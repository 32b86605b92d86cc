/*
 * Runs the countdown slider and the clock pickups. startClock starts clockRoutine, which drains
 * the slider at speed units per second, recolours it at half and quarter time with a tick sound,
 * and at zero sets the spawner's timesup and calls ARManager.gameOverTimer. addTimeToTimer, which
 * picked-up clocks call, plays a sound, adds time up to maxTime and resets the estado stage from
 * the new value. Update spawns clock pickups on its own interval while the spawner is running and
 * keeps the newest clock's speed in step with the obstacles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Slider timer;
    public Image fill;
    public Image circuloBackground;
    public Spawner spawner;
    public GameObject clockPrefab;
    public GameObject clockParent;
    public bool playsound = true;
    float temporaryObstacleSpeed;

    public float timeSpawnClocks;
    public float resetTimerClocks = 15f;

    public Animator clockAnimator;

    public float maxTime;
    public float speed;
    public Color normal;
    public Color half;
    public Color low;
    public ARManager aRManager;

    private GameObject clockObj;

    public Transform[] positions;

    private bool changingSound;

    private AudioSource audioSource;

    public AudioSource audioSource2;

   public AudioClip[] clockClips;

 
    /// <summary>
    /// estado is the colour stage: 0 waits to show normal, 1 waits for half, 2 waits for low, and 3
    /// is past all thresholds.
    /// </summary>
    int estado = 0; 
    // Start is called before the first frame update
    void Start()
    {
        // Uses whichever AudioSource FindObjectOfType returns. clockClips must hold at least three
        // clips: 0 for stage ticks, 1 for time out and 2 for added time.
        audioSource = GameObject.FindObjectOfType<AudioSource>();
        timer.maxValue = maxTime;
        // The slider starts nearly empty; FillingBar raises it to maxTime two seconds after
        // startTimer.
        timer.value = .1f;
        fill.color = normal;
    }

    public void LosingTimerROutine()
    {
        // Stopping by name works because startTimer starts FillingBar by name.
        StopCoroutine("FillingBar");
    }
    public void startTimer()
    {
        print("filling bar");
        StartCoroutine("FillingBar");
    }

    IEnumerator FillingBar()
    {
        clockAnimator.SetTrigger("clockmove");
        yield return new WaitForSeconds(2);
        timer.value = maxTime;
        print("filled complete");
        yield return null;
    }

    public void unMuteAudio()
    {
        audioSource.mute = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawner != null)
        {
            if (spawner.StillPlaying && !spawner.isGamePaused && !spawner.timesup)
            {
                // A clock spawns when the countdown reaches zero, and the countdown then resets to
                // resetTimerClocks, every 15 seconds by default.
                if (timeSpawnClocks <= 0)
                {
                    print("spawning clock");
                    int value = Random.Range(0, positions.Length);
                    clockObj = Instantiate(clockPrefab, positions[value].position, Quaternion.identity);
                    clockObj.GetComponent<timerScript>().speed = spawner.obstacleSpeed;
                    timeSpawnClocks = resetTimerClocks;
                    clockObj.transform.parent = clockParent.transform;
                }
                else
                {
                    timeSpawnClocks -= Time.deltaTime;
                }
            }

            // Only the most recently spawned clock is adjusted below; earlier clocks keep the
            // speed they were last given.
            if (clockObj != null)
            {
                if (aRManager.gameOver)
                {
                    clockObj.GetComponent<timerScript>().speed = 0;
                }

                if (spawner.StillPlaying && spawner.isGamePaused)
                {
                    clockObj.GetComponent<timerScript>().speed = 0;
                    // Returning here skips the resume branch, so a paused clock stays at zero.
                    return;
                }

                if (spawner.StillPlaying && !spawner.isGamePaused)
                {
                    clockObj.GetComponent<timerScript>().speed = spawner.obstacleSpeed;
                }
            }
        }
    }

    public void PauseClock()
    {
        StartCoroutine("StopClockRoutine");
    }

    public void addTimeToTimer(float added)
    {
        audioSource2.PlayOneShot(clockClips[2]);
        timer.value += added;
   
        // Clamps to maxTime: with maxTime 60 and a value of 50, adding 15 leaves 60.
        if (timer.value > maxTime)
        {
            timer.value = maxTime;
        }

        // The stage is recomputed so clockRoutine recolours for the new value: with maxTime 60, a
        // value of 10 plus 15 gives 25, stage 1, and the loop next shows the half colour. Landing
        // at or above half clears playsound, so the return to the normal colour is silent.
        if (timer.value >= maxTime/2) { estado = 0; playsound = false; }
        if (timer.value <= maxTime/2) { estado = 1; }
        if (timer.value <= maxTime/4) { estado = 2; }


    }

    public void startClock()
    {
        StartCoroutine("clockRoutine");
    }

    IEnumerator StopClockRoutine()
    {
        // Stops a clockRoutine started by name through startClock.
        StopCoroutine("clockRoutine");
        yield return null;
    }
    IEnumerator clockGO()
    {
        yield return StartCoroutine(clockRoutine());
    }

    IEnumerator clockRoutine()
    {

        print("clock started ");
        while (timer.value > 0)
        {

            // Each stage fires once because estado moves on; playsound is set true after each
            // stage, so later stages tick.
            if (timer.value >= maxTime / 2 && estado == 0)
            {
                if (playsound)
                {
                    audioSource.PlayOneShot(clockClips[0]);
                }
                fill.color = normal;
                circuloBackground.color = normal;
                estado++;
                playsound = true;

            }

            if (timer.value <= maxTime / 2 && estado == 1)
            {
                if (playsound)
                {
                    audioSource.PlayOneShot(clockClips[0]);
                }
                fill.color = half;
                circuloBackground.color = half;
                estado++;
                playsound = true;
            }

            if (timer.value <= maxTime / 4 && estado == 2)
            {
                if (playsound)
                {
                    audioSource.PlayOneShot(clockClips[0]);
                }
                fill.color = low;
                circuloBackground.color = low;
                estado++;
                playsound = true;
            }


            // Drains speed units per second: with maxTime 60 and speed 1, a full bar lasts 60
            // seconds.
            timer.value -= speed * Time.deltaTime;
            yield return null;
        }

        // timesup stops the spawner and this Update from spawning and holds the obstacles at zero
        // speed.
        spawner.timesup = true;

        audioSource.PlayOneShot(clockClips[1]);
        aRManager.gameOverTimer();
    }

    IEnumerator playChangeOfTime()
    {
        audioSource.PlayOneShot(clockClips[2]);
        yield return null;
    }

    

}
