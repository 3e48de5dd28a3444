/*
 * Runs the game-over screen. When the panel is enabled it shows the round's score, raises the
 * stored high score if the round beat it, submits that score to the leaderboard and saves. Show
 * then decides which of the gift, prize, ads and rate banners appear, using four flags that the
 * Update* methods set. It also replays or freezes the intro tweens, and on every adsShowFps-th
 * call it shows a full-screen ad. The button handlers lead to the prize panel, a rewarded video, a
 * restart, sharing, ranking and rating. PlayerPrefs keys such as appraise and HasShowGift remember
 * one-time choices across sessions.
 */
using UnityEngine;
using System.Collections.Generic;
using com.ootii.Messages;
using P31.Framework;

public class EndPanel : MonoBehaviour {

	public List<TweenPosition> tweens;
	public List<TweenScale> labelIconTweens;

	public GameObject bannerAds;
	public GameObject bannerGift;
	public GameObject bannerPrize;
	public GameObject bannerRate;
	
	public string coinUIFlyPrefab;
	
	public int coinsEarned;
	
	public GameObject panelLight;
	public UILabel scoreLabel;

	public UILabel highscoreLabel;
	public UILabel giftLable;
	public UILabel prizeLable;
	public UILabel adsLabel;
	public UILabel rateLabel;

	public GameObject giftButton;
	public GameObject adsButton;
	public GameObject rateButton;
	
	
	/// <summary>
	/// Which banners the current Show displays. UpdateGiftBanner, UpdatePrizeBanner and
	/// UpdateAdsBanner set these flags.
	/// </summary>
	private bool showAds = false;
	private bool showPrize = false;
	private bool showGift = false;
	private bool showRate = false;

	/// <summary>
	/// The score is copied when the panel is enabled, so sharing still reports it after GetGift
	/// resets scoreNum to 0.
	/// </summary>
	private int shareScore = 0;


	void Start () {
	
		
		
	}
	
	void OnEnable(){

		// Default banner layout on activation; Show overrides it afterwards.
		bannerPrize.SetActive(true);
        bannerGift.SetActive(false);
        bannerAds.SetActive(false);

		scoreLabel.text = GameManager.Instance.scoreNum.ToString();
 		if (GameManager.Instance.scoreNum > Config.HightScore)
        {
            Config.HightScore = GameManager.Instance.scoreNum;
        }

		// XXX in the localized text is replaced by the high score.
		highscoreLabel.text = Language.Get("END_PANEL_HIGHSCORE").Replace("XXX",Config.HightScore.ToString());
        
		shareScore = GameManager.Instance.scoreNum;

		SDKManager.Instance.SendLeaderboard("LEADERBOARD_ID_PLACEHOLDER", Config.HightScore);

		GameManager.Instance.SaveData();
	}

	public void Show(bool anim = true){

		// The flags are cleared before the Update* calls because some branches only ever set a
		// flag to true, and an earlier Show's result would otherwise carry over.
		showAds = false;
		showGift = false;
		showPrize = false;
		showRate = false;

		
		
		UpdateGiftBanner();
		UpdatePrizeBanner();
		UpdateAdsBanner();
		
		// With anim, each tween is reset and enabled so the intro plays again from its start.
		// Without anim, the tweens are disabled and stay where they last stopped.
		if(anim){
			for (int i = 0; i < tweens.Count; i++)
			{
				var tween = tweens[i];
				tween.Reset();
				tween.enabled = true;
			}
			
			for (int i = 0; i < labelIconTweens.Count; i++)
			{
				var tw = labelIconTweens[i];
				tw.Reset();
				tw.enabled = true;
			}
		}else{
			for (int i = 0; i < tweens.Count; i++)
			{
				var tween = tweens[i];
				tween.enabled = false;
			}
			
			for (int i = 0; i < labelIconTweens.Count; i++)
			{
				var tw = labelIconTweens[i];
				tw.enabled = false;
			}
			
		}

		// If the panel was hidden, activating it here fires OnEnable, which resets the banners.
		// That is why the banner states below must be applied after this line.
		gameObject.SetActive(true);
		panelLight.SetActive(true);

		bannerGift.SetActive(showGift);
		bannerRate.SetActive(showRate);

		// When both ads and prize qualify, only one is shown. Random.Range(0,10) gives 0 to 9, and
		// only 7, 8 or 9 pick ads, about 3 times in 10.
		if(showAds && showPrize){
			if(Random.Range(0,10) > 6)
			{
				bannerAds.SetActive(true);
				bannerPrize.SetActive(false);
			}else{
				bannerAds.SetActive(false);
				bannerPrize.SetActive(true);
			}
		}else{
			bannerAds.SetActive(showAds);
			bannerPrize.SetActive(showPrize);
		}


		// Counts end screens. With an adsShowFps of 3, calls 3, 6, 9 and so on show an ad.
		Config.GamePlayFPS++;

        if (Config.GamePlayFPS % GameManager.Instance.adsShowFps == 0)
        {
            // When the remote config value is "on", a roll of 0 out of 0 to 9 plays a video (1 in
            // 10) and any other roll shows an interstitial. Otherwise an interstitial is always
            // shown.
            if ((SDKManager.Instance.GetUmengGameConfig("SDKCombo_ShowVideo")).Equals("on"))
            {
                if (Random.Range(0, 10) < 1 )
                {
                    SDKManager.Instance.PlayVideoAd();
                }
                else
                {
                    SDKManager.Instance.ShowInterstitial();
                }
            }
            else
            {
                
                    SDKManager.Instance.ShowInterstitial();
               
            }

        }

	}

