/*
 * Sets up a scoring zone that only exists when scoreMode is 3. It is sized from the scoreAreaSize
 * calculation, and its active flag follows whether the object named Player is inside the trigger.
 */
using UnityEngine;

public class scoreAreaScript : MonoBehaviour
{
    public bool active;



    void Start()
    {
        active = false;

        float tileSize = SettingsScript.Instance.GetCalculation("scoreAreaSize");

        // The setting is stored as a boxed float, so it is unboxed as float before the int cast.
        // Destroy takes effect at the end of the frame, so the scaling below still runs.
        if ((int)(float)SettingsScript.Instance.Vars["scoreMode"] != 3)
        {
            Destroy(gameObject);
        }

        // X and Z scale are a tenth of the size, e.g. a size of 20 gives a scale of 2.
        transform.localScale = new Vector3(tileSize / 10, transform.localScale.y, tileSize / 10);
    }

    void Update()
    {

        Debug.Log(active);

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            active = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Player")
        {
            active = false;
        }
    }
}
