// Stand-in for the ad, analytics, share, rating, leaderboard, purchase-restore and video-recording
// SDKs, which cannot be had here: every call prints one line naming the call and its arguments.
// A watched video is reported to the end panel; nothing was bought, so a restore restores nothing.
// See README.md.
using System.Collections.Generic;
using UnityEngine;

public class SDKManager
{
	public static SDKManager Instance = new SDKManager();

	// Remote game settings; empty while none is set, so the game keeps its defaults.
	public readonly Dictionary<string, string> remoteConfig = new Dictionary<string, string>();

	bool recording, faceCamPermission, faceCamSession;

	static void Print(string call, params object[] args)
	{
		Debug.Log("SDK " + call + "(" + string.Join(", ", args) + ")");
	}

	public void InitSDK() { Print("InitSDK"); }

	public string GetUmengGameConfig(string key)
	{
		Print("GetUmengGameConfig", key);
		return remoteConfig.TryGetValue(key, out string value) ? value : string.Empty;
	}

	public void ShowInterstitial() { Print("ShowInterstitial"); }

	public bool CanPlayVideoAd()
	{
		Print("CanPlayVideoAd");
		return true;
	}

	public void PlayVideoAd()
	{
		Print("PlayVideoAd");
		GameManager.Instance.endPanel.PlayAdsSuccess();
	}

	public void UmengGameEvent(string eventName) { Print("UmengGameEvent", eventName); }

	public void SendLeaderboard(string id, int score) { Print("SendLeaderboard", id, score); }

	public void ShowLeaderboards() { Print("ShowLeaderboards"); }

	public void DF_ShareWithPic(string text, string url, string path) { Print("DF_ShareWithPic", text, url, path); }

	public void RateGame() { Print("RateGame"); }

	public void ResortProduct() { Print("ResortProduct", "nothing to restore"); }

	public void sendHelpToEmail() { Print("sendHelpToEmail"); }

	public bool EP_IsRecording()
	{
		Print("EP_IsRecording");
		return recording;
	}

	public void EP_StartRecord()
	{
		Print("EP_StartRecord");
		recording = true;
	}

	public void EP_StopRecord()
	{
		Print("EP_StopRecord");
		recording = false;
	}

	public void EP_SetMetadata(string key, int value) { Print("EP_SetMetadata", key, value); }

	public void EP_ShowSharingModal() { Print("EP_ShowSharingModal"); }

	public void EP_ShowMainPage() { Print("EP_ShowMainPage"); }

	public bool EP_FaceCamIsSupport()
	{
		Print("EP_FaceCamIsSupport");
		return true;
	}

	public bool EP_FaceCamIsRecordingPermissionGranted()
	{
		Print("EP_FaceCamIsRecordingPermissionGranted");
		return faceCamPermission;
	}

	public void EP_FaceCamRequestRecordingPermission()
	{
		Print("EP_FaceCamRequestRecordingPermission");
		faceCamPermission = true;
	}

	public bool EP_FaceCamIsSessionRunning()
	{
		Print("EP_FaceCamIsSessionRunning");
		return faceCamSession;
	}

	public void EP_OpenFaceCamera()
	{
		Print("EP_OpenFaceCamera");
		faceCamSession = true;
	}

	public void EP_CloseFaceCamera()
	{
		Print("EP_CloseFaceCamera");
		faceCamSession = false;
	}
}
