/*
 * Language picker: each button switches the localization language and then restarts the game
 * behind the loading screen. Closing the panel returns to the settings panel.
 */
using UnityEngine;
using com.ootii.Messages;
using P31.Framework;

public class LanguagePanel : MonoBehaviour {
	
	
	
	
	// Use this for initialization
	void Start () 
	{
		

	}


	public void Show(){
		gameObject.SetActive (true);
	}
	

	public void Hide(){
		gameObject.SetActive(false);

		GameManager.Instance.settingPanel.Show();

	}

	void ButtonEn(){
		
		Language.SwitchLanguage(LanguageCode.EN);
		ReloadGame();
	}

	void ButtonZH_TW(){
		
		Language.SwitchLanguage(LanguageCode.ZH_TW);
		ReloadGame();

	}

	void ButtonZH_CN(){
		
		Language.SwitchLanguage(LanguageCode.ZH_CN);
		ReloadGame();
		
	}

	private void ReloadGame(){
		GameManager.Instance.loadingPanel.Show();
		gameObject.SetActive(false);

		GameManager.Instance.RestartGame();
	}

}
