/*
 * In-game HUD: forwards the steering and power-up buttons to the player controller and shows the
 * score. It also shows steering hints for the first three games played. The hint count is stored
 * in PlayerPrefs under PlayGameNum, and the hints hide themselves after 30 seconds through Invoke.
 */
using UnityEngine;

public class GamePanel : MonoBehaviour {

	public UILabel scoreLabel;

	public UISprite handLeft;
	public UISprite handRight;
	public UISprite handUp;

	public GameObject anchorLeft;

	public GameObject anchorRight;

	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		UpdateLabel(0);
		HideTutorial();

		int playGameNum = PlayerPrefs.GetInt("PlayGameNum", 0);

		// PlayGameNum values 0, 1 and 2 show the tutorial, so it appears in three games and never
		// after that.
		if (playGameNum < 3) {
			ShowTutorial();
			playGameNum++;
			PlayerPrefs.SetInt("PlayGameNum", playGameNum);
			PlayerPrefs.Save();
		}

	}


	void OnDisable(){
		// Cancels a pending hide so that re-enabling the panel within 30 seconds does not cut the
		// next tutorial short.
		CancelInvoke("HideTutorial");
	}

	private void HideTutorial(){
		anchorLeft.SetActive(false);
		anchorRight.SetActive(false);
	}

	private void ShowTutorial(){
		anchorLeft.SetActive(true);
		anchorRight.SetActive(true);
		Invoke("HideTutorial",30f);
	}

	void Update(){

	}
	
	public void UpdateLabel(int count){
		scoreLabel.text = count + "";
	}

	void Pause(){
		GameManager.Instance.pausePanel.Show();
	}

	/// <summary>
	/// dir 0 hides all hands, and 1 to 3 show the left, right or up hand alone. Any other value
	/// leaves the hands as they are.
	/// </summary>
	public void HandMove(int dir){
		switch (dir)
		{
			case 0:
				handLeft.gameObject.SetActive(false);
				handRight.gameObject.SetActive(false);
				handUp.gameObject.SetActive(false);
				break;
			case 1:
				handLeft.gameObject.SetActive(true);
				handRight.gameObject.SetActive(false);
				handUp.gameObject.SetActive(false);
				break;
			case 2:
				handLeft.gameObject.SetActive(false);
				handRight.gameObject.SetActive(true);
				handUp.gameObject.SetActive(false);
				break;
			case 3:
				handLeft.gameObject.SetActive(false);
				handRight.gameObject.SetActive(false);
				handUp.gameObject.SetActive(true);
				break;
		}

	}

	void TurnLeftDown()
	{
		GameManager.Instance.m_PlayerController.TurnLeft();

	}

	void TurnLeftUp()
	{
		// Releasing left ends the turn only while leftRightSpeed is above zero, and releasing
		// right only while it is below zero, so a release never cancels speed of the other sign.
		if (GameManager.Instance.m_PlayerController.leftRightSpeed > 0f)
		{
			GameManager.Instance.m_PlayerController.TurnRun();
		}
	}

	void TurnRightDown()
	{
		GameManager.Instance.m_PlayerController.TurnRight();

	}

	void TurnRightUp()
	{
		if (GameManager.Instance.m_PlayerController.leftRightSpeed < 0f)
		{
			GameManager.Instance.m_PlayerController.TurnRun();
		}
	}

	void ButtonFire(){
		GameManager.Instance.m_PlayerController.CarFire();
	}

	void ButtonRocket(){
		GameManager.Instance.m_PlayerController.CarRocket();
	}

	void ButtonWing(){
		GameManager.Instance.m_PlayerController.CarWing();
	}

	void ButtonStrong(){
		GameManager.Instance.m_PlayerController.CarStrong();
	}

}
