using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class timerScript : MonoBehaviour
{
    public float speed;
    public int value;
    public ParticleSystem grabClockPS;
    public GameObject FBX_Reloj;

    private Timer timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = FindObjectOfType<Timer>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.back * Time.deltaTime * speed);
    }

    private void OnTriggerEnter(Collider other)
    {
        // grabbingClock hides FBX_Reloj at once, so a clock adds its time only once.
        if ((other.tag == "UnderCollider" || other.tag == "UpperCollider") && FBX_Reloj.activeSelf)
        {
            print("add time to plauer ************ ");
            StartCoroutine(grabbingClock());


        }
    }

    IEnumerator grabbingClock()
    {
        timer.addTimeToTimer(value);
        FBX_Reloj.SetActive(false);
        grabClockPS.Play();
        yield return new WaitForSeconds(1);
        Destroy(gameObject);


    }
}
