/*
 * Animates a coin under coinParent. Each enable places it at a random x in [-0.6, 0.6] at y 1 and
 * picks a random target within ±0.6 x and ±1 y. Update lerps between the two by one minus the
 * timer value and spins the mesh by that value times a random angle in [-15, 15]. When ticker
 * drops below zero, it spawns coinFlash, hides the mesh and returns to the pool 1.4 s later.
 */
using System.Collections;
using UnityEngine;

public class CoinUIFly : MonoBehaviour
{
	const float gravity = 22f;
	public float ticker;
	public AudioClip coinSound;
	public GameObject coinFlash;
	public Transform coinParent;
	public GameObject coinMeshGO;
	
	Transform thisTransform;
	Transform meshTransform;
	MeshFilter meshFilter;
	Vector3 startPosition;
	Vector3 targetPosition;
	Vector3 initPos;
	public bool playsSound;

	PasrTimer appearTimer;

	/// <summary>
	/// One cached wait object is reused by every DestroyMe run.
	/// </summary>
	WaitForSeconds waitTime = new WaitForSeconds(1.4f);
	bool dead;
	float rAngle;

	void Awake()
	{
		appearTimer = new PasrTimer(0f, 0f, 0f, 0.7f);
		thisTransform = this.transform;
		thisTransform.parent = coinParent;
		meshTransform = coinMeshGO.transform;
		meshFilter = meshTransform.GetComponent<MeshFilter>();

		appearTimer.SetStage(3);
		rAngle = Random.Range(-15f, 15f);
	}

	void OnEnable()
	{
		float radX = 0.6f;
		float radY = 1f;
		thisTransform.localPosition = new Vector3 (Random.Range (-radX, radX), radY, 0f);
		targetPosition = new Vector3 (Random.Range (-radX, radX), Random.Range (-radY, radY), 0f);
		startPosition = thisTransform.localPosition;
		meshTransform.GetComponent<Renderer> ().enabled = true;
		appearTimer.SetStage(3);
		rAngle = Random.Range(-15f, 15f);
		dead = false;
	}



	void Update()
	{
		// dead limits KillMe to one call, even though ticker stays below zero on later frames.
		if (!dead && ticker < 0f) {
			dead = true;
			KillMe();		
		}

		ticker -= Time.deltaTime;

		float t = 1.0f - appearTimer.Tick (Time.deltaTime);	
		thisTransform.localPosition = Vector3.Lerp (startPosition, targetPosition, t);

		//scale
		meshTransform.localScale = Vector3.Lerp(Vector3.one * 0.2f, Vector3.one * 0.2f, t);
		
		//rotation
		meshTransform.Rotate(new Vector3(0, appearTimer.GetValue() * rAngle, 0));
	}

	void KillMe()
	{
		// spawn ring effect
		GameObject flash = Object.Instantiate(coinFlash);
		// The flash is parented first and then given the coin's world position, so it appears
		// where the coin is.
		flash.transform.parent = coinParent;
		flash.transform.position = thisTransform.position;

		meshTransform.GetComponent<Renderer> ().enabled = false;
		StartCoroutine (DestroyMe ());
	}

	IEnumerator DestroyMe()
	{
		yield return waitTime;
		ObjectPooler.instance.DestroyGameObject (this.gameObject);
	}
}
