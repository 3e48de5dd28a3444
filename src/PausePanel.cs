/*
 * Pause screen: Show freezes game time and shows an interstitial. The resume button runs a 3, 2, 1
 * countdown, then restores time and hides the panel.
 */
using UnityEngine;
using System.Collections;

public class PausePanel : MonoBehaviour {

	public UIButton unPauseButton;
	public UILabel unPauseLable;
	
	// Use this for initialization
	void Start () {
	
	}

	public void Show(){
		Time.timeScale = 0;
		unPauseButton.gameObject.SetActive(true);
		unPauseLable.gameObject.SetActive(false);


		gameObject.SetActive(true);

		SDKManager.Instance.ShowInterstitial();

	}


	 void UnPauseBtn()
	{
		
		Debug.Log ("unPause");
		StartCoroutine("unPause");
	}


	
	 IEnumerator unPause(){
		
		
		unPauseButton.gameObject.SetActive(false);
		unPauseLable.gameObject.SetActive(true);

		unPauseLable.text = "3";
		// Time.timeScale is 0 here, so the wait uses realtimeSinceStartup, which keeps running.
		// Each step lasts about one real second, three seconds in all.
		float pauseEndTime = Time.realtimeSinceStartup + 1f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return null;
		}
		
		unPauseLable.text = "2";
		pauseEndTime = Time.realtimeSinceStartup + 1f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return null;
		}
		
		unPauseLable.text = "1";
		pauseEndTime = Time.realtimeSinceStartup + 1f;
		while (Time.realtimeSinceStartup < pauseEndTime)
		{
			yield return null;
		}
		
		Time.timeScale = 1;
		gameObject.SetActive(false);

		
	}

}
