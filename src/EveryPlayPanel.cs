/*
 * Panel for gameplay video recording through SDKManager's EP_ calls. Show reveals the face-camera
 * button only where it is supported, and the share button only after a recording exists. The
 * record button toggles recording and its icon. The two static flags keep the recording state
 * across openings of the panel.
 */
using UnityEngine;
using com.ootii.Messages;

public class EveryPlayPanel : MonoBehaviour {

	
	
	/// <summary>
	/// Set once any recording has been stopped; from then on the share button is enabled.
	/// </summary>
	public static bool hasRecord = false;
	
	public static bool isRecord = false;


	public GameObject buttonFaceCam;
	public GameObject buttonRecordShare;
	public UILabel recordLabel;
	public UILabel VideoLabel;
	public UILabel FaceCamLabel;
	public UILabel ShareLabel;
	public UISprite record;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void Show(){
		gameObject.SetActive (true);

		buttonFaceCam.SetActive(SDKManager.Instance.EP_FaceCamIsSupport());
		buttonRecordShare.SetActive (hasRecord);

		recordLabel.text = Language.Get("EP RECORD");
		VideoLabel.text = Language.Get("EP FEED");
		FaceCamLabel.text = Language.Get("EP FACE");
		ShareLabel.text = Language.Get("EP SHARE");
		record.spriteName = isRecord ? "camPause" : "camStart";

	}

	public void Hide(){
		
		gameObject.SetActive(false);
		GameManager.Instance.startPanel.Show();
	}

	/// <summary>
	/// Stopping a recording tags it with metadata and opens the sharing dialog right away. The
	/// sprite shows camPause while recording and camStart otherwise.
	/// </summary>
	void ButtonEPRecordStartStop()
	{
			
		if(!SDKManager.Instance.EP_IsRecording()){
			
			isRecord = true;
			SDKManager.Instance.EP_StartRecord();
			
		}else{
			
			isRecord = false;
			hasRecord = true;
			SDKManager.Instance.EP_StopRecord();
			
			SDKManager.Instance.EP_SetMetadata("top", 100);
			SDKManager.Instance.EP_ShowSharingModal();
			
		}
		record.spriteName = isRecord ? "camPause" : "camStart";
		
		buttonRecordShare.SetActive (hasRecord);
	}
	
	void ButtonEPEverplayFeed()
	{
		SDKManager.Instance.EP_ShowMainPage();
	}
	
	/// <summary>
	/// Without recording permission a tap only requests it. Once permission is granted, taps open
	/// or close the face camera session.
	/// </summary>
	void ButtonEPFace(){

		
		if (SDKManager.Instance.EP_FaceCamIsRecordingPermissionGranted()) {
			if (SDKManager.Instance.EP_FaceCamIsSessionRunning()) {
				SDKManager.Instance.EP_CloseFaceCamera();
			} else {
				SDKManager.Instance.EP_OpenFaceCamera();
			}
		} else {
			SDKManager.Instance.EP_FaceCamRequestRecordingPermission();
		}
	}
	
	void ButtonEPShare(){
		SDKManager.Instance.EP_ShowSharingModal();
	}

}
