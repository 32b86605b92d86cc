/*
 * Turns on every renderer under an object that enters this trigger, if that object carries an
 * ObstacleScript or is tagged "clock".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppearObstacles : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<ObstacleScript>() || other.gameObject.tag == "clock" )
        {

            Renderer[] otherRenderers = other.gameObject.GetComponentsInChildren<Renderer>();  


            for (int j = 0; j < otherRenderers.Length; j++)
            {
                otherRenderers[j].gameObject.GetComponent<Renderer>().enabled = true;
            }


        }
    }
}
