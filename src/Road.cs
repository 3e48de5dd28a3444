/*
 * A road segment that creates its two side lanes as children on Awake, offset ±7.65 on z.
 * RandRoadLane applies the current theme, resets both lanes and then randomises them. Update asks
 * RoadManager to create a road once the player is more than 15 units past it.
 */
using UnityEngine;

public class Road : MonoBehaviour {
	public RoadSideLane leftLanePrefab;
	public RoadSideLane rightLanePrefab;
	RoadSideLane laneLeft;
	RoadSideLane laneRight;

	void Awake(){
		InitRoadSideLane ();
	}

	void InitRoadSideLane(){
		// left
		laneLeft = Instantiate (leftLanePrefab);
		laneLeft.transform.parent = transform;
		laneLeft.transform.position = this.transform.position + new Vector3 (0, 0, 7.65f);
		laneLeft.m_DirecLeft = true;
		
		// right
		laneRight =Instantiate( rightLanePrefab);
		laneRight.transform.parent = transform;
		laneRight.transform.position =new Vector3(0,0,-7.65f) + transform.position ;
		laneRight.m_DirecLeft = false;

	}

	public void ChangeRoadType(){
		laneLeft.ChangeRoadType (Config.currentThemeType);
		laneRight.ChangeRoadType (Config.currentThemeType);
	}

	public void RandRoadLane(){
		ChangeRoadType ();
		RestRoadLane ();
		laneLeft.RandRoadSideLane ();
		laneRight.RandRoadSideLane ();
	}

	public void RestRoadLane(){
		laneLeft.resetSideLane ();
		laneRight.resetSideLane ();
	}
	
	void Update () {
		// Nothing here clears this condition, so CreateRoad is called on every frame while it
		// holds.
		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			RoadManager.Instance.CreateRoad();
		}
	}
}
