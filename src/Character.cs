using UnityEngine;

/// <summary>
/// Showcase model of a car: black while locked, spinning on its y axis.
/// </summary>
public class Character : MonoBehaviour {
	public string id;
	public bool isLock;
	public CharacterMesh characterMesh;
	public float rotateSpeed = 30f;

	public void UpdateCharacter () {
		if (isLock) {
			characterMesh.SetShaderBlack();
		} else {
			characterMesh.SetShaderNormal();
		}
	}

	public void SpeedUp () {
		rotateSpeed *= 4;
	}

	void Update () {
		transform.Rotate(Vector3.up, rotateSpeed * Time.deltaTime);
	}
}
