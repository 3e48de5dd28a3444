/*
 * Turns mouse or touch drags into lane changes and jumps. A press records the start point, and
 * while the button is held the drag is classified once, using horizontal and vertical distance
 * plus the angle from CalculateAngle. ChangeCarStage then applies that direction during GameRun by
 * updating Config.currentRoadIndex, playing sounds and animations, and setting GameManager's hand
 * flags. Releasing the button during GameReady starts the game and its music.
 */
using UnityEngine;

[RequireComponent(typeof(CarController))]
[RequireComponent(typeof(PlayerAction))]
public class PlayerInput : MonoBehaviour 
{
	[HideInInspector]
	public CarController m_CarController;
	[HideInInspector]
	public PlayerAction m_PlayerAction;
	// Lock Input
	public bool lockInput = false;

	// MouseInput
	protected float startTime;
	protected Vector2 startPos;
	protected Vector2 movePos;
	public float minTouchMove = 20f;

	protected float limitTanX = 0.8f;
	protected float limitTanY = 1.2f;

	//Phone input
	E_PlayerDirection currentDirection = E_PlayerDirection.DNull;
	Vector3 currentPos = Vector3.zero;
	/// <summary>
	/// Stays true from the press until one gesture is classified, so a single press triggers at
	/// most one action.
	/// </summary>
	bool activeInput = false;

	void Awake()
	{
		m_CarController = GetComponent<CarController>();
		m_PlayerAction = GetComponent<PlayerAction>();
	}

	void Update()
	{
        // Input is skipped while the pointer is over a UICamera object or the character panel is
        // shown, so a UI tap is not also read as a swipe.
        if (UICamera.hoveredObject != null || GameManager.Instance.characterPanel.gameObject.activeSelf)
        {
            return;
        }


        CheckInputTouch();
	}

	void ChangeCarStage()
	{
		if (Config.gameStage != E_GameStage.GameRun) 
		{
			return;
		}

		// DDown has no case here and does nothing; the 0 to 3 bounds match the four lanes in
		// CarController.
		switch (currentDirection) 
		{
		case E_PlayerDirection.DLeft:
			if ((int)Config.currentRoadIndex > 0) 
			{
				Config.currentRoadIndex -= 1;
				m_CarController.PlayAudio(2);
				m_PlayerAction.SwitchAction(E_PlayerAnim.TurnLeft);
                GameManager.Instance.handLeft = true;
			}
			break;
		case E_PlayerDirection.DRight:
			if ((int)Config.currentRoadIndex < 3) 
			{
				Config.currentRoadIndex += 1;
				m_CarController.PlayAudio(3);
				m_PlayerAction.SwitchAction(E_PlayerAnim.TurnRight);
                GameManager.Instance.handRight = true;
			}
			break;
		case E_PlayerDirection.DUp:
			// The jump sound and animation play even when Jump ignores the call because the car is
			// airborne.
			m_CarController.PlayAudio(4);
			m_CarController.Jump();
			m_PlayerAction.SwitchAction(E_PlayerAnim.JumpUp);
            GameManager.Instance.handUp = true;
			break;
		default:
			break;
		}
	}

	void CheckInputKeyboard()
	{
		if (Config.gameStage == E_GameStage.GameReady && Input.GetKeyUp(KeyCode.Q))
		{
			GameManager.Instance.RunGame();
		}

		if (Config.gameStage != E_GameStage.GameRun) 
		{
			return;
		}

		if (Input.GetKeyUp(KeyCode.T))
		{
			m_CarController.CarStrong();
		}

		if ((Input.GetKeyUp(KeyCode.A)) || (Input.GetKeyUp(KeyCode.LeftArrow))) 
		{
			currentDirection = E_PlayerDirection.DLeft;
			ChangeCarStage();
		}else if ((Input.GetKeyDown(KeyCode.D)) || (Input.GetKeyDown(KeyCode.RightArrow))) 
		{
			currentDirection = E_PlayerDirection.DRight;
			ChangeCarStage();
		}else if ((Input.GetKeyDown(KeyCode.W)) || (Input.GetKeyDown(KeyCode.UpArrow))) 
		{
			currentDirection = E_PlayerDirection.DUp;
			ChangeCarStage();
		}
	}

