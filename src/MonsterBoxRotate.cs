using UnityEngine;

/// <summary>
/// Spins the object 10 degrees per frame around z, so the spin rate depends on the frame rate.
/// </summary>
public class MonsterBoxRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0,0,1),10);
	}
}
