/*
 * Moves a pooled player shot along +x at flySpeed and removes it once it is more than 15 units
 * behind or 25 units ahead of the player. On trigger contact it kills road cars, blocks and
 * monsters through their own death methods. A rocket passes through those and keeps flying, while
 * a plain shot goes back to the pool on its first hit. A boss takes mHurt damage instead, gets a
 * hit effect tinted with its own dieExpColor, and that contact always returns the shot to the
 * pool, rocket or not.
 */
using UnityEngine;

public class BuffBullet : MonoBehaviour
{

    public float flySpeed;
    public string bongEffect;

    public bool isRocket = true;

    public int mHurt=1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += Vector3.right * (flySpeed * Time.deltaTime);
        // The window is lopsided: 15 units behind the player, 25 ahead.
        if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15)
        {
            ObjectPooler.instance.DestroyGameObject(gameObject);
        }
        else if(transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x >25)
        {
            ObjectPooler.instance.DestroyGameObject(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("RoadCar"))
        {
            if (other.GetComponent<RoadCarCollider>() != null)
            {
                other.GetComponent<RoadCarCollider>().roadCar.ColliderToDie();
            }
            // Rockets are not returned here, so one rocket can destroy every car along its line.
            if (!isRocket)
            { //非拆迁状态下,释放自身；
                ObjectPooler.instance.DestroyGameObject(gameObject);
            }
        }
        else if (other.tag.Equals("RoadBlock"))
        {
            if (other.GetComponent<RoadBlock>() != null)
            {
                other.GetComponent<RoadBlock>().ColliderToDie();
            }
            if (!isRocket)
            {
                ObjectPooler.instance.DestroyGameObject(gameObject);
            }
        }
        else if (other.tag.Equals("RoadMonster"))
        {//碰撞到怪兽，怪兽死亡；
            if (other.GetComponent<RoadMonster>() != null)
            {
                other.GetComponent<RoadMonster>().BrokenToDie();
            }
            if (!isRocket)
            {
                ObjectPooler.instance.DestroyGameObject(gameObject);
            }
        }
        else if (other.tag.Equals("DropMonster"))
        {
            if (other.GetComponent<DropMonster>() != null)
            {
                other.GetComponent<DropMonster>().ColliderToDie();
            }
            if (!isRocket)
            {
                ObjectPooler.instance.DestroyGameObject(gameObject);
            }
        }
        else if (other.tag.Equals("BossMonster"))
        {//碰撞到Boss，Boss掉血；
            if (other.GetComponent<BossMonster>() != null)
            {
                other.GetComponent<BossMonster>().ReduceBlood(mHurt);
            }
            // An empty bongEffect skips the hit effect but still deals damage and returns the
            // shot.
            if (!bongEffect.Equals(string.Empty))
            {
                Explosion explosion = ObjectPooler.instance.GetPooledGameObject(bongEffect).GetComponent<Explosion>();
                explosion.SetEffectColor(other.GetComponent<BossMonster>().dieExpColor.r, other.GetComponent<BossMonster>().dieExpColor.g, other.GetComponent<BossMonster>().dieExpColor.b);
                // A rocket hit gets a bigger burst: 10 particles against 3 for a plain shot.
                if (isRocket)
                {//如果使用的是火箭，特殊处理；
                    explosion.SetParticleCount(10);
                }
                else
                {
                    explosion.SetParticleCount(3);
                }
                explosion.gameObject.transform.position = transform.position + new Vector3(0.5f, 0.2f, 0);
                explosion.gameObject.transform.rotation = Quaternion.Euler(new Vector3(300f, 80f, 0));
            }
            // Even a rocket stops at a boss.
            ObjectPooler.instance.DestroyGameObject(gameObject);
        }
    }

}
