using UnityEngine;

public class GroundScript : MonoBehaviour
{
    public float worldSize;
    public float groundRotSpeed;

    // Start is called before the first frame update
    void Start()
    {
        groundRotSpeed = (float) SettingsScript.Instance.Vars["groundRotSpeed"];
        worldSize = (float) SettingsScript.Instance.Vars["worldSize"];
        // Scales the base footprint by worldSize / 20. For example, worldSize 40 doubles it to
        // 28.28.
        transform.localScale = new Vector3(14.14f,0.2f,14.14f) * (worldSize/20f);
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(Vector3.up * groundRotSpeed * Time.deltaTime);
    }
}
