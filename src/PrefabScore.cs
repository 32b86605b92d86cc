/*
 * Holds handles to a score row's Text, which Scores fills, and an Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabScore : MonoBehaviour
{
    public Text textScore;
    public Image Cereal;
}
