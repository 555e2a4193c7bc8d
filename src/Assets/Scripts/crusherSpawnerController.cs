/*
 * Spawns a new crusher instance every crusherTimer seconds. Update counts the timer down and
 * resets it on each expiry, and a spawn happens only when enableCrusher was true at Start.
 */
using UnityEngine;
 
public class crusherSpawnerController : MonoBehaviour
{
 
    public GameObject crusher;
    public float spawnTime; //seconds
    public float currentTime;
    public float worldSize;
    public bool enabled;
    // Use this for initialization
    void Start()
    {
        this.worldSize = SettingsScript.Instance.GetCalculation("worldSize");
        this.enabled = (bool)SettingsScript.Instance.Vars["enableCrusher"];
        spawnTime = (float)SettingsScript.Instance.Vars["crusherTimer"];
        currentTime = spawnTime;
    }
 
    // Update is called once per frame
    void Update()
    {
        this.currentTime -= Time.deltaTime;
        if (this.currentTime <= 0)
        {
            // The timer restarts before the enabled check, so the countdown keeps cycling even
            // while spawning is disabled.
            this.currentTime = spawnTime;
            if (this.enabled)
            {
                float maxPos = worldSize / 2 * 0.8f;
                float minPos = worldSize / 2 * -0.8f;
                Random.Range(minPos, maxPos);
                Random.Range(minPos, maxPos);
                Instantiate(crusher);
            }
        }
    }
}
