/*
 * Loading screen. Show restarts the background and title tweens and schedules Hide 1.5 seconds
 * later. Hide plays the background tween again, sets the game stage to GameReady and opens the
 * start panel. The title stays up until other panels hide it through SetTitleActive.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour {

	public  TweenAlpha bgTweens;
	public  TweenPosition titleTweens;

	void Start () {
	
	}
	
	public void Show(){
		gameObject.SetActive(true);

		bgTweens.gameObject.SetActive(true);
		bgTweens.Reset();
		titleTweens.gameObject.SetActive(true);
		titleTweens.Reset();

		Invoke("Hide",1.5f);
	}

	public void Hide(){
		bgTweens.enabled = true;
		bgTweens.Reset();

		Config.gameStage = E_GameStage.GameReady;
		
		GameManager.Instance.startPanel.Show();
	}

	public void HideTitle(){
		titleTweens.enabled = true;
		titleTweens.Reset();
		
		
	}

	public void SetTitleActive(bool show){

		titleTweens.gameObject.SetActive(show);
	}

	
	private void SetBgActiveFalse()
	{
		bgTweens.gameObject.SetActive(false);
	}

	private void SetPanelActiveFalse()
	{
		gameObject.SetActive(false);
	}
}
