/*
 * A road obstacle that moves along +x at mSpeed, which RoadSpeed draws at random between one sixth
 * and one half of the player's speed. ColliderToDie plays a death animation, still moves it
 * forward while lerping it up toward y 5 and sideways toward z ±3, and returns it to the pool 0.5
 * s later. It is also returned once 15 units behind the player.
 */
using UnityEngine;
using System.Collections;

public class RoadBlock : MonoBehaviour {
	private bool isDie;
	public float mSpeed;

	private Animator animator;
	private Transform mTrans;
	private Vector3 carPos;
	private float dieSide;
	// Use this for initialization
	void Start () {
		mTrans = transform;
		animator = GetComponent<Animator>();
	}
	

	void OnEnable(){
		isDie = false;
	}

	public void RoadSpeed(){
		// Example: a player speed of 30 gives a range of 5 to 15.
		mSpeed = Random.Range(GameManager.Instance.m_PlayerController.mSpeed /6  ,GameManager.Instance.m_PlayerController.mSpeed / 2f);
	}

	void Update () {
		if (isDie) {
			carPos = mTrans.position;
			// A factor of 4×deltaTime closes that fraction of the gap each frame, easing toward
			// dieSide and y 5.
			carPos.z = Mathf.Lerp(carPos.z, dieSide, 4 * Time.deltaTime);
			carPos.y = Mathf.Lerp (carPos.y, 5, 4 * Time.deltaTime);
			mTrans.position = carPos;
		}
		// move forward
		mTrans.position = mTrans.position + Vector3.right * mSpeed * Time.deltaTime;

		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}
	}

	public void ColliderToDie(){
		StartCoroutine ("DestroySelf");
		isDie = true;
		// The side is away from the player's z when the two differ, otherwise away from the road
		// centre at z 0, otherwise a coin flip. Random.Range(0,2) returns 0 or 1.
		if (GameManager.Instance.m_PlayerController.transform.position.z < this.transform.position.z) {
			animator.SetTrigger("roadcar_die");
			dieSide = 3;
		}else if (GameManager.Instance.m_PlayerController.transform.position.z > this.transform.position.z) {
			animator.SetTrigger("roadcar_dieright");
			dieSide = -3;
		} else if (transform.position.z > 0) {
			animator.SetTrigger("roadcar_die");
			dieSide = 3;
		} else if (transform.position.z < 0) {
			animator.SetTrigger("roadcar_dieright");
			dieSide = -3;
		} else {
			if(Random.Range(0,2) > 0){
				animator.SetTrigger("roadcar_die");
				dieSide = 3;
			}
			else {
				animator.SetTrigger("roadcar_dieright");
				dieSide = -3;
			}
		}
			
	}

	IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds (0.5f);
		ObjectPooler.instance.DestroyGameObject (gameObject);
	}
}
