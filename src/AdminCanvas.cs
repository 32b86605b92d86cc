using UnityEngine;

/// <summary>
/// Marks the admin canvas that MusicManager looks up.
/// </summary>
public class AdminCanvas : MonoBehaviour
{
}
