/*
 * Settings screen. Show writes the localized labels and the sound icons. The buttons open the
 * language panel, toggle sound, call SDKManager.ResortProduct, or send help mail.
 */
using UnityEngine;
using com.ootii.Messages;
using P31.Framework;

public class SettingPanel : MonoBehaviour {
	
	public UILabel labelLanguage;
	public UILabel labelSound;
	public UILabel labelRestore;
	public GameObject SoundOff;
	public GameObject SoundOn;
	// Use this for initialization
	void Start () 
	{

	}

	public void Show(){
		gameObject.SetActive (true);

		labelLanguage.text = Language.Get("SET_PANEL_LANGUAGE");
		labelSound.text = Language.Get("SET_PANEL_SOUND");
	 	labelRestore.text = Language.Get("SET_PANEL_RESTORE");
	 	// Config.SoundOff 0 means sound is on: the SoundOn icon shows and the SoundOff icon hides.
	 	SoundOff.SetActive(Config.SoundOff == 0 ? false : true);
        SoundOn.SetActive(Config.SoundOff == 0 ? true : false);

	}

	public void Hide(){
		gameObject.SetActive(false);

		GameManager.Instance.startPanel.Show();

	}

	void ButtonLanguage()
	{
		gameObject.SetActive(false);
		GameManager.Instance.languagePanel.Show();

	}
	
	void ButtonSound()
	{
		// Flips the value between 0 and 1 and stores it under the SoundOff key so it persists.
		// SwitchSound then gets true when sound is now on.
		if (Config.SoundOff == 0)
		{
			Config.SoundOff = 1;
			
			
		}
		else
		{
			Config.SoundOff = 0;
			
		}

		PlayerPrefs.SetInt("SoundOff", Config.SoundOff);
		PlayerPrefs.Save();

		GameManager.Instance.SwitchSound(Config.SoundOff == 0 ? true : false);
		
		SoundOff.SetActive(Config.SoundOff == 0 ? false : true);
        SoundOn.SetActive(Config.SoundOff == 0 ? true : false);

		
	}

	void Restore(){
		SDKManager.Instance.ResortProduct();
	}

	void Mail (){
		SDKManager.Instance.sendHelpToEmail();
	}

}