	private void UpdateGiftBanner(){
		
		System.TimeSpan timeSpan = GameManager.Instance.GetTimeToNextSpin();
		bool showGiftbtn = true;
		string giftLabelText = string.Empty;

		if(timeSpan.TotalSeconds > 0)
		{
			showGiftbtn = false;
			// One minute is added before display so the shown minutes round up: 0:00:30 left shows
			// 1 M, and 1:59:30 left shows 2 H 0 M.
			timeSpan += System.TimeSpan.FromMinutes (1);

			if (timeSpan.Hours > 0) {
				giftLabelText = string.Format ("FREE GIFT IN TIME {0} H {1} M", timeSpan.Hours, timeSpan.Minutes );
			} else {
				giftLabelText = string.Format ("FREE GIFT IN TIME {0} M", timeSpan.Minutes);
			}

			// While the timer runs, the countdown banner appears on rolls 0, 1 or 2 out of 0 to 4,
			// so 3 times in 5.
			showGift = UnityEngine.Random.Range(0,5)<3 ? true : false;

			
			
		}
		else
		{
			showGiftbtn = true;
			giftLabelText = Language.Get("END_PANEL_GIFWIN");
			showGift = true;
		}
		
		giftButton.SetActive(showGiftbtn);
		giftLable.text = giftLabelText;
		
		// The rate banner appears only when the gift banner does not and the player has not rated
		// yet. BtnRate sets appraise to 1.
		if(!showGift && PlayerPrefs.GetInt("appraise") == 0 )
		{
			showRate = true;
			rateLabel.text = Language.Get("END_PANEL_RATE");
		}

	}

	private void UpdatePrizeBanner(){

		// 500 coins is the same price that PrizePanel.PrizeButton deducts to open a box.
		if (Config.coinNum >= 500)
		{
			showPrize = true;
		}else{
			showPrize = false;
		}
		
		prizeLable.text = Language.Get("END_PANEL_WINPRIZE");
		
	}

	private void UpdateAdsBanner(){
		// The video offer appears only once HasShowGift is set, which GetGift does after the first
		// gift. adsButton is switched on here and off in PlayAdsSuccess.
		if (CanPlayAds() && PlayerPrefs.GetInt("HasShowGift")!=0)
		{
			showAds = true;
			adsButton.SetActive(true);
		}else{
			showAds = false;
		}

		adsLabel.text = Language.Get("END_PANEL_PLAYADS");
	}

	/// <summary>
	/// Reward for a finished video: 50 coins with a coin animation, then the button is hidden and
	/// the result saved.
	/// </summary>
	public void PlayAdsSuccess(){

		CoinEffect();
		GameManager.Instance.UpdateCoin(50, true);
		adsLabel.text = Language.Get("END_PANEL_PLAYADSOK").Replace("XXX" ,50+"");
		adsButton.SetActive(false);
		GameManager.Instance.SaveData();
	}
	

	public void Hide(){
		gameObject.SetActive(false);

		if(panelLight)
		{
			panelLight.SetActive(false);
		}
	}

	private bool CanPlayAds(){

		return SDKManager.Instance.CanPlayVideoAd();

	}
	
