/*
 * Moves a spike bomb through three phases held in mode. In 0 it counts down startDelay while a red
 * laser line shrinks from 20 units above the bomb to its base. In 1 it rises by jumpHeight,
 * removes the lasers and any attached orb, and waits activeDelay. In 2 it sinks until it is
 * destroyed below y = -50.
 */
using UnityEngine;

public class SpikeBombScript : MonoBehaviour
{
    public float startDelay;
    public float activeDelay;
    public float currentDelay;
    public float jumpHeight;
    public float sizeScale;
    public int mode;
    public GameObject spikes1;
    public GameObject spikes2;
    public GameObject laserRed;
    public GameObject laserWhite;

    LineRenderer lineRed;
    LineRenderer lineWhite;
    public float laserHeight;
    public float laserHeightMax;
    public GameObject orb; //orb on top of the object

    // Start is called before the first frame update
    void Start()
    {
        laserHeightMax = 20;
        laserHeight = laserHeightMax;
        

        lineRed = laserRed.GetComponent<LineRenderer>();
        lineWhite = laserWhite.GetComponent<LineRenderer>();

        // The laser first runs from the top height down to 8 above the bomb; the first Update
        // replaces this with the shrinking line.
        Vector3[] posW = new[]
        {
            new Vector3(0,laserHeightMax,0) + transform.position,
            new Vector3(0,laserHeightMax,0) + transform.position,
            new Vector3(0,8,0) + transform.position
        };
        lineRed.positionCount = 3;
        lineRed.SetPositions(posW);
        

        startDelay = (float)SettingsScript.Instance.Vars["spikeBombStartDelay"];
        activeDelay = (float)SettingsScript.Instance.Vars["spikeBombActiveDelay"];
        sizeScale = (float)SettingsScript.Instance.Vars["spikeBombSizeScale"];
        currentDelay = startDelay;
        jumpHeight = 1.5f;
        mode = 0;
        // Only x and z are scaled, so sizeScale widens the footprint without changing the height.
        transform.localScale = new Vector3(sizeScale * transform.localScale.x, transform.localScale.y, sizeScale * transform.localScale.z);
    }

    // Update is called once per frame
    void Update()
    {
        currentDelay -= Time.deltaTime;
        if (mode == 2)
        {
            // Sinks 0.1 units per sixtieth of a second, about 6 units per second at any frame
            // rate.
            transform.position += new Vector3(0,-0.1f,0) * Time.deltaTime * 60;
            if (transform.position.y < -50)
            {
                Destroy(gameObject);
            }

        }
        if (mode == 0)
        {
            // The height falls linearly with elapsed time: with startDelay 3 and 1.5 seconds left
            // it is 20 - 1.5 / 3 * 20 = 10, reaching 0 as the delay runs out.
            laserHeight = laserHeightMax - (startDelay - currentDelay) / startDelay * laserHeightMax;
           
            Vector3[] posW = new[]
            {
                new Vector3(0,laserHeight,0) + transform.position,
                new Vector3(0,laserHeight,0) + transform.position,
                new Vector3(0,0,0) + transform.position
            };
            lineRed.positionCount = 3;
            lineRed.SetPositions(posW);
        }
        if(currentDelay <= 0)
        {
            if (mode == 0)
            {
                transform.position = new Vector3(transform.position.x,transform.position.y + jumpHeight,transform.position.z);
                // The same countdown is reused for the raised phase, now starting from
                // activeDelay.
                currentDelay = activeDelay;
                mode = 1;

                Destroy(lineRed);
                Destroy(lineWhite);

                // Only SpikeBombController sets orb, and only when pickups are enabled, so it is
                // often null.
                if(orb != null)
                {
                    Debug.Log("THIS SPIKE BOMB HAS AN ORB ATTACHED");
                    Destroy(orb);
                }
                
            }
            else if(mode == 1)
            {
                mode = 2;
            }
            
        }
    }

    
    /// <summary>
    /// Sets both lasers to the same three points.
    /// </summary>
    void DrawX(Vector3[] pos){
        lineRed.positionCount = 3;
        lineRed.SetPositions(pos);
        lineWhite.positionCount = 3;
        lineWhite.SetPositions(pos);
    }


}
