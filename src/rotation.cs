using UnityEngine;

public class rotation : MonoBehaviour {
    // Variables para la rotación del objeto
    public float xRotation, yRotation, zRotation;

    // Use this for initialization
    void Start() {
        // An interval of 0.0167 s is about 60 calls per second, so 1 degree per call gives roughly
        // 60 degrees per second.
        InvokeRepeating("rotate", 0.0f, (0.0167f));
    }

    /// <summary>
    /// Start runs only once, so after a re-enable rotation resumes only through clickOn.
    /// </summary>
    void OnDisable() {
        CancelInvoke();
    }

    public void clickOn() {
        CancelInvoke();
        InvokeRepeating("rotate", 0.0f, (0.0167f));
    }

    public void clickOff() {
        CancelInvoke();
    }

    // Función para rotar el objeto.
    void rotate() {
        transform.localEulerAngles += new Vector3(xRotation, yRotation, zRotation);
    }

}
