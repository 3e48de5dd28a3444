using UnityEngine;

public class Cloud : MonoBehaviour {

    public float flySpeed = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position += Vector3.back * (flySpeed * Time.deltaTime);
        // Wraps from z -60 back to 60, so clouds loop over a 120-unit span.
        if(transform.position.z< -60)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 60);
        }
	}
}
