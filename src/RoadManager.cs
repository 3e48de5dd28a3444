/*
 * Recycles a fixed ring of road segments, 29 units long. CreateRoad advances a counter, moves
 * segment counter % length to counter * 29 and re-randomises its lanes, so the segment furthest
 * behind jumps ahead. RestRoadManager lays all segments end to end from x = 0 and leaves the
 * counter at the last index.
 */
using UnityEngine;

public class RoadManager : MonoBehaviour {
	public static RoadManager Instance;
	public Road[] roads;

	public int createRoadNum = 1;
	float laneLength = 29f;

	void Awake()
	{
		Instance = this;
	}

	void Update ()
	{
	
	}
	// Create new road
	public void CreateRoad()
	{
		createRoadNum += 1;
		// With 3 segments, the counter going from 2 to 3 moves roads[0] to x = 87.
		roads[createRoadNum%roads.Length].transform.position = new Vector3(createRoadNum * laneLength,0,0);
		roads[createRoadNum % roads.Length].RandRoadLane();
	}

	public void RestRoadManager()
	{
		createRoadNum = -1;
		for (int i = 0; i < roads.Length; i++) 
		{
			createRoadNum += 1;
			roads[i].gameObject.SetActive(true);
			roads[i].transform.position = new Vector3(createRoadNum * laneLength,0,0);
			roads[i].RandRoadLane();
		}
	}
};
