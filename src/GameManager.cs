/*
 * Acts as the scene-wide singleton that sets up a run, holds the player car, and persists progress
 * through PlayerPrefs. Awake loads saved data and the character table before Start calls
 * RestartGame, which rebuilds the player, camera, road and pickups for a fresh run in GameInit.
 * RunGame moves GameReady to GameRun and shows the game UI. Unlock flags live in a Hashtable that
 * is saved as "id,value;id,value". A free-spin timer derives the wait from the spin count and the
 * last spin time, both kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;


public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other components can read it only after this object has woken.
    /// </summary>
    public static GameManager Instance;

    public SceneCamera sceneCamera;

    public RoadCarManager roadCarManager;

    public RoadManager roadManager;

    public LoadingPanel loadingPanel;

    public StartPanel startPanel;

    public EndPanel endPanel;

    public CharacterPanel characterPanel;

    public GamePanel gamePanel;

    public PrizePanel prizePanel;

    public SettingPanel settingPanel;

    public LanguagePanel languagePanel;

    public EveryPlayPanel everyPlayPanel;

    public PausePanel pausePanel;

    public UILabel coinLabel;

    public TweenScale coinLabelAnim;

    public BgViewSound bgMusic;

    public TxtHighObj txtHigh;

    public bool initTxtHigh = false;

    public int scoreNum = 0;

    public string m_CarIndex = "0";

    [HideInInspector]
    public int adsShowFps = 3;

    public bool IsTutorial = false;

    public bool debug = false;

    [HideInInspector]
    public bool handLeft = false;
    [HideInInspector]
    public bool handRight = false;
    [HideInInspector]
    public bool handUp = false;

    [System.Serializable]
    public class PlayerCharacter
    {
        public string id;
        public bool unlocked;
        public bool paid;
        public string priceFormat;
        public CarController carPrefabs;
    }
    public PlayerCharacter[] playerCharacters;

    [HideInInspector]
    public Hashtable characterData = new Hashtable();

    /// <summary>
    /// Maps character id to car prefab; filled by LoadData from playerCharacters and read by
    /// ResetPlayer.
    /// </summary>
    private Dictionary<string, CarController> carPrefabs = new Dictionary<string, CarController>();

    public CarController m_PlayerController;

    /// <summary>
    /// "NULLDATE" means the stored spin date has not yet been read into memory; an empty string
    /// means none is stored.
    /// </summary>
    string lastFreeSpinDate = "NULLDATE";

    public Texture2D read;

    void Awake()
    {
        Instance = this;
        // LoadData must run before Start, because RestartGame looks up the selected car in the
        // prefab map it fills.
        loadingPanel.Show();
        LoadData();
        coinLabel.text = Config.coinNum + string.Empty;
        SDKManager.Instance.InitSDK();
    }


    // Use this for initialization
    void Start()
    {
        RestartGame();
    }

    public void RestartGame()
    {
        // Resets data first, then rebuilds the player, because the camera and road reset below use
        // the new player transform.
        Config.gameStage = E_GameStage.GameInit;
        RestGameData();
        //资源
        ResetPlayer();
        //场景 相机
        if (sceneCamera.playerTrans != m_PlayerController.transform)
        {
            sceneCamera.playerTrans = m_PlayerController.transform;
        }
        sceneCamera.RestPos();
        roadManager.RestRoadManager();
        roadCarManager.ResetRoadCarManager();
        //重置金币
        ResetCoin();
        System.GC.Collect();
    }


    public void StartMusic(bool open)
    {
        bgMusic.OpenMusic(open);
    }

    /// <summary>
    /// The previous car is destroyed and a fresh instance is made, so no state carries over between
    /// runs.
    /// </summary>
    public void ResetPlayer()
    {
        if (m_PlayerController != null)
        {
            Destroy(m_PlayerController.gameObject);
        }
        m_CarIndex = Config.currentCarIndex;

        // Dictionary lookup: the saved car index must be one of the ids in playerCharacters.
        m_PlayerController = Instantiate(carPrefabs[m_CarIndex]);
        m_PlayerController.transform.parent = transform;
        m_PlayerController.transform.position = new Vector3(-12, 0, 0);
        Config.currentThemeType = m_PlayerController.themeType;
    }

    public void ResetCoin()
    {
        ObjectPooler.instance.DestroyGameObjectByPoolName("Coin");
        ObjectPooler.instance.DestroyGameObjectByPoolName("SpeedBuff");
        ObjectPooler.instance.DestroyGameObjectByPoolName("StrongBuff");
    }

    public void RestGameData()
    {
        scoreNum = 0;
        Config.currentRoadIndex = E_RoadIndex.Left2;
    }

    /// <summary>
    /// Each call shows the hint for the first step not yet done, in the order left, right, up; once
    /// all three are done it hides the hand and stores HasBefore = 1.
    /// </summary>
    public void Tutorial()
    {
        if (!IsTutorial)
            return;
        if (!handLeft)
        {
            gamePanel.HandMove(1);
        }
        else if (!handRight)
        {
            gamePanel.HandMove(2);
        }
        else if (!handUp)
        {
            gamePanel.HandMove(3);
        }
        else
        {
            gamePanel.HandMove(0);
            IsTutorial = false;
            PlayerPrefs.SetInt("HasBefore", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 运行游戏
    /// </summary>
    public void RunGame()
    {
        //开始运行
        if (Config.gameStage == E_GameStage.GameReady)
        {
            Config.gameStage = E_GameStage.GameRun;
            RoadCarManager.Instance.StartSpawnCar();
            startPanel.Hide();
            loadingPanel.HideTitle();
            gamePanel.gameObject.SetActive(true);
            StartMusic(true);
        }

    }

    /// <summary>
    /// Adds count to the coin total, so a negative count subtracts; only animated updates are
    /// written to PlayerPrefs right away.
    /// </summary>
    public void UpdateCoin(int count, bool anim = false)
    {
        Config.coinNum += count;
        coinLabel.text = Config.coinNum + string.Empty;
        if (anim)
        {
            coinLabelAnim.Reset();
            coinLabelAnim.enabled = true;
            SaveData();
        }
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData()
    {
        // Clearing first lets LoadData run again without Add throwing on ids that are already
        // present.
        characterData.Clear();
        carPrefabs.Clear();
        foreach(PlayerCharacter pc in playerCharacters)
        {
            // Defaults come from the inspector array, stored as bool values.
            carPrefabs.Add(pc.id, pc.carPrefabs);
            characterData.Add(pc.id, pc.unlocked);
        }
        
        string chars = PlayerPrefs.GetString("Characters");
        // Saved entries override the defaults and are stored as strings such as "True". For
        // example, "001,True;002,False" leaves 001 unlocked and 002 locked.
        if (!chars.Equals(string.Empty))
        {
            string[] charDatas = chars.Split(';');
            string[] temp;
            foreach (var c in charDatas)
            {
                temp = c.Split(',');
                characterData[temp[0]] = temp[1];
            }
        }
        // Writes the merged table back at once, so characters added since the last save are
        // persisted too.
        SaveCharacterData();

        Config.coinNum = PlayerPrefs.GetInt("CoinNum");
        Config.HightScore = PlayerPrefs.GetInt("HighScore");
        Config.currentCarIndex = PlayerPrefs.GetString("SelCarIndex", "001"); ;
        Config.PrizeLength = PlayerPrefs.GetInt("PrizeLength");
        if (PlayerPrefs.GetInt("HasBefore", 0) == 0)
            IsTutorial = true;
        else
            IsTutorial = false;
        IsTutorial = false;

        Config.SoundOff = PlayerPrefs.GetInt("SoundOff");
        SwitchSound(Config.SoundOff == 0 ? true : false);
        // The remote value is parsed only when it is non-empty; otherwise the default of 3 stays.
        if (!SDKManager.Instance.GetUmengGameConfig("AdsShowFps").Equals(string.Empty))
        {
            adsShowFps = int.Parse(SDKManager.Instance.GetUmengGameConfig("AdsShowFps"));
        }
    }
    /// <summary>
    /// 保存数据，一切通过Config静态类的属性；
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("CoinNum", Config.coinNum);
        PlayerPrefs.SetInt("HighScore", Config.HightScore);
        PlayerPrefs.SetString("SelCarIndex", Config.currentCarIndex);
        PlayerPrefs.SetInt("PrizeLength", Config.PrizeLength);

        PlayerPrefs.Save();
    }

    public void SaveCharacterData()
    {
        string saveCharacter = string.Empty;
        foreach(DictionaryEntry dic in characterData)
        {
            // Builds "id,value;" for each entry; Hashtable order is not fixed, which is fine
            // because loading matches by key.
            saveCharacter += dic.Key.ToString() + "," + dic.Value.ToString() + ";";
        }
        // Drops the trailing ';' so a split on ';' gives no empty last entry.
        saveCharacter = saveCharacter.Substring(0, saveCharacter.Length - 1);

        PlayerPrefs.SetString("Characters", saveCharacter);
        PlayerPrefs.Save();
    }

    public void UnLockCharacterById(string id)
    {
        if(characterData!=null)
        {
            characterData[id] = "True";
        }
        SaveCharacterData();
    }

    /// <summary>
    /// A bool true and the saved string "True" both give "True" from ToString, so defaults and
    /// saved entries compare alike. The id must be a key in the table.
    /// </summary>
    public bool IsUnLockById(string id)
    {
        if (characterData != null && characterData[id].ToString().Equals("True"))
        {
            return true;
        }
        return false;
    }

    public void SwitchSound(bool open)
    {
        if (open)
        {
            // Mutes in two ways: by disabling the camera's listener and by setting the global
            // volume.
            sceneCamera.GetComponent<AudioListener>().enabled = true;
            AudioListener.volume = 1;
        }
        else
        {
            sceneCamera.GetComponent<AudioListener>().enabled = false;
            AudioListener.volume = 0;
        }
    }
    
    public int GetUnlockCharacterNum()
    {
        int count = 0;
        foreach(DictionaryEntry dic in characterData)
        {
            if (dic.Value.ToString().Equals("True"))
            {
                count++;
            }
        }
        return count;
    }

    public void insitateTxtHigh(Vector3 pos)
    {
        // Only the first call creates the high-score marker; later calls do nothing until
        // initTxtHigh is cleared.
        if (!initTxtHigh)
        {
            Instantiate(txtHigh, pos, Quaternion.identity);
            initTxtHigh = true;
        }
    }


    //应用程序切换时，暂停；
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Opens the pause panel only during a run and only if it is not already showing.
            if (gamePanel.gameObject.activeSelf && !pausePanel.gameObject.activeSelf)
            {
                pausePanel.Show();
            }
        }
    }
    #region 获取奖励
    public TimeSpan GetTimeToNextSpin()
    {
        // The spin count is stored as a string and parsed with int.Parse.
        string spinCount = PlayerPrefs.GetString("TotalSpinsCount", "0");
        //从内存中读取，避免一种情况，系统时间修改然后重启失效；
        if (lastFreeSpinDate == "NULLDATE")
        {
            lastFreeSpinDate = PlayerPrefs.GetString("LastFreeSpinDate", string.Empty);
        }

        // With no stored date, the first spin (count 0 or 1) is free at once; otherwise the date
        // is started now and a 359-minute wait is returned.
        if (lastFreeSpinDate == string.Empty)
        {
            int spinNum = int.Parse(spinCount);
            if(spinNum <= 1)
            {
                return TimeSpan.FromMinutes(0);
            }
            else
            {
                SetLastFreeSpinDateAsNow();
                return TimeSpan.FromMinutes(359);
            }
        }
        DateTime dt;

        try
        {
            // The stored date is the UTC file-time tick count written as decimal text.
            dt = DateTime.FromFileTimeUtc(Convert.ToInt64(lastFreeSpinDate));
        }
        catch (FormatException)
        {
            SetLastFreeSpinDateAsNow();
            return TimeSpan.FromMinutes(359);
        }

        DateTime now = getNowTime();
        TimeSpan diff = now.Subtract(dt);
        diff = ClampTimeSpan(diff);

        int spinCount2 = int.Parse(spinCount);
        // The wait grows with the count: 3, 6, 30, 60 and 180 minutes for counts 1 to 5, then 360.
        // For example, count 3 with 10 minutes elapsed gives 30 - 10 = 20 minutes. Once the wait
        // has passed the result is negative.
        if(spinCount2 <= 1)
        {
            return TimeSpan.FromMinutes(3) - diff;
        }
        else if(spinCount2 == 2)
        {
            return TimeSpan.FromMinutes(6) - diff;
        }
        else if(spinCount2 == 3)
        {
            return TimeSpan.FromMinutes(30) - diff;
        }
        else if (spinCount2 == 4)
        {
            return TimeSpan.FromMinutes(60) - diff;
        }
        else if (spinCount2 == 5)
        {
            return TimeSpan.FromMinutes(180) - diff;
        }
        else
        {
            return TimeSpan.FromMinutes(360) - diff;
        }
    }

    /// <summary>
    /// Allows 1 second of jitter. A larger negative gap means the stored time is in the future, as
    /// happens when the clock is set back. The date is then reset to now and zero elapsed time is
    /// returned, so the full wait starts again.
    /// </summary>
    private TimeSpan ClampTimeSpan(TimeSpan t)
    {
        if (t.TotalSeconds >= -1)
            return t;

        DateTime now = getNowTime();
        string nowString = now.ToFileTimeUtc().ToString();
        PlayerPrefs.SetString("LastFreeSpinDate", nowString);
        PlayerPrefs.Save();
        //修改内存中的数据，避免下次还是时间取值为NULLDATE
        lastFreeSpinDate = nowString;
        return TimeSpan.FromMinutes(0);
    }
    /// <summary>
    /// 保存下次领取的时间，增加领取获得的次数；
    /// </summary>
    public void SetLastFreeSpinDateAsNow()
    {
        int spinCount = int.Parse(PlayerPrefs.GetString("TotalSpinsCount", "0"));
        spinCount++;
        PlayerPrefs.SetString("TotalSpinsCount", spinCount + string.Empty);

        DateTime now = getNowTime();
        string nowString = now.ToFileTimeUtc().ToString();
        PlayerPrefs.SetString("LastFreeSpinDate", nowString);
        PlayerPrefs.Save();
        //修改内存中的数据，避免下次还是时间取值为NULLDATE
        lastFreeSpinDate = nowString;
    }

    /// <summary>
    /// Prefers UnbiasedTime so that changing the device clock has less effect; if that throws for
    /// any reason, system UTC is used.
    /// </summary>
    public DateTime getNowTime()
    {
        try
        {
            return UnbiasedTime.Instance.Now().ToUniversalTime();
        }
        catch
        {
        }
        return DateTime.UtcNow;
    }
    #endregion

    public void SavePngForShare()
    {
        byte[] bytes;
        // EncodeToPNG needs a readable texture; the file is overwritten at the same path on each
        // call.
        bytes = read.EncodeToPNG();

        string path = Path.Combine(Application.persistentDataPath, "BlockyBike.png");
        Debug.Log(path);
        File.WriteAllBytes(path, bytes);
    }
}
