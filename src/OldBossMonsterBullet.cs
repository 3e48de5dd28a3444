/*
 * A pooled bullet that falls at downSpeed until y 0 while drifting left at xSpeed, and is returned
 * once 15 units behind the player. It destroys whatever it touches through that object's own death
 * method: player car, road car, road block, road monster or drop monster. The bullet stays active
 * after a hit.
 */
using UnityEngine;

public class OldBossMonsterBullet : MonoBehaviour {
	bool isGround;
	Vector3 pos;
	public float downSpeed = 5f;
	public float xSpeed = 1f;
	// A pooled bullet falls again each time it is taken.
	void OnEnable () {
		isGround = false;
	}
	
	// Update is called once per frame
	void Update () {
		pos = transform.position;
		if (!isGround) {
			
			pos.y -= downSpeed * Time.deltaTime;
			if(pos.y <= 0){
				pos.y = 0;
				isGround=true;
			}
		}
		// The leftward drift is outside the ground check, so a landed bullet keeps sliding along y
		// 0.
		pos.x -= xSpeed * Time.deltaTime;
		transform.position = pos;
		
		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Player")) {
			other.GetComponent<MotorCollider> ().car.CarDie ();
			
		} else if (other.tag.Equals ("RoadCar")) {
			other.GetComponent<RoadCarCollider> ().roadCar.BrokenToDie ();
			
		} else if (other.tag.Equals ("RoadBlock")) {
			if (other.GetComponent<RoadBlock> () != null) {
				other.GetComponent<RoadBlock> ().ColliderToDie ();
			}
			
		} else if (other.tag.Equals ("RoadMonster")) {
			if (other.GetComponent<RoadMonster> () != null) {
				other.GetComponent<RoadMonster> ().BrokenToDie ();
			}
			
		}else if (other.tag.Equals ("DropMonster")) {
			if (other.GetComponent<DropMonster> () != null) {
				other.GetComponent<DropMonster> ().ColliderToDie ();
			}
			
		}
	}
}
