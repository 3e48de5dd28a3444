using UnityEngine;

/// <summary>
/// Pickup effect object; DestorySelf destroys it outright rather than pooling it.
/// </summary>
public class CoinPickup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void DestorySelf(){
		Destroy(gameObject);
	}
}
