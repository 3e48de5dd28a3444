/*
 * Drives one pooled traffic car along +x, gives it a speed tied to the player's, and animates its
 * knock-off when destroyed. A death call sets isDie, fires a side animation, lifts the car toward
 * y 5 and pushes it toward z ±3, then returns it to the pool after 0.56 seconds. RoadSpeed must
 * run on reuse because OnEnable does not clear isDie.
 */
using System.Collections;
using UnityEngine;
public class RoadCar : MonoBehaviour
{

	public float mSpeed;
	public int mWeight = 1;
	public AudioClip carHorn;
	bool isDie=false;
	Animator animator;
	Transform mTrans;
	Vector3 carPos;
	float dieSide;
	float targetZ;
	AudioSource audioSource;

	void Awake(){
		mTrans = transform;
		animator = GetComponent<Animator> ();
		audioSource = GetComponent<AudioSource> ();
	}

	void OnEnable(){
		targetZ = transform.position.z;
		// OnEnable needs animator, and Awake runs first, so animator is already set here.
		animator.ResetTrigger (-1);
	}

	public void CarHorn(){
		if (carHorn) {
			audioSource.PlayOneShot (carHorn);
		}
	}

	public void RoadSpeed(){
		isDie = false;
		mTrans = transform;
		// Example: player speed 30 gives a float speed from 5 to 15.
		mSpeed = Random.Range (GameManager.Instance.m_PlayerController.mSpeed / 6, GameManager.Instance.m_PlayerController.mSpeed / 2);
	}

	public void JumpCoin(){
		if(!isDie){
			GameManager.Instance.UpdateCoin (1, true);
			UISound.instance.PlaySoundByType (2);
		}

	}

	void Update(){
		if (isDie) {
			carPos = mTrans.position;
			// The eased z and y values move toward their targets at a rate of 4 per second of
			// deltaTime, and forward x motion keeps running during the death.
			carPos.z=Mathf.Lerp(carPos.z,dieSide,4*Time.deltaTime);
			carPos.y=Mathf.Lerp(carPos.y,5,4*Time.deltaTime);
			mTrans.position = carPos;
		}
		mTrans.position += Vector3.right * mSpeed * Time.deltaTime;
		// The car goes back to the pool once it is more than 15 units behind the player or more
		// than 100 units ahead.
		if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15 || transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x > 100) {

			ObjectPooler.instance.DestroyGameObject (gameObject);
		}

	}
  
	public void BrokenToDie(){
		StartCoroutine ("DestroySelf");
		isDie = true;
		if (transform.position.z > 0) {
			animator.SetTrigger ("roadcar_die");
			dieSide = 3.0f;
		} else if (transform.position.z < 0) {
			animator.SetTrigger ("roadcar_dieright");
			dieSide = -3.0f;
		} else {
			if (Random.Range (0, 2) > 0) {
				animator.SetTrigger ("roadcar_die");
				dieSide = 3.0f;            
			} else {
				animator.SetTrigger ("roadcar_dieright");
				dieSide = -3.0f;
			}
		}
	}

	public void ColliderToDie(){
		StartCoroutine ("DestroySelf");
		isDie = true;
		// The car is pushed away from the player's side. If the z values match, it falls back to
		// its own z sign and then to a coin flip, since Random.Range(0, 2) returns 0 or 1.
		if (GameManager.Instance.m_PlayerController.transform.position.z < transform.position.z) {
			animator.SetTrigger ("roadcar_die");
			dieSide = 3.0f;
		}else if(GameManager.Instance.m_PlayerController.transform.position.z > transform.position.z){
			animator.SetTrigger ("roadcar_dieright");
			dieSide = -3.0f;
		}			
		else if (transform.position.z > 0) {
			animator.SetTrigger ("roadcar_die");
			dieSide = 3.0f;
		} else if (transform.position.z < 0) {
			animator.SetTrigger ("roadcar_dieright");
			dieSide = -3.0f;
		} else {
			if (Random.Range (0, 2) > 0) {
				animator.SetTrigger ("roadcar_die");
				dieSide = 3.0f;            
			} else {
				animator.SetTrigger ("roadcar_dieright");
				dieSide = -3.0f;
			}
		}
	}

	IEnumerator DestroySelf(){		
		yield return new WaitForSeconds(0.56f);
		ObjectPooler.instance.DestroyGameObject (gameObject);
	}
}
