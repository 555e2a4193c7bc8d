/*
 * Sizes and places four boundary walls around a square play area whose side comes from the
 * settings: tile size times tile count when groundMode is 0, otherwise worldSize. Start does all
 * the work once. Each wall is centred on one edge and pushed outward by half its thickness, so its
 * inner face lines up with the area's edge. The side length ends up in currentLoaded.
 */
using UnityEngine;
 
public class WallController : MonoBehaviour
{
 
    public GameObject wallTop;
    public GameObject wallBottom;
    public GameObject wallLeft;
    public GameObject wallRight;
 
    public float currentLoaded;
 
    public float yHeight;
    public float wallWidth;
    public float wallHeight;
 
    // Use this for initialization
    void Start()
    {
        currentLoaded = 0;
 
        yHeight = -1;
        wallWidth = 3f;
        wallHeight = 5f;
        float actualSize;
        // The setting is stored boxed as a float, so it is unboxed to float before the int
        // conversion; a direct int cast of the boxed value would throw.
        if ((int)(float)SettingsScript.Instance.Vars["groundMode"] == 0)
        {
            actualSize = (float)SettingsScript.Instance.Vars["tileSize"] * (float)SettingsScript.Instance.Vars["numberOfTiles"];
            Debug.Log("groundmode 0");
        } else
        {
            actualSize = (float)SettingsScript.Instance.Vars["worldSize"];
        }
 
        wallTop.transform.localScale = new Vector3(actualSize, wallHeight, wallWidth);
        wallBottom.transform.localScale = new Vector3(actualSize, wallHeight, wallWidth);
        wallLeft.transform.localScale = new Vector3(wallWidth, wallHeight, actualSize);
        wallRight.transform.localScale = new Vector3(wallWidth, wallHeight, actualSize);
 
        // Example: with actualSize 40 and wallWidth 3, halfWallWidth is 1.5, so the top wall is
        // centred at z 21.5 and its inner face sits at z 20.
        float halfWallWidth = wallTop.transform.localScale.z / 2;
 
        wallTop.transform.position = new Vector3(0, yHeight, actualSize/2 + halfWallWidth);
        wallBottom.transform.position = new Vector3(0, yHeight, -actualSize / 2 - halfWallWidth);
        wallLeft.transform.position = new Vector3(-actualSize/2 - halfWallWidth, yHeight,0);
        wallRight.transform.position = new Vector3(actualSize / 2 + halfWallWidth, yHeight, 0);
 
        this.currentLoaded = actualSize;
    }
    
 
    // Update is called once per frame
    void Update()
    {
       
    }
 
 
 
 
}
