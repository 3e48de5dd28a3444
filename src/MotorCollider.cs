/*
 * Handles the player vehicle's trigger contacts: landing on ground, smashing traffic, and deciding
 * whether a crash kills the player. While the car is dying or in super mode, anything it touches
 * is destroyed. Otherwise a road car is crushed only from the side and only by an equal or heavier
 * player, and any other contact calls CarDie.
 */
using UnityEngine;

public class MotorCollider : MonoBehaviour
{
	public CarController car;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider other)
	{

        // The isGround check makes the landing snap run once per landing; y is forced to 0 so the
        // car sits flat on the road.
        if (other.tag.Equals("Ground") && !car.isGround)
        {
            Debug.Log("Ground");
            car.isGround = true;
            car.transform.position = new Vector3(car.transform.position.x, 0, car.transform.position.z);
        }
        if (car.carState==E_CarState.Die||car.isSuper)
        {
            if (other.tag.Equals("RoadCar"))
            {
                car.PlayAudio(1);
                if (other.GetComponent<RoadCarCollider>() != null)
                {
                    other.GetComponent<RoadCarCollider>().roadCar.ColliderToDie();
                }
            }
            else if (other.tag.Equals("RoadBlock"))
            {
                car.PlayAudio(1);
                if (other.GetComponent<RoadBlock>() != null)
                {
                    other.GetComponent<RoadBlock>().ColliderToDie();
                }
            }
        }
        else
        {
            if (other.tag.Equals("RoadCar"))
            {
                // Both conditions are needed. Example: player z 0.5 and road car z 0.1 give a gap
                // of 0.4, which passes the 0.3 limit, and player weight 2 against 1 passes too, so
                // the car is crushed. A head-on hit with a gap under 0.3 kills the player.
                if (other.GetComponent<RoadCarCollider>() != null && Mathf.Abs(car.transform.position.z - other.gameObject.transform.position.z) >= 0.3f && car.mWeight >= other.GetComponent<RoadCarCollider>().roadCar.mWeight)
                {
                    if (other.GetComponent<RoadCarCollider>() != null)
                    {
                        car.PlayAudio(1);
                        other.GetComponent<RoadCarCollider>().roadCar.JumpCoin();
                        other.GetComponent<RoadCarCollider>().roadCar.ColliderToDie();
                    }
                }
                else
                {
                    car.CarDie();
                    if (other.GetComponent<RoadCarCollider>() != null)
                    {
                        // The road car is stopped in place.
                        other.GetComponent<RoadCarCollider>().roadCar.mSpeed = 0;
                    }

                }
            }
            else if (other.tag.Equals("RoadBlock"))
            {
                car.CarDie();
            }
        }
    }
}
