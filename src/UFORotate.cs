using UnityEngine;

/// <summary>
/// Spins 3 degrees per frame, so speed depends on frame rate.
/// </summary>
public class UFORotate : MonoBehaviour
{
 

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 1, 0), 3);
    }
}
