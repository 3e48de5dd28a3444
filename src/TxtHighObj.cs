using UnityEngine;

/// <summary>
/// Marker placed on the road where the saved high score lies.
/// </summary>
public class TxtHighObj : MonoBehaviour {
}
