/*
 * Moves a pooled boss bullet that drops at downSpeed until it reaches y = 0, then slides toward -x
 * at xSpeed. It goes back to the pool once it is more than 15 units behind the player. On trigger
 * contact it picks a death method by the other collider's tag, so a hit on the player, a road car,
 * a block or a monster ends that object.
 */
using UnityEngine;

public class BossMonsterBullet : MonoBehaviour {

    private bool isGround = false;

    private Vector3 pos;

    public float downSpeed = 5f;

    public float xSpeed = 1f;

	// A pooled bullet falls again each time it is taken.
	void OnEnable () {
        isGround = false;
	}
	
	// Update is called once per frame
	void Update () {
        pos = transform.position;
        if (!isGround)
        {
            pos.y -= downSpeed * Time.deltaTime;
            // Clamps to ground level so the bullet never sinks below y = 0.
            if (pos.y <= 0)
            {
                pos.y = 0;
                isGround = true;
            }
        }
        // Horizontal drift runs both while falling and after landing.
        pos.x -= xSpeed * Time.deltaTime;
        transform.position = pos;
        //销毁
        if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15)
        {
            ObjectPooler.instance.DestroyGameObject(gameObject);
        }
    }

    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {//碰撞到玩家，玩家死亡；
            // Unlike the other branches, this one does not check that the component exists.
            other.GetComponent<MotorCollider>().car.CarDie();
        }
        else if (other.tag.Equals("RoadCar"))
        {//碰撞到路上的车，小车死亡
            other.GetComponent<RoadCarCollider>().roadCar.BrokenToDie();
        }
        else if (other.tag.Equals("RoadBlock"))
        {
            if (other.GetComponent<RoadBlock>() != null)
            {
                other.GetComponent<RoadBlock>().ColliderToDie();
            }
        }
        else if (other.tag.Equals("RoadMonster"))
        {//碰撞到怪兽，怪兽死亡；
            if (other.GetComponent<RoadMonster>() != null)
            {
                other.GetComponent<RoadMonster>().BrokenToDie();
            }
        }
        else if (other.tag.Equals("DropMonster"))
        {//碰撞到破裂的怪兽
            if (other.GetComponent<DropMonster>() != null)
            {
                other.GetComponent<DropMonster>().ColliderToDie();
            }
        }
    }
}
