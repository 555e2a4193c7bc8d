/*
 * Runs one crusher hazard. Two blocks sit at opposite edges of the world, on a random axis and at
 * a random offset. They swell toward each other until they meet in the middle, then shrink back,
 * and then the object destroys itself. Start reads timings and sizes from the settings, places the
 * blocks and draws warning lines along the strip they will sweep. Update counts currDelay down,
 * eases the blocks' length toward targSize every frame and moves mode from waiting to growing to
 * shrinking as each delay runs out.
 */
using UnityEngine;
 
public class crusherScript : MonoBehaviour
{
 
    public GameObject topCube;
    public GameObject bottomCube;
    public GameObject bottomLasers;
    public GameObject topLasers;
    public float currPos; //distance from center
    public float currDelay; // seconds
 
    public float worldSize;
    public float delay1; //seconds
    public float delay2; //seconds
    public float delay3; //seconds
 
    public float targSize;
    public float growScale; //scale in seconds
 
    public int mode = 0; //modes are:
    public int axis = 0; //0 for x, 1 for z
    public float width;
    public GameObject laserWhite;
 
    private LineRenderer lineWhite;
    //0 for before growing, 1 for growing, 2 for shrinking
    // Use this for initialization
    void Start()
    {
        worldSize = SettingsScript.Instance.GetCalculation("worldSize");
        delay1 = (float)SettingsScript.Instance.Vars["crusherDelay1"];
        delay2 = (float)SettingsScript.Instance.Vars["crusherDelay2"];
        delay3 = (float)SettingsScript.Instance.Vars["crusherDelay3"];
 
        width = (float)SettingsScript.Instance.Vars["crusherWidth"];
        this.growScale = (float)SettingsScript.Instance.Vars["crusherSpeedScale"];
        this.mode = 0;
        this.axis = Random.value > 0.5f ? 1 : 0;
        // Keeps the strip inside the inner 80% of the world. For example, worldSize 50 gives an
        // offset between -20 and 20.
        this.currPos = Random.Range(worldSize/2 * -0.8f, worldSize/2 * 0.8f);
 
        this.currDelay = delay1;
        targSize = 1f;
 
        // With axis 1 the strip is offset along x and the blocks sit at plus or minus worldSize/2
        // on z, so they close along z; axis 0 swaps the roles of x and z.
        if (axis == 1)
        {
            transform.position = new Vector3(currPos, 1, 0);
            topCube.transform.localPosition = new Vector3(0, 0, worldSize/2);
            bottomCube.transform.localPosition = new Vector3(0, 0, -worldSize/2);
            topCube.transform.localScale = new Vector3(width, 10, 1);
            bottomCube.transform.localScale = new Vector3(width, 10, 1);
 
            // Each line joins the two block centres, shifted by half the block width to one side,
            // so it traces one long edge of the strip. Every line removes itself after 10 seconds.
            Vector3 top = topCube.transform.localPosition;
            Vector3 bottom = bottomCube.transform.localPosition;
            //white laser
            this.StartLaser(topLasers, top - new Vector3(topCube.transform.localScale.x / 2, 0, 0), bottom - new Vector3(topCube.transform.localScale.x / 2, 0, 0),
                Color.white, 10f);
            this.StartLaser(topLasers, top + new Vector3(topCube.transform.localScale.x / 2, 0, 0), bottom + new Vector3(topCube.transform.localScale.x / 2, 0, 0),
                Color.white, 10f);
 
            // The same two edges are drawn in red under bottomLasers. This script never moves
            // bottomLasers, so these lines stay in place while the white copies descend.
            this.StartLaser(bottomLasers, top - new Vector3(topCube.transform.localScale.x / 2, 0, 0), bottom - new Vector3(topCube.transform.localScale.x / 2, 0, 0),
                Color.red, 10f);
            this.StartLaser(bottomLasers, top + new Vector3(topCube.transform.localScale.x / 2, 0, 0), bottom + new Vector3(topCube.transform.localScale.x / 2, 0, 0),
                Color.red, 10f);
        }
        else
        {
            transform.position = new Vector3(0, 3, currPos);
            topCube.transform.localPosition = new Vector3(worldSize / 2, 0, 0);
            bottomCube.transform.localPosition = new Vector3(-worldSize / 2, 0, 0);
            topCube.transform.localScale = new Vector3(1, 10, width);
            bottomCube.transform.localScale = new Vector3(1, 10, width);
 
            Vector3 top = topCube.transform.localPosition;
            Vector3 bottom = bottomCube.transform.localPosition;
 
            this.StartLaser(topLasers, top - new Vector3(0,0,topCube.transform.localScale.z / 2), bottom - new Vector3(0, 0, topCube.transform.localScale.z / 2),
                Color.white, 10f);
            this.StartLaser(topLasers, top + new Vector3(0, 0, topCube.transform.localScale.z / 2), bottom + new Vector3(0, 0, topCube.transform.localScale.z / 2),
                Color.white, 10f);
 
            this.StartLaser(bottomLasers, top - new Vector3(0, 0, topCube.transform.localScale.z / 2), bottom - new Vector3(0, 0, topCube.transform.localScale.z / 2),
                Color.red, 10f);
            this.StartLaser(bottomLasers, top + new Vector3(0, 0, topCube.transform.localScale.z / 2), bottom + new Vector3(0, 0, topCube.transform.localScale.z / 2),
                Color.red, 10f);
        }
        // Raises the white lines to the blocks' top face, which is half of their height of 10.
        topLasers.transform.position += new Vector3(0, topCube.transform.localScale.y/2, 0);
    }
 
