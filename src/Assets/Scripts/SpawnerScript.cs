/*
 * Spawns a wall obstacle every spawnDelay seconds once initialWait has passed. It tags the
 * obstacle and its direct children Crushable so the player's sensors can detect a crush, and picks
 * a side mode that avoids the one two steps from the previous pick.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public GameObject obstacle;
    public GameObject obstacleContainer;
    public float spawnDelay;
    float timeRem;
    public float initialWait = 2f;
    int lastUsedMode;
    public bool enabled;

    // Start is called before the first frame update
    void Start()
    {

        spawnDelay = (float)SettingsScript.Instance.Vars["basicWallsTimer"];
        enabled =  (bool)SettingsScript.Instance.Vars["enableBasicWalls"];

        timeRem = spawnDelay;
    }

    // Update is called once per frame
    void Update()
    {
        initialWait -= Time.deltaTime;
        timeRem -= Time.deltaTime;
        // Both timers run from the start, and timeRem resets only when a spawn fires, so
        // spawnDelay 1 with initialWait 2 spawns at about 2, 3 and 4 seconds; the timer keeps
        // cycling even when spawning is disabled.
        if(timeRem < 0 && initialWait < 0)
        {
            timeRem = spawnDelay;
            Debug.LogFormat("{0} {1}",spawnDelay, SettingsScript.Instance.Vars["basicWallsTimer"]);
            if (enabled)
            {
                spawnObstacle();
            }
                

        }
    }

    void spawnObstacle()
    {
        GameObject newObstacle = Object.Instantiate(obstacle);
        newObstacle.tag = "Crushable";
        newObstacle.transform.parent = obstacleContainer.transform;
        foreach (Transform child in newObstacle.transform)
        {
            child.gameObject.tag = "Crushable";
        }
        int mode = 0;
        // Each list drops (last + 2) mod 4: after 0 it drops 2, after 1 it drops 3, after 2 it
        // drops 0, and after 3 it drops 1. The integer Random.Range excludes its upper bound, so
        // one of three entries is chosen, and lastUsedMode starts at 0.
        switch (lastUsedMode)
        {
            case 0:
                int[] arr1 = { 0, 1, 3 };
                mode = arr1[Random.Range(0, arr1.Length)];
                break;
            case 1:
                int[] arr2 = { 0, 1, 2 };
                mode = arr2[Random.Range(0, arr2.Length)];
                break;
            case 2:
                int[] arr3 = { 1, 2, 3 };
                mode = arr3[Random.Range(0, arr3.Length)];
                break;
            default:
                int[] arr4 = { 0, 2, 3 };
                mode = arr4[Random.Range(0, arr4.Length)];
                break;
        }
        lastUsedMode = mode;
        newObstacle.GetComponent<holeObstacleScript>().mode = mode;
    }
}
