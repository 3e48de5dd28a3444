/*
 * Runs a pooled boss enemy that drives along +x at half the player car's mSpeed and, if mIsFire is
 * set, switches to an attack mode once it is less than 12 units ahead of the player. In attack
 * mode it matches the player's speed, weaves between z = -2 and 2, fires pooled bullets every 0.5
 * s, and after 20 s BackOut speeds it up and stops the firing. ReduceBlood counts hits down to
 * BrokenToDie. Every way out returns the object to the ObjectPooler and clears
 * RoadCarManager.hasBoss so another boss can be spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossMonster : MonoBehaviour {

    public Vector2 posZRange = new Vector2(-2f, 2f);

    public float mLeftRightSpeed = 0.5f;

    public float mBlood = 20;

    public bool mIsFire = false;

    //攻击抛物线，路径；
    public string mBullet;

    public List<Transform> firePos;

    private float speed;

    private Vector3 pos;

    private float turnSpeed = 0;

    private bool IsAI = false;

    private float life;

    public string dieExplosion;

    public bool useColor = false;

    public Color dieExpColor;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Pooled objects are re-enabled rather than created, so every per-run value and any Invoke
    /// left from the last use is reset here.
    /// </summary>
    void OnEnable()
    {
        IsAI = false;
        speed = GameManager.Instance.m_PlayerController.mSpeed / 2;
        life = mBlood;
        CancelInvoke("Fire");
        CancelInvoke("BackOut");
        turnSpeed = mLeftRightSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        // Works on a copy of the position and writes it back once at the end of the frame.
        pos = transform.position;
        //是否投射手雷
        if (mIsFire)
        {
            if (!IsAI)
            {
                // The check is on signed distance, so a boss level with or behind the player also
                // triggers it.
                if (transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x < 12)
                {
                    speed = GameManager.Instance.m_PlayerController.mSpeed;
                    IsAI = true;
                    Invoke("BackOut", 20);
                    InvokeRepeating("Fire", 0.1f, 0.5f);
                }
            }
            if (IsAI)
            {
                // Ping-pong between the fixed bounds: with mLeftRightSpeed 0.5 a full sweep from
                // -2 to 2 takes 4 / 0.5 = 8 seconds.
                if (pos.z >= 2f)
                {
                    turnSpeed = -mLeftRightSpeed;
                }
                else if (pos.z <= -2f)
                {
                    turnSpeed = mLeftRightSpeed;
                }
                pos.z += turnSpeed * Time.deltaTime;
            }
        }
        //移动
        pos.x += speed * Time.deltaTime;
        transform.position = pos;
        // On game failure firing stops and the boss flag is cleared, but the boss keeps moving
        // until a despawn check below removes it.
        if (Config.gameStage == E_GameStage.GameFail)
        {
            CancelInvoke("Fire");
            IsAI = false;
            RoadCarManager.Instance.hasBoss = false;
        }
        //销毁
        if (GameManager.Instance.m_PlayerController.transform.position.x - transform.position.x > 15)
        {
            ObjectPooler.instance.DestroyGameObject(gameObject);
            CancelInvoke("Fire");
            CancelInvoke("BackOut");
            RoadCarManager.Instance.hasBoss = false;
        }
        else if (transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x > 75)
        {
            ObjectPooler.instance.DestroyGameObject(gameObject);
            CancelInvoke("Fire");
            CancelInvoke("BackOut");
            RoadCarManager.Instance.hasBoss = false;
        }
    }

    /// <summary>
    /// Scheduled 20 s after attack mode starts: sets speed to twice the player's mSpeed, drops the
    /// attack flag so weaving stops, and cancels the repeating Fire.
    /// </summary>
    void BackOut()
    {
        speed = GameManager.Instance.m_PlayerController.mSpeed * 2;
        IsAI = false;
        CancelInvoke("Fire");
    }

    /// <summary>
    /// With mBlood 20 and a hit of 1, the twentieth hit brings life to 0 and destroys the boss.
    /// </summary>
    public void ReduceBlood(int blood)
    {
        life -= blood;
        Debug.Log("blood === "+life);
        if(life <= 0)
        {
            BrokenToDie();
        }
    }

    //碰撞到结束游戏
    public void BrokenToDie()
    {
        // Scheduled calls are cancelled and the boss flag cleared before the object goes back to
        // the pool.
        CancelInvoke("Fire");
        CancelInvoke("BackOut");
        RoadCarManager.Instance.hasBoss = false;
        // The explosion comes from the pool named by dieExplosion and is placed just in front of
        // and above the boss with a fixed tilt.
        Explosion explosion = ObjectPooler.instance.GetPooledGameObject(dieExplosion).GetComponent<Explosion>();
        explosion.gameObject.transform.position = transform.position + new Vector3(0.5f, 0.2f, 0);
        explosion.gameObject.transform.rotation = Quaternion.Euler(new Vector3(300f, 80f, 0));
        if (useColor)
        {
            explosion.SetEffectColor(dieExpColor.r,dieExpColor.g, dieExpColor.b);
        }
        ObjectPooler.instance.DestroyGameObject(gameObject);
    }

    //发射炮弹
    void Fire()
    {
        // Spawns one pooled bullet from mBullet at each fire point, so the count per volley equals
        // the size of firePos.
        foreach (Transform pos in firePos)
        {
            GameObject bullet = ObjectPooler.instance.GetPooledGameObject(mBullet);
            bullet.transform.position = pos.position;
        }
    }
}
