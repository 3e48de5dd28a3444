/*
 * Moves along its own negative right axis at flySpeed. It returns to the pool once 15 units behind
 * or 100 ahead of the player. Hitting Ground spawns a pooled explosion 0.2 above it. Hitting the
 * player kills the car unless it is super or already dead, and hitting a road car breaks it. Each
 * of these hits also returns the bullet.
 */
using UnityEngine;

public class PlaneBullet : MonoBehaviour {
	public float flySpeed;
	public string onGroundExp;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Using transform.right makes the direction follow the rotation PlaneGun copies onto it.
		transform.position = transform.position + transform.right * -flySpeed * Time.deltaTime;

		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 || this.transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x>100 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Ground")) {
			Explosion explosion = ObjectPooler.instance.GetPooledGameObject(onGroundExp).GetComponent<Explosion>();
			explosion.gameObject.transform.position = transform.position + new Vector3(0,0.2f,0);
			ObjectPooler.instance.DestroyGameObject(gameObject);
		} else if (other.tag.Equals ("Player")) {
			if(!other.GetComponent<MotorCollider>().car.isSuper && other.GetComponent<MotorCollider>().car.carState != E_CarState.Die){
				other.GetComponent<MotorCollider>().car.CarDie();
			}
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}else if(other.tag.Equals("RoadCar")){
			other.GetComponent<RoadCarCollider>().roadCar.BrokenToDie();
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}
	
	}
}
