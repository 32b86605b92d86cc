using UnityEngine;

/// <summary>
/// Gives each particle system a random starting angle on the chosen axes, so it doesn't copy its
/// parent's orientation.
/// </summary>
public class randomParticleRotation : MonoBehaviour {
    // Para que las partículas roten independientemente de la rotación de su objeto padre.
    public bool x, y, z; // localEulerAngles

    /// <summary>
    /// Runs on every enable, and the offset adds to the current angles, so angles keep changing
    /// across re-enables.
    /// </summary>
    private void OnEnable() {
        if (x) {
            this.transform.localEulerAngles += new Vector3(Random.value * 360, 0, 0);
        }
        if (y) {
            this.transform.localEulerAngles += new Vector3(0, Random.value * 360, 0);
        }
        if (z) {
            this.transform.localEulerAngles += new Vector3(0, 0, Random.value * 360);
        }
    }
}
