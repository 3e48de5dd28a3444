using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the cars one at a time, black while locked; an unlocked one can be chosen for the next
/// runs.
/// </summary>
public class CharacterPanel : MonoBehaviour {

	public List<Character> characters;
	public GameObject characterAnchor;
	public UILabel nameLabel;
	public UILabel unlockLabel;

	private int index;
	private Character character;

	void OnEnable(){
		index = Mathf.Max(0, characters.FindIndex(c => c.id == Config.currentCarIndex));
		ShowCharacter();
	}

	void OnDisable(){
		if(character!=null){
			Destroy(character.gameObject);
		}
	}

	private void ShowCharacter(){
		if(character!=null){
			Destroy(character.gameObject);
		}
		character = Instantiate(characters[index]);
		character.transform.parent = characterAnchor.transform;
		character.transform.localPosition = Vector3.zero;
		character.isLock = !GameManager.Instance.IsUnLockById(character.id);
		character.UpdateCharacter();

		nameLabel.text = Language.Get(character.id);
		unlockLabel.text = GameManager.Instance.GetUnlockCharacterNum() + "/" + characters.Count;
	}

	void PreButton(){
		index = (index + characters.Count - 1) % characters.Count;
		ShowCharacter();
	}

	void NextButton(){
		index = (index + 1) % characters.Count;
		ShowCharacter();
	}

	/// <summary>
	/// A locked car cannot be chosen; the chosen one is saved and the game restarts with it.
	/// </summary>
	void ChooseButton(){
		if(character.isLock){
			return;
		}
		Config.currentCarIndex = character.id;
		GameManager.Instance.SaveData();
		GameManager.Instance.loadingPanel.Show();
		gameObject.SetActive(false);
		GameManager.Instance.RestartGame();
	}

	public void Hide(){
		gameObject.SetActive(false);
		GameManager.Instance.startPanel.Show();
	}
}
