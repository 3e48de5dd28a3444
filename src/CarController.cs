/*
 * Drives the player's car each frame. During the run stage it eases the car toward the lane in
 * Config.currentRoadIndex, applies jump motion, moves it forward at mSpeed and writes the score.
 * During the fail stage it keeps any jump arc going and, once landed, slows the car to a stop.
 * After the movement, Update runs the buff state machine (ChangeCarState) and then the body-swap
 * animation (ChangeBody). CarStrong and CarSpeedUp start timed states that count down, switch to a
 * blinking "Later" state, and return to Run through a delayed Invoke of ChangeStateToRun, which
 * CarDie and a new buff cancel; PlayerInput calls Jump and PlayAudio.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened controller.
	/// </summary>
	public static CarController Instance;

	public float mSpeed = 5;
	public float turningSpeed = 10f;
	public float changeBodySpeed = 10f;
	public int mWeight = 2;
	public float jumpInitSpeed = 8f;
	/// <summary>
	/// jumpSpeed is lowered by this amount per second while airborne; it is not a per-frame value.
	/// </summary>
	public float jumpGravity = 0.4f;
	/// <summary>
	/// Cleared by Jump and CarDie, set back by JudgeIsGround once y drops below 0.
	/// </summary>
	public bool isGround = true;
	/// <summary>
	/// CarStrong overwrites this with 5 each time it starts the state, and ChangeCarState counts it
	/// down.
	/// </summary>
	public float strongTime = 1.5f;
	public float speedUpTime = 1.5f;
	public E_ThemeType themeType = E_ThemeType.City;

	[HideInInspector]
	public E_CarState carState = E_CarState.Run;
	public GameObject dieSmokes;
	public Transform carBody;
	public Transform robotBody;
	public GameObject robotCollider;
	public GameObject speedEffect;
	public PlayerGun playerGun;

	public AudioClip hitOtherCarSound;
	public AudioClip carDieSound;
	public AudioClip turnLeftSound;
	public AudioClip turnRightSound;
	public AudioClip jumpSound;

	[HideInInspector]
	public PlayerAction m_PlayerAction;

	[HideInInspector]
	public bool isSuper;

	// Set by the turn buttons: turningSpeed to the left, minus it to the right, 0 once released.
	[HideInInspector]
	public float leftRightSpeed;
	
	Transform mTrans;

	// Variable of move
	Vector3 carPos;
	float jumpSpeed;
	/// <summary>
	/// Z positions of the four lanes, indexed by Config.currentRoadIndex 0 to 3; TurnLeft lowers
	/// the index toward z = 1.9.
	/// </summary>
	float[] roadIndexPx;
	float verticalSpeed;

	Vector3 carBodyPos;
	Vector3 robotBodyPos;

	AudioSource audioSource;

	/// <summary>
	/// Base speed taken from mSpeed in Awake; SpeedUp doubles this value and then restores mSpeed
	/// to it, so repeated pickups never stack.
	/// </summary>
	float carRunStateSpeed;

	/// <summary>
	/// X position at which the tutorial ended; it is subtracted so the score counts from that point
	/// on.
	/// </summary>
	int tutorialPos;

	void Awake()
	{
		Instance = this;
		mTrans = transform;
		m_PlayerAction = GetComponent<PlayerAction>();
		audioSource = GetComponent<AudioSource>();
		roadIndexPx = new float[]{1.9f,0.7f,-0.8f,-1.9f};
		carRunStateSpeed = mSpeed;
	}

	void Update () 
	{
		// Runs before any movement in every stage, so a landing snaps y to 0 before the next step
		// is applied.
		JudgeIsGround();

		switch (Config.gameStage)
		{
		case E_GameStage.GameReady:
			break;
		case E_GameStage.GameStart:
			break;
		case E_GameStage.GameRun:
			GameManager.Instance.Tutorial();
			// Move Car By PlayerInput
			carPos = mTrans.position;
			// Each frame covers the fraction turningSpeed * deltaTime of the remaining gap; for
			// example, 10 at 60 fps closes 1/6 of the gap per frame, and Lerp clamps the factor at
			// 1, which snaps the car to the lane.
			carPos.z = Mathf.Lerp(carPos.z,roadIndexPx[(int)Config.currentRoadIndex],turningSpeed * Time.deltaTime);
			
			if (!isGround)
			{
				// Position uses the current jumpSpeed before gravity lowers it, so the arc is
				// integrated step by step.
				carPos.y += jumpSpeed * Time.deltaTime;
				jumpSpeed -= jumpGravity * Time.deltaTime;
			}
			carPos.x += mSpeed * Time.deltaTime;
			mTrans.position = carPos;

			if (!GameManager.Instance.IsTutorial)
			{
				// Score is the distance since the tutorial plus 12; for example, x = 100 with
				// tutorialPos = 40 gives 72, and the label uses the same formula.
				GameManager.Instance.scoreNum = (int)carPos.x  + 12 - tutorialPos;
				GameManager.Instance.gamePanel.UpdateLabel((int)carPos.x - tutorialPos + 12);
				// While a high score above 10 exists and the player is more than 29 points short
				// of it, a marker is requested every frame at x = HightScore - 12.
				if (Config.HightScore > 10 && (Config.HightScore - GameManager.Instance.scoreNum) > 29) 
				{
					GameManager.Instance.insitateTxtHigh(new Vector3(Config.HightScore-12,0,0));
				}
			}else
			{
				GameManager.Instance.scoreNum = 0;
				GameManager.Instance.gamePanel.UpdateLabel(0);
				// Tracks the car while the tutorial runs, so the first scored frame after it
				// starts at 12.
				tutorialPos = (int)carPos.x;
			}
			break;
		case E_GameStage.GameFail:
			carPos = mTrans.position;
			if (!isGround)
			{
				carPos.y += jumpSpeed * Time.deltaTime;
				jumpSpeed -= jumpGravity * Time.deltaTime;
			}else
			{
				// Once landed after death, the car loses 5 units of speed per second and is
				// clamped at 0; from 5 it stops in about one second.
				mSpeed -= Time.deltaTime * 5;
				if (mSpeed <= 0) 
				{
					mSpeed = 0;
				}
			}
			carPos.x += mSpeed * Time.deltaTime;
			mTrans.position = carPos;

			// The panel check lets the music stop and the panel hide happen only on the first fail
			// frame.
			if (GameManager.Instance.gamePanel.gameObject.activeSelf)
			{
				GameManager.Instance.StartMusic(false);
				GameManager.Instance.gamePanel.gameObject.SetActive(false);
			}
			break;
		default:
			break;
		}


		// ChangeCarState goes first, so a switch from Strong to StrongLater is animated by
		// ChangeBody in the same frame.
		ChangeCarState();
		
		ChangeBody();
	}

	void JudgeIsGround()
	{
		// Landing is detected only while airborne, and y is clamped back to exactly 0.
		if (transform.position.y < 0 && !isGround) 
		{
			transform.position = new Vector3(transform.position.x,0,transform.position.z);
			isGround = true;
		}
	}
	// Car Jump
	public void Jump()
	{
		// Jumping is ignored while in the air, so a second jump cannot be started mid-air.
		if (isGround)
		{
			jumpSpeed = jumpInitSpeed;
			isGround = false;
		}
	}
	public void CarStrong()
	{
		// Strong and SpeedUp exclude each other; Strong can be taken again during Strong or either
		// blinking state, and CancelInvoke stops that state's pending return to Run.
		if ((carState == E_CarState.Die) || (carState == E_CarState.SpeedUp))
		{
			return;
		}
		CancelInvoke("ChangeStateToRun");
		carState = E_CarState.Strong;
		strongTime = 5;
		isSuper = true;
	}
	public void CarSpeedUp()
	{
		if ((carState == E_CarState.Die) || (carState == E_CarState.Strong))
		{
			return;
		}
		CancelInvoke("ChangeStateToRun");
		carState = E_CarState.SpeedUp;
		speedUpTime = 5;
		// Set from the base speed rather than the current one, so a default of 5 always becomes
		// 10.
		mSpeed = carRunStateSpeed * 2;
		isSuper = true;
		speedEffect.SetActive(true);
	}
	public void CarDie()
	{
		// Returns early if the stage is already fail, so the death sequence runs once per fail.
		if (Config.gameStage == E_GameStage.GameFail)
		{
			return;
		}
		Config.gameStage = E_GameStage.GameFail;
		// A pending return to Run from a buff's blinking would end the die state.
		CancelInvoke("ChangeStateToRun");
		PlayAudio(0);
		GameManager.Instance.endPanel.Show(true);
		carState = E_CarState.Die;
		m_PlayerAction.SwitchAction(E_PlayerAnim.Die);
		// Death throws the car upward: with the default jumpInitSpeed of 8 it starts at 16 from
		// the ground or 13 in the air.
		if (isGround) 
		{
			jumpSpeed = jumpInitSpeed + 8f;
			isGround = false;
		}else
		{
			jumpSpeed = jumpInitSpeed + 5f;
			isGround = false;
		}
	}

	// The turn buttons move one lane a press, as a swipe does.
	public void TurnLeft()
	{
		// leftRightSpeed is set in every stage, but the lane only changes during GameRun and only
		// within lanes 0 to 3.
		leftRightSpeed = turningSpeed;
		if (Config.gameStage == E_GameStage.GameRun && (int)Config.currentRoadIndex > 0)
		{
			Config.currentRoadIndex -= 1;
			PlayAudio(2);
			m_PlayerAction.SwitchAction(E_PlayerAnim.TurnLeft);
		}
	}
	public void TurnRight()
	{
		leftRightSpeed = -turningSpeed;
		if (Config.gameStage == E_GameStage.GameRun && (int)Config.currentRoadIndex < 3)
		{
			Config.currentRoadIndex += 1;
			PlayAudio(3);
			m_PlayerAction.SwitchAction(E_PlayerAnim.TurnRight);
		}
	}
	public void TurnRun()
	{
		leftRightSpeed = 0;
	}
	// The gun fires for 5 seconds, as the other buffs last.
	public void CarFire()
	{
		playerGun.Fire();
		// Rescheduling StopFire means another pickup extends firing to 5 seconds from the latest
		// call.
		playerGun.CancelInvoke("StopFire");
		playerGun.Invoke("StopFire", 5);
	}
	public void CarRocket()
	{
		GameObject r = ObjectPooler.instance.GetPooledGameObject("Rocket");
		// The rocket is taken from the pool and placed 0.35 above the car.
		r.transform.position = transform.position + new Vector3(0, 0.35f, 0);
	}
	public void CarWing()
	{
		WingMan wingMan = ObjectPooler.instance.GetPooledGameObject("WingMan").GetComponent<WingMan>();
		// The wingman is placed 3 behind and 1.5 above the car before it starts following.
		wingMan.transform.position = transform.position + new Vector3(-3, 1.5f, 0);
		wingMan.StartFollow();
	}

	// Change Carmodel
	public void ChangeBody()
	{
		// In StrongLater the car body slides back to local (0,0) while the robot slides toward
		// (-5,3). The robot is disabled at x <= -4 rather than -5 because Lerp only approaches its
		// target and would never reach it exactly.
		if (carState == E_CarState.StrongLater) 
		{
			carBodyPos = carBody.localPosition;
			carBodyPos.x = Mathf.Lerp(carBodyPos.x,0,changeBodySpeed * Time.deltaTime);
			carBodyPos.y = Mathf.Lerp(carBodyPos.y,0,changeBodySpeed * Time.deltaTime);;
			carBody.localPosition = carBodyPos;
			
			robotBodyPos = robotBody.localPosition;
			robotBodyPos.x = Mathf.Lerp(robotBodyPos.x,-5,changeBodySpeed * Time.deltaTime);
			robotBodyPos.y = Mathf.Lerp(robotBodyPos.y,3,changeBodySpeed * Time.deltaTime);;
			robotBody.localPosition = robotBodyPos;
			
			if (robotBody.gameObject.activeSelf)
			{
				if (robotBody.localPosition.x <= -4)
				{
					robotBody.gameObject.SetActive(false);
					robotCollider.SetActive(false);
				}
			}
			
		}else if (carState == E_CarState.Strong) 
		{
			carBodyPos = carBody.localPosition;
			carBodyPos.x = Mathf.Lerp(carBodyPos.x,-5,changeBodySpeed * Time.deltaTime);
			carBodyPos.y = Mathf.Lerp(carBodyPos.y,3,changeBodySpeed * Time.deltaTime);;
			carBody.localPosition = carBodyPos;
			
			// The robot and its collider are enabled before the robot slides in from its parked
			// position.
			if (!robotBody.gameObject.activeSelf)
			{
				robotBody.gameObject.SetActive(true);
				robotCollider.SetActive(true);
			}
			
			robotBodyPos = robotBody.localPosition;
			robotBodyPos.x = Mathf.Lerp(robotBodyPos.x,0,changeBodySpeed * Time.deltaTime);
			robotBodyPos.y = Mathf.Lerp(robotBodyPos.y,0,changeBodySpeed * Time.deltaTime);;
			robotBody.localPosition = robotBodyPos;
		}
	}

	// Car State Effect
	void ChangeCarState()
	{
		switch (carState) 
		{
		case E_CarState.Run:
			carBody.gameObject.SetActive(true);
			break;
		case E_CarState.Strong:
			strongTime -= Time.deltaTime;
			carBody.gameObject.SetActive(true);
			if (strongTime <= 0) 
			{
				carState = E_CarState.StrongLater;
				Invoke("ChangeStateToRun",3);
			}
			break;
		case E_CarState.StrongLater:
			// Toggles the body on every frame whose whole-number x is a multiple of 3. For
			// example, across x from 3 to 4 it flickers each frame, producing a blink.
			if ((int)carPos.x % 3 == 0) 
			{
				if (carBody.gameObject.activeSelf)
				{
					carBody.gameObject.SetActive(false);
				}else
				{
					carBody.gameObject.SetActive(true);
				}
			}
			break;
		case E_CarState.SpeedUp:
			speedUpTime -= Time.deltaTime;
			carBody.gameObject.SetActive(true);
			if (speedUpTime <= 0) 
			{
				// Speed is restored when the timed part ends, before the 3-second blinking phase.
				mSpeed = carRunStateSpeed;
				carState = E_CarState.SpeedUpLater;
				Invoke("ChangeStateToRun",3);
			}
			break;
		case E_CarState.SpeedUpLater:
			if ((int)carPos.x % 3 == 0) 
			{
				if (carBody.gameObject.activeSelf)
				{
					carBody.gameObject.SetActive(false);
				}else
				{
					carBody.gameObject.SetActive(true);
				}
			}
			break;
		case E_CarState.Die:
			dieSmokes.SetActive(true);
			break;
		default:
			break;
		}
	}

	void ChangeStateToRun()
	{
		// Reached through Invoke 3 seconds after a Strong or SpeedUp timer runs out; it restores
		// the normal visuals.
		carState = E_CarState.Run;
		isSuper = false;
		speedEffect.SetActive(false);
		carBody.gameObject.SetActive(true);
	}

	public void PlayAudio(int kind)
	{
		// Codes: 0 die, 1 hit, 2 left, 3 right, 4 jump; any other value plays nothing.
		switch (kind) 
		{
		case 0:
			audioSource.PlayOneShot(carDieSound);
			break;
		case 1:
			audioSource.PlayOneShot(hitOtherCarSound);
			break;
		case 2:
			audioSource.PlayOneShot(turnLeftSound);
			break;
		case 3:
			audioSource.PlayOneShot(turnRightSound);
			break;
		case 4:
			audioSource.PlayOneShot(jumpSound);
			break;
		}
	}
};
