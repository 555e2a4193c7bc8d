/*
 * Places an obstacle on one side of the square from -10 to 10, facing the centre, then moves it
 * across and upward until it leaves that square.
 */
using UnityEngine;

public class RisingObstacleScript : MonoBehaviour
{
    public float moveSpeed;
    public int mode;

    // Start is called before the first frame update
    void Start()
    {
        float yPos = -9f;
        Debug.Log(mode);
        // Mode 0 starts at z = -10 heading +z, 1 at x = 10 heading -x, 2 at z = 10 heading -z, and
        // 3 at x = -10 heading +x; any other value keeps the spawned pose.
        switch (mode)
        {
            case 0:
                transform.position = new Vector3(0,yPos,-10);
                break;
            case 1:
                transform.Rotate(0, -90, 0);
                transform.position = new Vector3(10, yPos, 0);
                break;
            case 2:
                transform.Rotate(0, -180, 0);
                transform.position = new Vector3(0, yPos, 10);
                break;
            case 3:
                transform.Rotate(0, 90, 0);
                transform.position = new Vector3(-10, yPos, 0);
                break;
            default:
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 prevPos = transform.position;
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        // Translate works in local space and the obstacle climbs at half its forward speed:
        // moveSpeed 2 crosses 20 units in 10 seconds while rising 10.
        transform.Translate(Vector3.up * Time.deltaTime * moveSpeed / 2);
        if (prevPos.x > 10 || prevPos.x < -10 || prevPos.z > 10 || prevPos.z < -10)
        {
            
            Destroy(gameObject);
        }
    }
}