	void CheckInputTouch()
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			currentPos = Input.mousePosition;
			activeInput = true;
		}

		if (Input.GetMouseButton(0) && activeInput) 
		{
			// Angle between the press point and the current pointer, compared below against ±45.
			float angle = CalculateAngle.GetAngle(currentPos,Input.mousePosition);
			
			// Horizontal drags beyond 20 pixels are checked first. Dragging right, an angle within
			// ±45 means right, 45 or more means up, and -45 or less means down; dragging left, up
			// and down swap signs.
			if (Input.mousePosition.x - currentPos.x > 20f) 
			{
				if (angle < 45 && angle > -45) 
				{
					currentDirection = E_PlayerDirection.DRight;
					activeInput = false;
					ChangeCarStage();
				}else if (angle >= 45) 
				{
					currentDirection = E_PlayerDirection.DUp;
					activeInput = false;
					ChangeCarStage();
				}else if (angle <= -45)
				{
					currentDirection = E_PlayerDirection.DDown;
					activeInput = false;
					ChangeCarStage();
				}
			}else if (Input.mousePosition.x - currentPos.x < -20f)
			{
				if (angle < 45 && angle > -45) 
				{
					currentDirection = E_PlayerDirection.DLeft;
					activeInput = false;
					ChangeCarStage();
				}else if (angle >= 45) 
				{
					currentDirection = E_PlayerDirection.DDown;
					activeInput = false;
					ChangeCarStage();
				}else if (angle <= -45)
				{
					currentDirection = E_PlayerDirection.DUp;
					activeInput = false;
					ChangeCarStage();
				}
			}else if (Input.mousePosition.y - currentPos.y > 40f)
			{
				if (Input.mousePosition.x - currentPos.x > 0) 
				{
					if (angle > 45 && angle <= 90) 
					{
						currentDirection = E_PlayerDirection.DUp;
						activeInput = false;
						ChangeCarStage();
					}else if (angle <= 45 && angle >= -45) 
					{
						currentDirection = E_PlayerDirection.DRight;
						activeInput = false;
						ChangeCarStage();
					}
				}else if (Input.mousePosition.x - currentPos.x < 0)
				{
					if (angle < -45 && angle >= -89) 
					{
						currentDirection = E_PlayerDirection.DUp;
						activeInput = false;
						ChangeCarStage();
					}else if (angle >= -45) 
					{
						currentDirection = E_PlayerDirection.DLeft;
						activeInput = false;
						ChangeCarStage();
					}
				}
			}else if (Input.mousePosition.y - currentPos.y < -40f)
			{
				if (Input.mousePosition.x - currentPos.x > 0) 
				{
					if (angle > -89 && angle < -45) 
					{
						currentDirection = E_PlayerDirection.DDown;
						activeInput = false;
						ChangeCarStage();
					}else if (angle >= -45) 
					{
						currentDirection = E_PlayerDirection.DRight;
						activeInput = false;
						ChangeCarStage();
					}
				}else if (Input.mousePosition.x - currentPos.x < 0)
				{
					if (angle > 45 && angle < 89) 
					{
						currentDirection = E_PlayerDirection.DDown;
						activeInput = false;
						ChangeCarStage();
					}else if (angle <= 45) 
					{
						currentDirection = E_PlayerDirection.DLeft;
						activeInput = false;
						ChangeCarStage();
					}
				}
			}
		}

		// A release ends the gesture, and during GameReady any release, including a plain tap,
		// starts the run.
		if (Input.GetMouseButtonUp(0)) 
		{
			if (Config.gameStage == E_GameStage.GameReady)
			{
				GameManager.Instance.RunGame();
                GameManager.Instance.StartMusic(true);
            }
			currentDirection = E_PlayerDirection.DNull;
			activeInput = false;
		}
	}

};
