/*
 * A pooled effect that, on each enable, either emits particleCount particles tinted
 * pixelParticleColour or plays its system. It returns to the pool after lifeDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {
	public float lifeDelay;	// how long to wait before destroying this game object	
	public ParticleSystem mThis;
	public bool  isEmit;
	public Color pixelParticleColour;
	public int  particleCount = 40;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		if (isEmit) {
			StartCoroutine("EmitEffect");	
		}	else {
			mThis.Play();
		}
		StartCoroutine("DestroySelf");
	}

	IEnumerator EmitEffect(){
		// Waiting one fixed step lets callers that just took it from the pool set colour and count
		// before emission.
		yield return new WaitForFixedUpdate();
		mThis.startColor = pixelParticleColour;
		mThis.Emit (particleCount);
	}
	
	IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds(lifeDelay);
		ObjectPooler.instance.DestroyGameObject(this.gameObject);
	}

	public void SetEffectColor(float r, float g,float b){
		pixelParticleColour = new Color(r,g,b);
	}

	public void SetParticleCount(int count){
		particleCount = count;
	}
}
