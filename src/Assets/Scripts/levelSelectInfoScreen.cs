/*
 * Makes a panel trail the main camera. UpdatePos eases the panel toward a point targetDist in
 * front of the camera while holding it at the player's height, and Update eases its yaw and roll
 * toward the camera's. Both use 0.2 × deltaTime × 60, which closes about 20% of the gap per frame
 * at 60 fps.
 */
using UnityEngine;
using TMPro;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
 
public class levelSelectInfoScreen : MonoBehaviour
{
 
    public GameObject pivot;
    public float targetDist;
    public float close = 60f;
    public float far = 30f;
    public GameObject playerObj;
    public int index;
    // Use this for initialization
    void Start()
    {
        this.targetDist = 60f;
    }
 
    public void UpdatePos()
    {
        transform.position += ((Camera.main.transform.position + (Camera.main.transform.forward * targetDist)) - transform.position) * 0.2f * Time.deltaTime * 60;
        transform.position = new Vector3(transform.position.x, playerObj.transform.position.y, transform.position.z);
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 angles = transform.eulerAngles;
        // DeltaAngle takes the shortest way round, so going from 350 to 10 degrees turns 20
        // degrees forward rather than 340 degrees back.
        angles.y += Mathf.DeltaAngle(angles.y, Camera.main.transform.eulerAngles.y) * 0.2f * Time.deltaTime * 60;
        angles.z += Mathf.DeltaAngle(angles.z, Camera.main.transform.eulerAngles.z) * 0.2f * Time.deltaTime * 60;
        transform.eulerAngles = angles;
    }
}
