/*
 * Themes a side lane of the road and fills it with scenery taken from the pool. Awake applies
 * Config.currentThemeType, which sets the lane material and picks which left and right prefab-name
 * lists RandRoadSideLane draws from. m_DirecLeft chooses which of the two lists, and which
 * placement, this lane uses. resetSideLane sends the spawned items back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadSideLane : MonoBehaviour
{
    /// <summary>
    /// A true value uses the left lists and anchor-origin placement, and a false value uses the
    /// right lists.
    /// </summary>
    public bool m_DirecLeft;
    public GameObject sideItemAnchor;
    //Material choose
    public List<GameObject> laneMeshs;
    public Material cityLaneMaterial;
    public List<string> cityRightSidePrefab;
    public List<string> cityLeftSidePrefab;

    public Material desertLaneMaterial;
    public List<string> desertRightSidePrefab;
    public List<string> desertLeftSidePrefab;

    public Material factoryLaneMaterial;
    public List<string> factoryRightSidePrefab;
    public List<string> factoryLeftSidePrefab;

    public Material treeLaneMaterial;
    public List<string> treeRightSidePrefab;
    public List<string> treeLeftSidePrefab;

    private List<string> rightSidePrefab;
    private List<string> leftSidePrefab;

    void Awake()
	{
        ChangeRoadType(Config.currentThemeType);
	}
    /// <summary>
    /// Changes the road type.
    /// </summary>
    /// <param name="themeType">Theme type.</param>
    public void ChangeRoadType(E_ThemeType themeType)
    {
        // Only Tree, City and Desert are handled. Any other value leaves the lane materials and
        // the active prefab lists unchanged, and on a first call the lists stay null.
        switch (themeType)
        {
            case E_ThemeType.Tree:

                InitLaneShader(treeLaneMaterial);
                // The theme lists are assigned by reference, so later edits to them show up in the
                // active lists.
                rightSidePrefab = treeRightSidePrefab;
                leftSidePrefab = treeLeftSidePrefab;
                break;
            case E_ThemeType.City:

                InitLaneShader(cityLaneMaterial);
                rightSidePrefab = cityRightSidePrefab;
                leftSidePrefab = cityLeftSidePrefab;
                break;
            case E_ThemeType.Desert:

                InitLaneShader(desertLaneMaterial);
                rightSidePrefab = desertRightSidePrefab;
                leftSidePrefab = desertLeftSidePrefab;
                break;
        }
     
    }
    /// <summary>
    /// Choose LaneMaterials to initlize.
    /// </summary>
    /// <param name="laneMaterial">Lane material.</param>
    public void InitLaneShader(Material laneMaterial)
    {
        for (int i = 0; i < laneMeshs.Count; i++)
        {
            // Renderer.material gives each mesh its own instance copied from laneMaterial, not the
            // shared asset.
            laneMeshs[i].GetComponent<Renderer>().material = laneMaterial;

        }
    }

	public void RandRoadSideLane(){

        
        // Each call spawns at most one item, picked at random from this lane's side list.
        if(m_DirecLeft)
        {
            
            // A null or empty list spawns nothing; the first happens when no handled theme was
            // ever applied.
            if (leftSidePrefab != null && leftSidePrefab.Count > 0)
            {
               
                // The list entries are pool keys. Random.Range with ints excludes the upper bound,
                // so every index is valid.
                RoadSideItem leftItem = ObjectPooler.instance.GetPooledGameObject(leftSidePrefab[UnityEngine.Random.Range(0, leftSidePrefab.Count)]).GetComponent<RoadSideItem>();
                // The item is parented to the anchor so it moves with the lane and resetSideLane
                // can find it.
                leftItem.transform.parent = sideItemAnchor.transform;
                leftItem.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            
            if (rightSidePrefab != null && rightSidePrefab.Count > 0)
            {
               
                RoadSideItem itemRight = ObjectPooler.instance.GetPooledGameObject(rightSidePrefab[UnityEngine.Random.Range(0, rightSidePrefab.Count)]).GetComponent<RoadSideItem>();
                itemRight.transform.parent = sideItemAnchor.transform;
                // Right-side items sit at a fixed local offset and turn 180 degrees to face the
                // road from the other side.
                itemRight.transform.localPosition = new Vector3(-11,0, 9.8f);
                itemRight.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }
	}
    /// <summary>
    /// Reset Destroy roadSideItems on SideLane
    /// </summary>
    public void resetSideLane()
    {
        for (int i = 0; i < sideItemAnchor.transform.childCount;i++)
        {
            Transform itemTransform = sideItemAnchor.transform.GetChild(i);
            ObjectPooler.instance.DestroyGameObject(itemTransform.gameObject); ;
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

	public void DestorySelf(){
		// This destroys the lane outright rather than returning it to the pool.
		GameObject.Destroy (gameObject);
	}
}
