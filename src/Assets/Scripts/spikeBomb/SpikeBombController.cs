/*
 * On a repeating countdown of spikeBombTimer seconds, places a spike bomb at a random x and z
 * within the inner 80% of the world. When pickups are on, it also places a score orb next to the
 * bomb and hands it to the bomb, which destroys it when it rises.
 */
using UnityEngine;

public class SpikeBombController : MonoBehaviour
{
    public GameObject spikeBomb;
    public GameObject scoreOrb;
    public float spawnTime;
    public float currentTime;
    float worldSize;
    public bool enabled;
    public bool orbPickup;

    void Start()
    {
        spawnTime = 1000;
        enabled = (bool)SettingsScript.Instance.Vars["enableSpikeBomb"];
        spawnTime = (float)SettingsScript.Instance.Vars["spikeBombTimer"];
        worldSize = SettingsScript.Instance.GetCalculation("worldSize");
        orbPickup = (bool)SettingsScript.Instance.Vars["pickupsSpikeBomb"];
        currentTime = spawnTime;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;
        // The countdown restarts even when spawning is disabled.
        if (currentTime <= 0)
        {
            currentTime = spawnTime;
            if (enabled)
            {
                float halfWorldSize = worldSize/2;

                GameObject newSpikeBomb = Object.Instantiate(spikeBomb);
                // worldSize 20 gives halfWorldSize 10, so x and z each fall between -8 and 8;
                // randY is used as the z coordinate.
                float randX = Random.Range(halfWorldSize * -0.8f, halfWorldSize * 0.8f);
                float randY = Random.Range(halfWorldSize * -0.8f, halfWorldSize * 0.8f);
                newSpikeBomb.transform.position = new Vector3(randX, 0, randY);

                if (orbPickup)
                {
                    GameObject newOrb = Object.Instantiate(scoreOrb);
                    // Each axis gets an offset of 2 to 3.5 units with a random sign, so the orb is
                    // always at least 2 units from the bomb on both x and z.
                    newOrb.transform.position = new Vector3(randX + Random.Range(2f,3.5f) * (Random.value < 0.5 ? 1 : -1), 0.5f, randY + Random.Range(2f,3.5f) * (Random.value < 0.5 ? 1 : -1));;
                    newSpikeBomb.GetComponent<SpikeBombScript>().orb = newOrb;
                }
                

                
            }
           
            
        }
    }
}
