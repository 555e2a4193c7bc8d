/*
 * Grows two crossed cylinders from zero height toward endScale and destroys its own object once
 * the linked boulder reaches ground level (y at or below 0).
 */
using UnityEngine;

public class DropIndicatorScript : MonoBehaviour
{
    public GameObject cylinderZ;
    public GameObject cylinderX;
    public GameObject boulder;
    public float endScale = 5;
    public float startScale;
    public float intervalTime;

    // Start is called before the first frame update
    void Start()
    {
        endScale = 5; //max scale
        float startWidth = 0.5f;
        float startHeight = 3f;
        cylinderX.transform.localScale = new Vector3(startWidth, 0f, startHeight);
        cylinderZ.transform.localScale = new Vector3(startWidth, 0f, startHeight);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds (endScale - y) * deltaTime, so the height eases toward 5 without passing
        // it; from 0 at 60 fps the first step is about 0.083.
        cylinderX.transform.localScale += new Vector3(0f, (endScale - cylinderX.transform.localScale.y) *  Time.deltaTime, 0f);
        cylinderZ.transform.localScale += new Vector3(0f, (endScale - cylinderZ.transform.localScale.y) *  Time.deltaTime, 0f);
        if (boulder.transform.position.y <=0) {
            Destroy(this.gameObject);
        }
    }
}
