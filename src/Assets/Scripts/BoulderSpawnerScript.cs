/*
 * Drops a cluster of boulders at a random spot inside the middle of a square world. Timing,
 * cluster size, scatter and an on/off switch are read from the shared settings store at start.
 * Update counts a timer down each frame and restarts it the moment it expires, before the enabled
 * check, so the interval keeps running even while spawning is off.
 */
using UnityEngine;

public class BoulderSpawnerScript : MonoBehaviour
{
    public GameObject boulder;
    public GameObject dropIndicator;
    public float currentTime;


    public float worldSize;
    public float spawnTimer;
    public int numPerCluster;
    public float offset;
    public bool enabled;

    // Start is called before the first frame update
    void Start()
    {
        worldSize = SettingsScript.Instance.GetCalculation("worldSize");
        spawnTimer = (float) SettingsScript.Instance.Vars["growBombTimer"];
        // Vars holds boxed values, and unboxing needs the exact stored type, so the value is
        // unboxed as float first and then truncated to int.
        numPerCluster = (int) (float) SettingsScript.Instance.Vars["growBombNumPerCluster"];
        offset = (float) SettingsScript.Instance.Vars["growBombOffset"];
        enabled  = (bool) SettingsScript.Instance.Vars["enableGrowBomb"];
        currentTime = spawnTimer;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;

        if (currentTime <= 0) {
            currentTime = spawnTimer;

            if (enabled) {
                float xval;
                float yval;

                float dist = 0.8f;

                // With dist 0.8 the spawn square covers the middle 80% of the world: worldSize 20
                // gives min -8 and max 8 on both axes.
                float max = worldSize/2 * dist;
                float min = -1 * worldSize/2 * dist; // square so can be same val

                //random intial point
                xval = UnityEngine.Random.Range(min, max);
                yval = UnityEngine.Random.Range(min, max);

                // Because of <= this runs numPerCluster + 1 times (3 gives 4 boulders); each is
                // jittered by up to offset on x and z, clamped back into the square, and placed 15
                // to 30 units up.
                for (int t=0; t<= numPerCluster; t++){
                    GameObject i; 
                    i = Instantiate(boulder);
                    i.transform.position = new Vector3(Mathf.Clamp(xval+Random.Range(-1 * offset,offset), min,max), Random.Range(15f,30f), Mathf.Clamp(yval+Random.Range(-1 * offset,offset), min,max));
                }
                
            }
            
        }
    }
}
