using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Coloured cube of a drop monster; randMaterial indexes DropMonster's colour table.
/// </summary>
public class RandCube : MonoBehaviour {
	public List<Material> materials;
	[HideInInspector]
	public int randMaterial;

	public void SetUp () {
		randMaterial = Random.Range(0, materials.Count);
		GetComponent<Renderer>().material = materials[randMaterial];
	}
}
