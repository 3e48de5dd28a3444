/*
 * Gives a road car's hitbox its owning RoadCar, and kills that car when it touches a road block.
 */
using UnityEngine;

public class RoadCarCollider : MonoBehaviour {
    [HideInInspector]
    public RoadCar roadCar;
	// Use this for initialization
	void Start () {
		roadCar = GetComponentInParent<RoadCar> ();
	}

	void OnTriggerEnter(Collider other){
		// Player contact is resolved in MotorCollider.
		if (other.tag.Equals ("Player")) {
		} else if (other.tag.Equals ("RoadBlock")) {
			roadCar.ColliderToDie ();
		}
	}
}
