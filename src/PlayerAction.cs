/*
 * Maps E_PlayerAnim values to Animator triggers on the same object and ignores any other value;
 * the Animator is fetched in Start, so SwitchAction needs Start to have run first.
 */
using UnityEngine;

public class PlayerAction : MonoBehaviour {
	Animator animator;
	
	void Start()
	{
		animator = GetComponent<Animator>();
	}

	public void SwitchAction(E_PlayerAnim anim)
	{
		switch (anim)
		{
		case E_PlayerAnim.TurnLeft:
			animator.SetTrigger("turnleft");
			break;
		case E_PlayerAnim.TurnRight:
			animator.SetTrigger("turnright");
			break;
		case E_PlayerAnim.JumpUp:
			animator.SetTrigger("jump");
			break;
		case E_PlayerAnim.Die:
			animator.SetTrigger("cardie");
			break;
		default:
			break;
		}
	}
};
