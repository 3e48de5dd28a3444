using UnityEngine;

/// <summary>
/// Spins the object 3 degrees around local z on each frame, so the spin rate depends on the frame
/// rate.
/// </summary>
public class CoinRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3 (0, 0, 1), 3.0f);
	}
}
