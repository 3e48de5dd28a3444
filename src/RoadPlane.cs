/*
 * Flies a pooled plane along -x while it is active. Each time it is enabled it starts both guns
 * and schedules one idle sound. Disabling it stops the guns and cancels a pending sound, so a
 * recycled plane starts fresh.
 */
using UnityEngine;

public class RoadPlane : MonoBehaviour
{
	public float mSpeed;
	Transform mTrans;
    public PlaneGun leftGun;
    public PlaneGun rightGun;
    public AudioClip idleSound;
    private AudioSource audioSource;
    // Use this for initialization
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
    }

	void OnEnable ()
	{
		mTrans = transform;
        
        if (leftGun)
        {
            leftGun.Fire();
        }
        if (rightGun)
        {
            rightGun.Fire();
        }
        // The sound is delayed 0.75 seconds, so Start has already set audioSource before IdleSound
        // runs.
        Invoke("IdleSound",0.75f);
	}
    void IdleSound()
    {
        if (idleSound)
        {
            audioSource.PlayOneShot(idleSound);
        }
    }
    void OnDisable()
    {
        if (leftGun)
        {
            leftGun.StopFire();
        }
        if (rightGun)
        {
            rightGun.StopFire();
        }
        // Cancelling the pending call stops a plane sent back to the pool from playing the sound
        // later.
        CancelInvoke("IdleSound");
    }
	// Update is called once per frame
	void Update ()
	{
		mTrans.position += -Vector3.right * mSpeed * Time.deltaTime;

		// The plane returns to the pool once it is more than 15 units behind the player on x.
		if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15) {	
			ObjectPooler.instance.DestroyGameObject (gameObject);
		}
	}


}