    // Update is called once per frame
    void Update()
    {
        this.currDelay -= Time.deltaTime;
        // During the first delay this slides the white lines from the top face down to the blocks'
        // centre height. With delay1 4, after 2 seconds they sit at 5 - 0.5 × 5 = 2.5. It keeps
        // using delay1 after currDelay is reset for later modes.
        topLasers.transform.localPosition = new Vector3(0, topCube.transform.localScale.y / 2 - (delay1 - currDelay)/delay1 * (topCube.transform.localScale.y/2), 0);
        if (axis == 1)
        {
            // Each frame closes a fraction growScale × deltaTime × 60 of the gap to targSize. With
            // growScale 0.1 at 60 fps that is 10% of the remaining gap per frame, so the length
            // approaches the target but never exactly reaches it.
            this.topCube.transform.localScale += new Vector3(0, 0, (targSize - topCube.transform.localScale.z) * growScale * Time.deltaTime * 60);
            this.bottomCube.transform.localScale += new Vector3(0, 0, (targSize - bottomCube.transform.localScale.z) * growScale * Time.deltaTime * 60);
 
        } else
        {
            this.topCube.transform.localScale += new Vector3((targSize - topCube.transform.localScale.x) * growScale * Time.deltaTime * 60, 0, 0);
            this.bottomCube.transform.localScale += new Vector3((targSize - bottomCube.transform.localScale.x) * growScale * Time.deltaTime * 60, 0, 0);
        }
        if (currDelay <= 0)
        {
            if (mode == 0)
            {
                this.mode = 1;
                this.currDelay = this.delay2;
                Debug.Log("GROW");
                // The blocks are centred at plus or minus worldSize/2, so a length of worldSize
                // brings each one's inner face to the middle.
                targSize = worldSize;
            } else if (mode == 1)
            {
                this.targSize = 1;
                this.currDelay = this.delay3;
                this.mode = 2;
            } else if (mode == 2)
            {
                Destroy(this.gameObject);
            }
        }
 
    }
 
    /// <summary>
    /// Builds a child GameObject holding a two-point LineRenderer and schedules its destruction
    /// after duration seconds. With world space off, the points are relative to the child, which
    /// sits at the parent's origin, so moving parentObj carries the line along.
    /// </summary>
    void StartLaser(GameObject parentObj, Vector3 start, Vector3 end, Color color, float duration = 0.2f)
    {
        float startWidth = 0.2f;
        GameObject myLine = new GameObject();
        myLine.transform.parent = parentObj.transform;
        myLine.transform.localPosition = new Vector3(0, 0, 0);
        myLine.AddComponent<LineRenderer>();
        LineRenderer lr = myLine.GetComponent<LineRenderer>();
        lr.material = new Material(Shader.Find("Particles/Standard Surface"));
        lr.useWorldSpace = false;
        lr.SetColors(color, color);
        lr.SetWidth(startWidth, startWidth);
        lr.SetPosition(0, start);
        lr.SetPosition(1, end);
        GameObject.Destroy(myLine, duration);
    }
}
