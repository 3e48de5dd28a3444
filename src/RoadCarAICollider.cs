using UnityEngine;

/// <summary>
/// Trigger between two traffic cars; only the rear car, with the lower x, changes speed.
/// </summary>
public class RoadCarAICollider : MonoBehaviour {
	public RoadCar roadCar;


	void Awake(){

	}

	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("RoadCarAI")) {			
			RoadCar otherCar = other.GetComponent<RoadCarAICollider> ().roadCar;
			//When collider is immigrant car is left to be main car, then swap the speed.
			//避免车子再次碰撞交换速度
			if (roadCar.transform.position.x < otherCar.transform.position.x && roadCar.mSpeed > otherCar.mSpeed) {
				float tempSpeed = roadCar.mSpeed;
				roadCar.mSpeed = otherCar.mSpeed;
				otherCar.mSpeed = tempSpeed;
			}
            //When collider nor to change, then immigrate car speed is slowdown.
            //不交换车速时，迁跃车则减速，防止卡住
			else if (roadCar.transform.position.x < otherCar.transform.position.x && roadCar.mSpeed <= otherCar.mSpeed) {				
				// Rear car drops to 1.5 below the front car so the two separate instead of staying
				// overlapped.
				roadCar.mSpeed = otherCar.mSpeed - 1.5f;
			}

			//When advanced , then show car horn and remind others
			if (Random.Range (0, 5) == 1) {
				roadCar.CarHorn ();
			}
		}
	}
}
