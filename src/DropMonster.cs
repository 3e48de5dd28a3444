/*
 * A monster that moves left at xSpeed and falls at a speed that grows each frame, until it reaches
 * y 0 or touches Ground, where it spawns a pooled landing explosion. If the player car is super or
 * already dead when it touches the monster, the monster dies. Otherwise it spawns a tinted death
 * effect, leaves and kills the car. It also breaks road cars and road blocks it touches, and
 * returns to the pool once 15 units behind the player.
 */
using UnityEngine;

public class DropMonster : MonoBehaviour {
	public float xSpeed = 8f;
	public float downGravity = 0.4f;
	Vector3 monsterPos;
	public float downSpeed = 6f;
	public bool isGround;
	public string explosion;
	public string dieExplosion;
	public AudioClip dropSound;
	public AudioClip idleSound;
	/// <summary>
	/// Colour channels on a 0–255 scale, chosen by the child RandCube's randMaterial and divided by
	/// 255 before use.
	/// </summary>
	Vector3[] diecolor;
	AudioSource audioSource;
	public Color dieEffectColor;
	
	void Awake(){
		diecolor = new Vector3[6];
		diecolor [0] = new Vector3 (255, 236,8);
		diecolor [1] = new Vector3 (253, 123,0);
		diecolor [2] = new Vector3 (0, 242,242);
		diecolor [3] = new Vector3 (255, 41,202);
		diecolor [4] = new Vector3 (255, 0,0);
		diecolor [5] = new Vector3 (239, 33,142);

		audioSource = GetComponent<AudioSource> ();
	}
	
	void OnEnable()
	{
		// Resets the fall speed that Update raised, so a reused instance starts falling at 6
		// again.
		downSpeed = 6f;
		isGround = false;
		if (transform.GetChild (0).GetComponent<RandCube> () != null) {
			transform.GetChild(0).GetComponent<RandCube>().SetUp();
		}
		Invoke ("IdleSound", 0.75f);
		
	}

	void IdleSound(){
		if (idleSound) {
			audioSource.PlayOneShot(idleSound);	
		}
	}
	
	void Update () {
		if (!isGround) {
			monsterPos = transform.position;
			monsterPos.x -= xSpeed * Time.deltaTime;
			monsterPos.y -= downSpeed * Time.deltaTime;
			// The added gravity is per frame, not scaled by deltaTime. For example, after 10
			// frames downSpeed is 6 + 10 × 0.4 = 10.
			downSpeed += downGravity;

			// There are two ways to land: reaching y 0 here, or the Ground trigger below. isGround
			// lets only the first one spawn an explosion.
			if (monsterPos.y <= 0) {
				monsterPos.y = 0;
				isGround = true;
				Explosion effect = ObjectPooler.instance.GetPooledGameObject(explosion).GetComponent<Explosion>();
				// Uses the position from before this frame's move, because transform.position is
				// only written after this block.
				effect.gameObject.transform.position = transform.position;
			}
			transform.position = monsterPos;
		}
		
		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Ground") && !isGround) {
			isGround = true;
			Explosion effect = ObjectPooler.instance.GetPooledGameObject(explosion).GetComponent<Explosion>();
			effect.gameObject.transform.position = transform.position + new Vector3(-0.5f,0.2f,0);
			
		} else if (other.tag.Equals ("Player")) {
			// When the car is super or already dead, the monster dies instead, and the car's
			// PlayAudio(1) is called.
			if(other.GetComponent<MotorCollider>().car.isSuper || other.GetComponent<MotorCollider>().car.carState == E_CarState.Die){
				other.GetComponent<MotorCollider>().car.PlayAudio(1);
				ColliderToDie();
			}	else {
				Explosion effect = ObjectPooler.instance.GetPooledGameObject(dieExplosion).GetComponent<Explosion>();
				effect.gameObject.transform.position = transform.position + new Vector3(0.5f,0.2f,0);
				effect.gameObject.transform.rotation = Quaternion.Euler (new Vector3(300, 80, 0));
				if(transform.GetChild(0).GetComponent<RandCube>() != null){
					// randMaterial must be 0 to 5 to index one of the six diecolor entries.
					Vector3 color = diecolor[transform.GetChild(0).GetComponent<RandCube>().randMaterial];
					effect.SetEffectColor(color.x/255,color.y/255,color.z/255);
				}	else {
					effect.SetEffectColor(dieEffectColor.r,dieEffectColor.g,dieEffectColor.b);
				}
				ObjectPooler.instance.DestroyGameObject(gameObject);
				other.GetComponent<MotorCollider>().car.CarDie();
			}

		}else if(other.tag.Equals("RoadCar")){
			other.GetComponent<RoadCarCollider>().roadCar.BrokenToDie();
		}	else if(other.tag.Equals("RoadBlock")){
			if(other.GetComponent<RoadBlock>() != null){
				other.GetComponent<RoadBlock>().ColliderToDie();
			}
			
		}	
	}
	
	/// <summary>
	/// The same death effect and pool return as the player-hit branch, without killing the car.
	/// OldBossMonsterBullet also calls it.
	/// </summary>
	public void ColliderToDie(){
		Explosion effect = ObjectPooler.instance.GetPooledGameObject(dieExplosion).GetComponent<Explosion>();
		effect.gameObject.transform.position = transform.position + new Vector3(0.5f,0.2f,0);
		effect.gameObject.transform.rotation = Quaternion.Euler (new Vector3(300, 80, 0));
		if(transform.GetChild(0).GetComponent<RandCube>() != null){
			Vector3 color = diecolor[transform.GetChild(0).GetComponent<RandCube>().randMaterial];
			effect.SetEffectColor(color.x/255,color.y/255,color.z/255);
		}	else {
			effect.SetEffectColor (dieEffectColor.r, dieEffectColor.g, dieEffectColor.b);
		}
		ObjectPooler.instance.DestroyGameObject(gameObject);
	}
}
