/*
 * Title menu. Show brings back the panel and the loading panel's title. Each menu button opens its
 * panel, hides this one and hides that title, while ButtonStart starts a run.
 */
using UnityEngine;

public class StartPanel : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

		
	public void Show(){

		gameObject.SetActive(true);
		GameManager.Instance.loadingPanel.SetTitleActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	void ButtonStart()
	{
		GameManager.Instance.RunGame();
	}

	void BtnCharacter()
	{
		// The character panel is activated directly rather than through a Show method.
		GameManager.Instance.characterPanel.gameObject.SetActive(true);

		Hide();
		GameManager.Instance.loadingPanel.SetTitleActive(false);
	}

	void BtnSetting()
	{

		GameManager.Instance.settingPanel.Show();

		Hide();
		GameManager.Instance.loadingPanel.SetTitleActive(false);
	}

	void BtnEveryPlay()
	{
		GameManager.Instance.everyPlayPanel.Show();

		Hide();
		GameManager.Instance.loadingPanel.SetTitleActive(false);
	}

}
