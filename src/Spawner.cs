/*
 * Spawns obstacle groups at its own position on a shrinking interval, scrolls the ground textures
 * and ramps up obstacle speed while the run is live (StillPlaying set, not paused, not timesup).
 * Each spawned group is parented to the spawner, so LateUpdate's child scan fills the cached list
 * that the freeze and restore methods walk. Pausing zeroes obstacle speeds and rolls timeInGame
 * and obstacleSpeed back to the last values saved while running. Other scripts flip the flags: the
 * player sets isGamePaused and calls stillPlayingToFalse, and Timer sets timesup.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] obstacles;
    public float timeBetweenObstacles;
    public float startTimeObstacles;
    public float decreaseTimeObstacles;
    public float minTImeBetweenObs;
    public float temporaryTimeInGame = .58f;
    public float temporaryObstacleSpeed = 8f;
    private ObstacleScript[] allObstacles;
    public GameObject destroyer;
    public float timeInGame;
    public float maxTimeGame;
    public float incrementInTimeGame;
    public float obstacleSpeed;
    public float incrementObstacleSpeed;
    public float maxObstacleSpeed;
    public GameObject clockPrefab;
    public GameObject groundGO;
    private MeshRenderer ground;
    public Material pisoTransparente;
    public bool StillPlaying;
    public bool isGamePaused;
    private ObstacleScript[] InstantiatedObstacles;
    public float speedTile = 1f;


    public bool timesup;

    public ARManager Manager;

    public string kindOfTree;

    // Start is called before the first frame update
    void Start()
    {
        ground = groundGO.GetComponent<MeshRenderer>();
        Quaternion lookRotation = transform.rotation;
        // SetLookRotation takes a direction, so the destroyer's world position is used as a
        // forward vector from the origin, not from the spawner.
        lookRotation.SetLookRotation(destroyer.transform.position);
        transform.rotation = lookRotation;
    }

    private GameObject obs;

    // Update is called once per frame
    void Update()
    {
        if (StillPlaying && !isGamePaused && !timesup)
        {
            // The scroll offset grows with obstacleSpeed: at speed 8 and 60 fps it advances 8 ×
            // 0.015 / 60 = 0.002 per frame.
            speedTile += obstacleSpeed * 0.015f * Time.deltaTime;
            ground.material.SetFloat("_Offset", speedTile);
            pisoTransparente.mainTextureOffset = new Vector2(0.81f, -speedTile);
            // A prefab index is drawn every frame but used only on the frame a spawn happens.
            int value = Random.Range(0, obstacles.Length);

            if (timeBetweenObstacles <= 0)
            {
                obs = Instantiate(obstacles[value], transform.position, Quaternion.identity);

                foreach (ObstacleScript obstacleScript in obs.GetComponentsInChildren<ObstacleScript>())
                {     
                    obstacleScript.speed = obstacleSpeed;
                    if (obstacleScript.GetComponent<ArbolScript>())
                    {
                        obstacleScript.GetComponent<ArbolScript>().SwitchCerealsInTrees(kindOfTree);
                    }
                }

                foreach (Renderer r in obs.GetComponentsInChildren<Renderer>())
                {
                    // Every renderer in the new group starts disabled.
                    r.enabled = false;
                }

                // Parenting to the spawner is what puts the group's ObstacleScripts into the
                // LateUpdate scan.
                obs.transform.SetParent(transform);
                // Resets the countdown to the current interval, which the ramp below keeps
                // shortening.
                timeBetweenObstacles = startTimeObstacles;
            }
            else
            {
                timeBetweenObstacles -= Time.deltaTime;
            }

            // The ramp runs only on frames when the countdown is at or below 1 second, so it
            // advances in bursts before each spawn.
            if (timeBetweenObstacles <= 1f)
            {

                // The minimum is checked before subtracting, and the step is applied per frame
                // rather than scaled by deltaTime: with a minimum of 1 and a step of 0.3, an
                // interval of 1.2 becomes 0.9.
                if (startTimeObstacles >= minTImeBetweenObs)
                {
                    startTimeObstacles -= decreaseTimeObstacles;
                }
             

                if (timeInGame <= maxTimeGame)
                {
                    timeInGame += incrementInTimeGame * Time.deltaTime;
                }


                // Same cap pattern as above: speed can pass maxObstacleSpeed by one frame's
                // increment.
                if (obstacleSpeed <= maxObstacleSpeed)
                {
                    obstacleSpeed += incrementObstacleSpeed * Time.deltaTime;
                }
            }
        }

        
        if (!isGamePaused && StillPlaying)
        {
            // While running, obstacles get temporaryObstacleSpeed, which still holds the previous
            // frame's obstacleSpeed because the snapshot is taken after the restore.
            restoreSpeedInAllObstacles();
            temporaryTimeInGame = timeInGame;
            temporaryObstacleSpeed = obstacleSpeed;
        }
        else if (isGamePaused)
        {
            // While paused, obstacles are zeroed every frame and both difficulty values snap back
            // to the last running snapshot, so any change made during the pause is undone.
            deactivateAllObstaclesSpeed();
            timeInGame = temporaryTimeInGame;
            obstacleSpeed = temporaryObstacleSpeed;
        }

        if (timesup)
        {
            // This zeroing comes after the restore above, so timesup holds obstacles still even
            // while StillPlaying is true.
            deactivateAllObstaclesSpeed();
        }
    }

    public void ChangeCerealsInTrees()
    {
        // Reapplies obstacleSpeed and the current kindOfTree to the most recently spawned group
        // only.
        if (kindOfTree != "")
        {
            foreach (ObstacleScript obstacleScript in obs.GetComponentsInChildren<ObstacleScript>())
            {
                obstacleScript.speed = obstacleSpeed;
                if (obstacleScript.GetComponent<ArbolScript>())
                {
                    obstacleScript.GetComponent<ArbolScript>().SwitchCerealsInTrees(kindOfTree);
                }
            }
        }
    }






    private void LateUpdate()
    {
        // The list is rebuilt after every frame, so obstacles spawned or destroyed this frame
        // reach the next Update.
        allObstacles = GetComponentsInChildren<ObstacleScript>();
    }

    public void stillPlayingToTrue()
    {
        StillPlaying = true;
    }

    public void stillPlayingToFalse()
    {
        // Zeroes speeds before stopping play, so obstacles already in the scene halt at once.
        deactivateAllObstaclesSpeed();
        StillPlaying = false;
    }

    public void deactivateAllObstaclesSpeed()
    {
        // Before the first LateUpdate the list is null and this method does nothing;
        // restoreSpeedInAllObstacles has the same guard.
        if (allObstacles == null)
        {
            return;
        }

        foreach (ObstacleScript obstacleScript in allObstacles)
        {
            obstacleScript.speed = 0f;
        }
    }

    public void restoreSpeedInAllObstacles()
    {
        if (allObstacles == null)
        {
            return;
        }

        foreach (ObstacleScript obstacleScript in allObstacles)
        {
            obstacleScript.speed = temporaryObstacleSpeed;
        }
    }

    public void receiveKindOfTree(string tree)
    {
        kindOfTree = tree;
    }
}
