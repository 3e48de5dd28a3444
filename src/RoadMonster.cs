/*
 * Moves a roadside monster along -x and resolves its contacts. It kills the player unless the
 * player is super or dying, in which case the monster explodes. It knocks aside road cars and
 * destroys road blocks. It is returned to the pool after it falls 15 units behind the player.
 */
using UnityEngine;

public class RoadMonster : MonoBehaviour
{
	public float mSpeed;
	Transform mTrans;
	public string dieExplosion;
    public ParticleSystem eatPartice;
    public bool useColor;
    public Color dieExpColor;
	// Use this for initialization
	void Start ()
	{
        
	}

	void OnEnable ()
	{
		mTrans = transform;
	}

	// Update is called once per frame
	void Update ()
	{
		mTrans.position += -Vector3.right * mSpeed * Time.deltaTime;

		if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15) {	
			ObjectPooler.instance.DestroyGameObject (gameObject);
		}
	}

	public void BrokenToDie ()
	{
		// dieExplosion is the pool key of the explosion prefab, so one is taken from the pool for
		// each death instead of being created.
		Explosion explosion = ObjectPooler.instance.GetPooledGameObject(dieExplosion).GetComponent<Explosion>();
        // The offset and fixed tilt place the effect slightly ahead of and above the monster.
        explosion.gameObject.transform.position = transform.position + new Vector3(0.5f, 0.2f, 0);
        explosion.gameObject.transform.rotation = Quaternion.Euler(new Vector3(300, 80, 0));
        if (useColor)
        {
            // Only the RGB channels are passed, so dieExpColor's alpha is not used.
            explosion.SetEffectColor(dieExpColor.r, dieExpColor.g, dieExpColor.b);
        }

		ObjectPooler.instance.DestroyGameObject (gameObject);
	}

	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Player")) {
            // A Player-tagged collider must carry MotorCollider, because its car is read with no
            // null check.
            if (other.GetComponent<MotorCollider>().car.isSuper || other.GetComponent<MotorCollider>().car.carState == E_CarState.Die)
            {
                other.GetComponent<MotorCollider>().car.PlayAudio(1);
                BrokenToDie();
            }
            else
            {
                other.GetComponent<MotorCollider>().car.CarDie();
            }
            // The eat burst of 30 particles plays after any of the three contact types, even after
            // BrokenToDie has already sent the monster back to the pool.
            if(eatPartice!=null){
               eatPartice.gameObject.SetActive(true);
                eatPartice.Emit(30);
            }
        } else if (other.tag.Equals ("RoadCar")) {
            // BrokenToDie chooses the knock-off side from the road car's own z, not from this
            // monster's position.
            other.GetComponent<RoadCarCollider>().roadCar.BrokenToDie();
            if (eatPartice != null)
            {
                eatPartice.gameObject.SetActive(true);
                eatPartice.Emit(30);
            }
        }
        else if (other.tag.Equals("RoadBlock"))
        {
            if(other.GetComponent<RoadBlock>()!=null){
                other.GetComponent<RoadBlock>().ColliderToDie();
            }
            if (eatPartice != null)
            {
                eatPartice.gameObject.SetActive(true);
                eatPartice.Emit(30);
            }
        }
    }
}
