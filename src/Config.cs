/// <summary>
/// Game state shared by the scripts; GameManager loads and saves the lasting part.
/// </summary>
public static class Config
{
	public static E_GameStage gameStage = E_GameStage.GameInit;
	public static int coinNum;
	public static int HightScore;
	public static string currentCarIndex = "001";
	public static E_RoadIndex currentRoadIndex = E_RoadIndex.Left2;
	public static E_ThemeType currentThemeType = E_ThemeType.City;
	public static int PrizeLength;
	public static int SoundOff;
	// Counts the end panels shown, for the interstitial every adsShowFps-th one.
	public static int GamePlayFPS;
}

public enum E_GameStage { GameInit, GameReady, GameStart, GameRun, GameFail }

// The four lanes 0..3 from left to right; a run starts in Left2.
public enum E_RoadIndex { Left1, Left2, Right1, Right2 }

public enum E_ThemeType { City, Desert, Tree }

public enum E_CarState { Run, Strong, StrongLater, SpeedUp, SpeedUpLater, Die }

public enum E_PlayerAnim { TurnLeft, TurnRight, JumpUp, Die }

public enum E_PlayerDirection { DNull, DLeft, DRight, DUp, DDown }
