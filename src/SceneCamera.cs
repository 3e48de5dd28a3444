using UnityEngine;

/// <summary>
/// Follows the player's bike along x at a fixed offset; its object carries the AudioListener.
/// </summary>
public class SceneCamera : MonoBehaviour {
	public Transform playerTrans;
	public Vector3 offset = new Vector3(-6, 4, 0);

	public void RestPos () {
		transform.position = playerTrans.position + offset;
	}

	void LateUpdate () {
		if (playerTrans == null) {
			return;
		}
		Vector3 pos = transform.position;
		pos.x = playerTrans.position.x + offset.x;
		transform.position = pos;
	}
}
