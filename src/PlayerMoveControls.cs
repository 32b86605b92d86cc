/*
 * Drives the player character in lane-based play. Move steps an index into xPositions and slides
 * the character there, MoveUp starts a timed jump that swaps the low and upper colliders, and
 * trigger contacts end the run. The index, the stored rotations and grounded are shared between
 * the public calls, the coroutines and the trigger callbacks. Losing pauses the Spawner, calls
 * ARManager's stop, sound and score-query methods, swaps the head texture and then disables this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMoveControls : MonoBehaviour
{
    public float jumpDelay = 0.2f;
    public float timeHover = 1f;
    public GameObject carril1;
    public GameObject carril5;
    public float moveNumber = 0.1176471f;
    public GameObject particlesStars;
    public float speed;

    public GameObject lowCollider;

    public Collider upperCollider;
    public float angleToRotate;
    public bool grounded;
    public bool isMoving;
    public Vector3 VectorMove;
    public GameObject characterParent;
    public Animator animator;


    public Material characterHead;
    public Texture characterHeadAlbedoSad;
    public Texture characterHeadAlbedoNormal;

    public float transitionTime = 1.0f;
    private Quaternion newRot;
    private Quaternion original;

    [SerializeField]
    private int targetIndex;

    [SerializeField]
    private float[] xPositions;

    private ARManager manager;

    public GameObject spawner;
    private Spawner spawnerScript;

    public void Start()
    {
        // Starts at the second entry of xPositions, so the character begins one step from index 0
        // and can move left once.
        targetIndex = 1;
        isMoving = false;
        // original is the resting rotation that MoveRoutine lerps from and back to; newRot starts
        // equal to it, so a lerp before any move changes nothing.
        original = transform.rotation;
        newRot = transform.rotation;
        manager = FindObjectOfType<ARManager>();
        particlesStars.SetActive(false);
        upperCollider.enabled = false;
        spawnerScript = spawner.GetComponent<Spawner>();
        characterHead.mainTexture = characterHeadAlbedoNormal;
    }


    public void CharacterDown()
    {
        animator.SetTrigger("gameover");
    }

    public void CharacterRun()
    {
        animator.SetTrigger("run");
    }

    public void CharacterIdle()
    {
        animator.SetTrigger("idle");
    }

    public void CharacterHitWall()
    {
        // Pausing the spawner first makes its next Update zero every obstacle's speed and roll
        // back its difficulty values, which freezes the scene.
        spawnerScript.isGamePaused = true;
        animator.SetTrigger("hit");
        // Drops the character to y 0 and pushes it 1.5 units back along z, away from the obstacle
        // it hit.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z - 1.5f);
        StartCoroutine(losingPhase());
        manager.GameOverSound();
        manager.ScoreQuery();
        characterHead.mainTexture = characterHeadAlbedoSad;
        particlesStars.SetActive(true);
        this.enabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        OnTriggerStay(other);
        // CharacterHitWall disables this script, and trigger messages still reach it then.
        if (other.tag == "Obstacle" && enabled)
        {
            CharacterHitWall();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Ground")
        {
            // In this class grounded is set true only here; Jump clears it, so the character must
            // touch a Ground-tagged trigger again before MoveUp works.
            grounded = true;
        }
    }

    public void MoveUp()
    {
        if (grounded)
        {
            StartCoroutine("Jump");
            animator.SetTrigger("jump");
        }
    }

    public void Move(bool moveRight)
    {
        if (moveRight)
        {
            targetIndex++;
            // The tilt target is the current yaw plus angleToRotate; it is computed even when the
            // index is already at the end and gets clamped below.
            newRot = Quaternion.Euler(transform.rotation.eulerAngles.x + 0, transform.rotation.eulerAngles.y + angleToRotate, transform.rotation.eulerAngles.z + 0);
        }
        else
        {
            targetIndex += -1;
            newRot = Quaternion.Euler(transform.rotation.eulerAngles.x + 0, transform.rotation.eulerAngles.y - angleToRotate, transform.rotation.eulerAngles.z + 0);
        }

        // Clamps the index into 0 to Length-1; with three positions, stepping right from index 2
        // gives 3, which is pulled back to 2.
        if (targetIndex >= xPositions.Length)
        {
            targetIndex = xPositions.Length - 1;
        }

        if (targetIndex < 0)
        {
            targetIndex = 0;
        }
        // Stopping by name ends a slide still in progress, so only one MoveRoutine writes the
        // transform at a time; this works because the routine is also started by name.
        StopCoroutine("MoveRoutine");
        StartCoroutine("MoveRoutine", newRot);
        
    }

    /// <summary>
    /// Each frame lerps localPosition from where it is now toward the target x by elapsed time over
    /// transitionTime, so the fraction rises as the gap shrinks and the motion eases toward the
    /// end; with transitionTime 1, a frame 0.5 s in covers half the remaining gap.
    /// </summary>
    private IEnumerator MoveRoutine(Quaternion newrot)
    {
        float startingTime = Time.time;
        float elapsedTime = 0;
        while (elapsedTime < 1)
        {
            transform.rotation = Quaternion.Lerp(original, newrot, elapsedTime / transitionTime);
            transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.right * xPositions[targetIndex], elapsedTime / transitionTime);
            transform.rotation = Quaternion.Lerp(newrot, original, (elapsedTime / transitionTime));

            elapsedTime = Time.time - startingTime;
            yield return new WaitForEndOfFrame();
        }
    }
    
    private IEnumerator losingPhase()
    {
        // stillPlayingToFalse zeroes obstacle speeds and stops spawning before ARManager is told
        // to stop.
        spawnerScript.stillPlayingToFalse();
        manager.StopGame();
        yield return null;
    }

    private IEnumerator Jump()
    {
        // During jumpDelay grounded is still true and the low collider stays active; the swap to
        // the upper collider happens only after the delay.
        yield return new WaitForSeconds(jumpDelay);
        upperCollider.enabled = true;
        lowCollider.SetActive(false);
        grounded = false;

        // After timeHover seconds the low collider returns; grounded stays false until
        // OnTriggerStay sees Ground again.
        yield return new WaitForSeconds(timeHover);
        lowCollider.SetActive(true);
        upperCollider.enabled = false;
    }
}
