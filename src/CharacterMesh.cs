/*
 * Switches every renderer in characterMesh between a black shader assigned in the inspector and a
 * normal shader found by name in Awake, one call per direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterMesh : MonoBehaviour {

    public List<MeshRenderer> characterMesh;
    public Shader shaderBlack;
    private Shader shaderNormal;
	// Use this for initialization
	void Awake ()
    {
	    shaderNormal=Shader.Find("Mobile/Diffuse");
	}
    public void SetShaderNormal()
    {
        for (int i = 0; i < characterMesh.Count; i++)
        {
            // Renderer.material hands back a per-renderer material instance, so this swap leaves
            // shared materials alone.
            characterMesh[i].material.shader = shaderNormal;
        }
    }
    public void SetShaderBlack()
    {
        for (int i = 0; i < characterMesh.Count; i++)
        {
            characterMesh[i].material.shader = shaderBlack;
        }
    }
}
