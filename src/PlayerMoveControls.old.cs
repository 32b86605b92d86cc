/*
 * Keyboard-driven variant of the player controller: E and R trigger the run and hit states, A and
 * D slide the character one moveNumber step sideways, and Space jumps. Side moves are gated by the
 * carril1 and carril5 positions and by isMoving, which the slide coroutine holds true until it
 * snaps to its target. Hitting an Obstacle-tagged trigger freezes obstacles through the Spawner,
 * tells ARManager to stop, swaps the head texture and disables the component, which also ends the
 * keyboard polling in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMoveControls_old : MonoBehaviour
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

    private ARManager manager;
    public GameObject spawner;
    private Spawner spawnerScript;

    public void Start()
    {
        manager = FindObjectOfType<ARManager>();
        particlesStars.SetActive(false);
        upperCollider.enabled = false;
        spawnerScript = spawner.GetComponent<Spawner>();
        characterHead.mainTexture = characterHeadAlbedoNormal;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            CharacterRun();
        }

        // R runs the same losing sequence as hitting an obstacle.
        if (Input.GetKeyDown(KeyCode.R))
        {
            CharacterHitWall();
        }

        // !isMoving blocks a second slide until the current one finishes and clears the flag.
        if (Input.GetKeyDown(KeyCode.A) && !isMoving)
        {
            MoveLeft();
        }

        if (Input.GetKeyDown(KeyCode.D) && !isMoving)
        {
            MoveRight();
        }

        // Space also waits for the animator's base layer to leave any transition, on top of the
        // grounded check that MoveUp repeats.
        if (Input.GetKeyDown(KeyCode.Space) && grounded && !animator.IsInTransition(0))
        {
            MoveUp();
        }
    }

    public void CharacterDown()
    {
        animator.SetTrigger("gameover");
    }

    public void CharacterRun()
    {
        animator.SetTrigger("run");
    }

    public void CharacterHitWall()
    {
        animator.SetTrigger("hit");
        // Pushes the character 1.3 units back along z and down to y 0.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z - 1.3f);
        StartCoroutine(losingPhase());
        characterHead.mainTexture = characterHeadAlbedoSad;
        particlesStars.SetActive(true);
        this.enabled = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        OnTriggerStay(other);
        if (other.tag == "Obstacle")
        {
            CharacterHitWall();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Ground")
        {
            grounded = true;
        }
    }

    public void MoveLeft()
    {
        // The bound is checked before the step, so the last allowed step can land up to one
        // moveNumber beyond carril5's x.
        if (transform.position.x >= carril5.transform.position.x)
        {
            Quaternion original = transform.rotation;
            Quaternion newrot = Quaternion.Euler(transform.rotation.eulerAngles.x + 0, transform.rotation.eulerAngles.y - angleToRotate, transform.rotation.eulerAngles.z + 0);

            Vector3 target = transform.position - new Vector3(moveNumber, 0, 0);
            // The speed field is passed as the slide duration in seconds, not as a rate.
            StartCoroutine(moving(transform.position, target, original, newrot, speed));
        }
    }

    public void MoveRight()
    {
        // Mirror of MoveLeft: steps right only while x is at or below carril1's x.
        if (transform.position.x <= carril1.transform.position.x)
        {
            Quaternion original = transform.rotation;
            Quaternion newrot = Quaternion.Euler(transform.rotation.eulerAngles.x + 0, transform.rotation.eulerAngles.y + angleToRotate, transform.rotation.eulerAngles.z + 0);

            Vector3 target = transform.position + new Vector3(moveNumber, 0, 0);

            StartCoroutine(moving(transform.position, target, original, newrot, speed));
        }
    }

    public void MoveUp()
    {
        Debug.Log("jumping");

        if (grounded)
        {
            StartCoroutine("Jump");
            animator.SetTrigger("jump");
        }
    }

    private IEnumerator moving(Vector3 source, Vector3 target, Quaternion originalRot, Quaternion newRot, float overTime)
    {
        // moving waits one frame before the timed slide starts.
        yield return null;
        StartCoroutine(moveObjectOverTime(source, target, originalRot, newRot, overTime));
    }

    /// <summary>
    /// The fraction (Time.time - startTime) / overTime runs from 0 to 1; with overTime 0.5, a frame
    /// 0.25 s in sits halfway between source and target.
    /// </summary>
    private IEnumerator moveObjectOverTime(Vector3 source, Vector3 target, Quaternion original, Quaternion newrot, float overTime)
    {
        float startTime = Time.time;
        isMoving = true;

        while (Time.time < startTime + overTime)
        {
            transform.rotation = Quaternion.Lerp(original, newrot, (Time.time - startTime) / overTime);
            transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / overTime);
            transform.rotation = Quaternion.Lerp(newrot, original, (Time.time - startTime) / overTime);
            yield return null;
        }
        // Snaps to target after the loop because the last lerped frame usually stops short of a
        // fraction of 1.
        transform.position = target;
        isMoving = false;
    }

    private IEnumerator losingPhase()
    {
        // Speeds are zeroed before stillPlayingToFalse and ARManager.StopGame run.
        spawnerScript.deactivateAllObstaclesSpeed();
        spawnerScript.stillPlayingToFalse();
        manager.StopGame();
        yield return null;
    }

    private IEnumerator Jump()
    {
        Debug.Log("");
        // During jumpDelay grounded is still true; the collider swap and the clearing of grounded
        // wait for the delay to pass.
        yield return new WaitForSeconds(jumpDelay);
        upperCollider.enabled = true;
        lowCollider.SetActive(false);
        grounded = false;

        // The low collider returns after timeHover; grounded stays false until a Ground trigger is
        // touched again.
        yield return new WaitForSeconds(timeHover);
        lowCollider.SetActive(true);
        upperCollider.enabled = false;
    }
}
