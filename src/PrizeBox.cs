/*
 * Spinning gift box. Each enable picks a random gift mesh, resets the scale to 0.4 and marks the
 * box closed. OpenBox plays the scale tween and makes the box spin faster.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrizeBox : MonoBehaviour {

	public TweenScale meshScale;
	public ParticleSystem prizeEffect;
	public GameObject meshGift;
	public List<Mesh> giftMeshs;
	
	[HideInInspector]
	public bool open = false;
	void Start () {
	
	}
	
	void OnEnable(){
		open = false;
		meshScale.enabled = false;
		meshScale.gameObject.transform.localScale = new Vector3(0.4f,0.4f,0.4f);

		// giftMeshs needs at least one entry, since Random.Range with int arguments excludes
		// Count.
		meshGift.GetComponent<MeshFilter>().mesh = giftMeshs [Random.Range(0, giftMeshs.Count)];
		
	}

	public void OpenBox(){
		open = true;
		meshScale.gameObject.SetActive(true);
		meshScale.Reset();
		meshScale.enabled = true;


	}

	private void DestoryBox(){

		prizeEffect.gameObject.SetActive(true);

		this.gameObject.SetActive(false);
	}



	// Update is called once per frame
	void Update () {

		// Rotation is in degrees per frame, so spin speed follows the frame rate: 12 when open, 1
		// when closed.
		if(open){
			this.transform.Rotate(Vector3.up, 12);
		}else{
			this.transform.Rotate(Vector3.up, 1);
		}
	
	}




}
