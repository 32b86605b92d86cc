using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    public float speed = 1f;
    public int value = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.back * Time.deltaTime * speed);
    }
    private void OnTriggerEnter(Collider other)
    {
       if (other.tag == "UnderCollider")
        {
          
        }   
       else if(other.tag == "UpperCollider")
        {
         
        }
       else if (other.tag == "Destroyer")
        {
            FindObjectOfType<Manager>().AddScore();
            Destroy(gameObject);
        }



    }
}
