/*
 * Makes a wingman trail the player on x and z and fire pooled bullets at a fixed rate. StartFollow
 * starts following and a repeating Fire every 0.3 seconds after a 0.5 second delay. StopFollow, or
 * the game reaching GameFail, stops both and lets the wingman drift back along -x until it is 15
 * units behind and goes to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class WingMan : MonoBehaviour
{
    public List<Transform> firePos;
	public string mBullet;
    public GunSound gunSound;
    bool isStop = false;
	float speed ;
	Vector3 pos;
    /// <summary>
    /// This is the SmoothDamp smoothing time in seconds, so a larger value makes the wingman lag
    /// further behind.
    /// </summary>
    public float initSpeed = 1.0f;
	/// <summary>
	/// These two fields hold SmoothDamp's velocity between frames and are not reset when following
	/// restarts.
	/// </summary>
	float initfollowSpeed;
	float initfollowSpeedZ;
	// Use this for initialization
	void Start ()
	{
	}

	void Enable(){
		speed = initSpeed;
		isStop = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!isStop) {
			pos = transform.position;
            // Each axis has its own velocity ref, so x and z damping stay apart.
            pos.x = Mathf.SmoothDamp(pos.x, GameManager.Instance.m_PlayerController.transform.position.x, ref initfollowSpeed, speed);
            pos.z = Mathf.SmoothDamp(pos.z, GameManager.Instance.m_PlayerController.transform.position.z, ref initfollowSpeedZ, speed);
			transform.position = pos;

		} else {
			// Once stopped, it drifts back at 0.5 units per second, which lets the player leave it
			// behind.
			transform.position += -Vector3.right * 0.5f * Time.deltaTime;
		}
        if (Config.gameStage == E_GameStage.GameFail)
        {
            isStop = true;

            CancelInvoke("Fire");
        }
		if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15f) {
			ObjectPooler.instance.DestroyGameObject (gameObject);
		}
	}

	public void StopFollow ()
	{
		isStop = true;
        CancelInvoke("Fire");
	}

	public void StartFollow ()
	{
		speed = initSpeed;
		isStop = false;
        // The earlier schedule is cancelled first so repeated StartFollow calls do not stack
        // firing rates.
        CancelInvoke("Fire");
		InvokeRepeating ("Fire", 0.5f, 0.3f);
	}

	void Fire ()
	{
        // Each call takes one bullet from the pool per fire point, and the gun sound plays once
        // per volley.
        foreach (Transform iTransform in firePos)
        {
            GameObject bullet = ObjectPooler.instance.GetPooledGameObject(mBullet);

            bullet.transform.position = iTransform.position;
        }
        if (gunSound)
        {
            gunSound.PlaySoundRound();
        }
	
	}
}
