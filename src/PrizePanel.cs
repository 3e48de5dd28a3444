/*
 * Prize box screen. Opening the box costs 500 coins, and 0.8 seconds later a splash plays and a
 * random car whose id is not "001" is spawned on the box anchor, unlocked and announced. OnEnable
 * resets the view to the closed-box state, and OnDisable clears it and destroys the spawned car.
 * After the reveal, PlayButton restarts the game with the won car, while CloseButton returns to
 * the end panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrizePanel : MonoBehaviour {

	public GameObject prizeLight;
	public GameObject prizeBoxAncthor;
	public GameObject effect;
	public PrizeBox prizeBox;
	
	public GameObject coinUIFlyPrefab;
	
	public int coinsEarned;

	public UILabel GiftGoldNumLabel;
	public UILabel GiftGoldNumShadowLabel;

	public GameObject BtnPre;

	public GameObject BtnBehind;

	public TweenScale GiftGoldTweens;

	public UILabel buttomTip;

	public List<Character> characters;
	private Character character;

	public TweenAlpha splash;
	private List<string> randSeeds;


	private bool randCharacter;

	private string randCharacterId;

	/// <summary>
	/// Maps each character id to its prefab. It is built in Start, so duplicate ids in characters
	/// would throw on Add.
	/// </summary>
	private Dictionary<string , Character> characterPrefabs = new Dictionary<string, Character>();
	void Start () {
		characterPrefabs.Clear();
		randSeeds = new List<string>();
		foreach(Character c in characters){
			characterPrefabs.Add(c.id,c);
			// randSeeds holds the ids that RandPrize can draw; "001" is left out.
			if(c.id!="001"){
				randSeeds.Add(c.id);
			}
		}
	}

	void OnEnable(){
		effect.SetActive(false);
		prizeBox.gameObject.SetActive(true);
		prizeLight.SetActive(true);
		prizeBoxAncthor.SetActive(true);

		splash.enabled = false;
		splash.gameObject.SetActive(false);

		GiftGoldNumShadowLabel.gameObject.SetActive(false);
		GiftGoldNumLabel.gameObject.SetActive(false);

		BtnPre.SetActive(true);
		BtnBehind.SetActive(false);

		buttomTip.gameObject.SetActive(false);
	}

	void OnDisable(){

		// These checks skip references that are missing or already destroyed.
		if(prizeLight)
		{
			prizeLight.SetActive(false);
		}

		if(prizeBoxAncthor)
		{
			prizeBoxAncthor.SetActive(false);
		}

		if(effect)
		{
			effect.SetActive(false);
		}

		if(character!=null){
			Destroy(character.gameObject);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && !prizeBox.open)
		{
			
		}
	
	}

	/// <summary>
	/// Coins are instantiated here rather than taken from a pool as in EndPanel; the timing stagger
	/// is the same.
	/// </summary>
	public void CoinEffect(){
		
		for (int i = 0; i < coinsEarned; i++)
		{
			CoinUIFly coinUIFly = Instantiate(coinUIFlyPrefab).gameObject.GetComponent<CoinUIFly>();
			coinUIFly.gameObject.SetActive (true);
			coinUIFly.ticker = Random.Range(1f,1.1f) + 0.02f * i;
		}
	}

	private void SplashEffect(){

		splash.gameObject.SetActive(true);
		splash.enabled = true;
		splash.Reset();
		
		RandPrize();
	}

	private void RandPrize(){
		if(Random.Range(0 , 100) >= 0){
			if(character!=null){
			Destroy(character.gameObject);
			}

			// Random.Range over the list's count picks each entry with equal chance.
			randCharacterId = randSeeds[Random.Range(0 , randSeeds.Count)];

			character = Instantiate(characterPrefabs[randCharacterId]);

			// The car is parented to the box anchor so it appears where the box was, at 1.5 times
			// scale.
			character.transform.parent = prizeBoxAncthor.transform;
			character.transform.localScale = Vector3.one * 1.5f;
			character.transform.localPosition = new Vector3(0,-0.1f,0);
			character.SpeedUp();

			string labelText = string.Empty;

			// This check runs before UnLockCharacterById, so the label can tell an owned car from
			// a new one.
			if(GameManager.Instance.IsUnLockById(randCharacterId)){
				labelText = Language.Get("PRIZE_PANEL_OWNCAR").Replace("XXX" , Language.Get(character.id));
			}else{
				labelText = Language.Get("PRIZE_PANEL_OWNNEWCAR").Replace("XXX" , Language.Get(character.id));
			}
			GameManager.Instance.UnLockCharacterById(randCharacterId);

			character.isLock = false;
			character.UpdateCharacter();

			randCharacter = true;
			buttomTip.gameObject.SetActive(true);
			buttomTip.text = labelText;

			UISound.instance.PlaySoundByType(0);

		}else{
			
			// Coin reward from 200 to 490 in steps of 10, because Range(0,30) gives 0 to 29.
			int coin = 200 + Random.Range(0,30)*10;
			CoinEffect();
			GiftGoldNumShadowLabel.gameObject.SetActive(true);
			GiftGoldNumLabel.gameObject.SetActive(true);
			GiftGoldTweens.enabled = true;
			GiftGoldTweens.Reset();
			GiftGoldNumLabel.text = coin + "$";
			GiftGoldNumShadowLabel.text = coin+ "$";

			GameManager.Instance.UpdateCoin(coin, true);

			randCharacter = false;
		}

		// Swaps the open button for the after-reveal buttons.
		BtnPre.SetActive(false);
		BtnBehind.SetActive(true);
	}

	void PrizeButton(){

		// Only the first tap opens the box. The 500 coins are deducted at once, and the reveal
		// follows 0.8 seconds later.
		if(!prizeBox.open){
			prizeBox.OpenBox();
			Invoke("SplashEffect" , 0.8f);		
			GameManager.Instance.UpdateCoin(-500, true);
		}

	}

	void PlayButton(){
		if(randCharacter){
			GameManager.Instance.loadingPanel.Show();
			gameObject.SetActive(false);
			// Selects the won car before restarting so the new game uses it.
			Config.currentCarIndex = randCharacterId;
			GameManager.Instance.RestartGame();
		}else{
			gameObject.SetActive(false);
			// Passing false skips the end panel's intro tweens.
			GameManager.Instance.endPanel.Show(false);
		}

	}

	void ShareButton(){
		GameManager.Instance.SavePngForShare();
		string filename = @"BlockyBike.png";
		string path = null;
		
		if (Application.isEditor) {
			string editorPath = Application.dataPath.Remove (Application.dataPath.LastIndexOf ('/'));
			path = System.IO.Path.Combine (editorPath, filename);
		}else{
			path = System.IO.Path.Combine (Application.persistentDataPath, filename);
		}
		// Reads character.id, so a car must already have been spawned.
		SDKManager.Instance.DF_ShareWithPic(Language.Get("SHARE CHARACTER").Replace("XXX" , Language.Get(character.id)) , 
			"https://play.google.com/store/apps/details?id=com.example.pixelscar", 
			path);
	}


	void CloseButton() {
		gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show(false);
	}

}
