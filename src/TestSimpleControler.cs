/*
 * Test controller that eases the object toward moveto every frame and fires animator triggers from
 * the W, Space and X keys.
 */
using UnityEngine;

public class TestSimpleControler : MonoBehaviour
{
   
   
    private Animator character;
    public float speed = 1.0F;
    public Transform moveto;

    private float startTime;

    private float journeyLength;
    void Start()
    {
        startTime = Time.time;
        journeyLength = Vector3.Distance(transform.position, moveto.position);

        character = GetComponentInChildren<Animator>();
        character.SetTrigger("idle");
    }

    // Update is called once per frame
    void Update()
    {
        
        // The fraction grows with time over journeyLength and is applied from the current
        // position, so motion eases out; once the fraction reaches 1 the object sits on moveto.
        float distCovered = (Time.time - startTime) * speed/ journeyLength;
        transform.position = Vector3.Lerp(transform.position, moveto.position, distCovered);

        if (Input.GetKeyDown(KeyCode.W))
        {
            character.SetTrigger("run");
            // W also jumps the object one unit forward, which the lerp on the following frames
            // pulls back toward moveto.
            transform.position += Vector3.forward;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            character.SetTrigger("jump");
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            character.SetTrigger("hit");
        }
    }
}
