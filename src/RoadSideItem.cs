using UnityEngine;

/// <summary>
/// Marker component; spawned scenery must carry it to be placed by RoadSideLane.
/// </summary>
public class RoadSideItem : MonoBehaviour
{
   

    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    
}