	/// <summary>
	/// Each flying coin comes from the pool by prefab name. ticker is staggered by 0.02 per index,
	/// so coin 0 starts at 1.0 to 1.1 and coin 10 at 1.2 to 1.3. Each coin also plays the coin
	/// sound.
	/// </summary>
	public void CoinEffect(){
		
		for (int i = 0; i < coinsEarned; i++)
		{
			CoinUIFly coinUIFly = ObjectPooler.instance.GetPooledGameObject(coinUIFlyPrefab).gameObject.GetComponent<CoinUIFly>();
			coinUIFly.gameObject.SetActive(true);
			coinUIFly.ticker = Random.Range(1f,1.1f) + 0.02f * i;
			UISound.instance.PlaySoundByType(1);
		}
	}

	/// <summary>
	/// Gives 500 coins at PrizeStage 0 and 100 to 199 after that, because the int upper bound of
	/// Random.Range is excluded.
	/// </summary>
	private void GetGift(){

		CoinEffect();

		int prizeStage = PlayerPrefs.GetInt("PrizeStage",0);

		if(prizeStage == 0)
		{
			GameManager.Instance.UpdateCoin(500, true);
		}else
		{
			GameManager.Instance.UpdateCoin(Random.Range(100,200), true);
		}


		// PrizeStage counts up and stops at 4; here only whether it is 0 changes the reward.
		if(prizeStage < 4) {
			prizeStage ++;
		}else{
			prizeStage = 4;
		}
		

		PlayerPrefs.SetInt("PrizeStage", prizeStage);
		PlayerPrefs.Save();

		GameManager.Instance.SaveData();
		// Restarts the gift timer, then refreshes the banner so it shows the new countdown.
		GameManager.Instance.SetLastFreeSpinDateAsNow();
		GameManager.Instance.scoreNum = 0;
		UpdateGiftBanner();

		// First gift only: records HasShowGift, which unlocks the video banner on later Shows. It
		// also replays the prize banner's slide-in if the new coins reach 500.
		if(PlayerPrefs.GetInt("HasShowGift") == 0)
		{
			PlayerPrefs.SetInt("HasShowGift", 1);
			PlayerPrefs.Save();

			UpdatePrizeBanner();
			Debug.Log("=================hao===============");
			bannerPrize.GetComponent<TweenPosition>().Reset();
			bannerPrize.GetComponent<TweenPosition>().enabled = true;
			bannerPrize.SetActive(showPrize);
		}

	}

	void BtnPrize(){
        
        Hide();
        GameManager.Instance.prizePanel.gameObject.SetActive(true);
        
        SDKManager.Instance.UmengGameEvent("BtnPrize");
	
	}
	
	 void BtnAds(){
        SDKManager.Instance.UmengGameEvent("BtnAds");
       
		SDKManager.Instance.PlayVideoAd();
	}

	/// <summary>
	/// Shows the loading screen, hides this panel and restarts the game half a second later through
	/// Invoke.
	/// </summary>
	void NewGame(){

		SDKManager.Instance.UmengGameEvent("BtnNewGame");

		GameManager.Instance.loadingPanel.Show();
        Hide();
		Invoke("Restart",0.5f);
	}

	private void Restart(){
		GameManager.Instance.RestartGame();
	}

	void BtnShare(){
		
		
		GameManager.Instance.SavePngForShare();

		
		string filename = @"BlockyBike.png";
		string path = null;

		if (Application.isEditor) {
			// In the editor the image path is the project folder, which is dataPath with its last
			// segment removed. On devices it is persistentDataPath.
			string editorPath = Application.dataPath.Remove (Application.dataPath.LastIndexOf ('/'));
			path = System.IO.Path.Combine (editorPath, filename);
		}else{
			path = System.IO.Path.Combine (Application.persistentDataPath, filename);
		}

		SDKManager.Instance.UmengGameEvent("BtnShare");
		// XXX becomes this round's score and YYY the high score.
		SDKManager.Instance.DF_ShareWithPic(Language.Get("SHARE SCORE").Replace("XXX" ,shareScore.ToString()).Replace("YYY",Config.HightScore.ToString()) , 
			"https://play.google.com/store/apps/details?id=com.example.pixelscar",
			path
			);

	}

	void BtnRank(){

		SDKManager.Instance.ShowLeaderboards();

	}

	void BtnRate()
	{
		SDKManager.Instance.UmengGameEvent("BtnRate");
		SDKManager.Instance.RateGame();
		// Hiding the button and storing appraise as 1 keeps the rate banner from showing again.
		rateButton.SetActive(false);
		PlayerPrefs.SetInt("appraise", 1);
		PlayerPrefs.Save();
	}

}
