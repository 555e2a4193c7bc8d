/*
 * Moving obstacle. Start places it by mode at z -10 (0), x 10 (1), z 10 (2) or x -10 (3), turned
 * to face across the arena. Update moves it forward at moveSpeed and destroys it once it has left
 * the plus or minus 10 square.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public float moveSpeed;
    public int mode;
    // Start is called before the first frame update
    void Start()
    {
        float yVal = 0.9f;

        Debug.Log(mode);
        

        // Any other mode leaves the obstacle where it was placed, without turning it.
        switch(mode) {
        
            case 0:
                transform.position = new Vector3(0,yVal,-10); //bottom
                break;
            case 1:
                transform.Rotate(0f, -90f, 0f);
                transform.position = new Vector3(10,yVal,0);
                break;
            case 2:                
                transform.Rotate(0f, -180f, 0f);
                transform.position = new Vector3(0,yVal,10);
                break;
            case 3:
                transform.Rotate(0f, 90f, 0f);
                transform.position = new Vector3(-10,yVal,0);
                break;
                
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 prevPos = transform.position;

        // Translate works in local space, so the rotation from Start sets the direction of travel.
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);

        // The position from before this frame's move is checked, so destruction comes one frame
        // after crossing; a fresh obstacle sitting exactly on 10 is not past the edge and
        // survives.
        if(prevPos.x > 10 || prevPos.x < -10 || prevPos.z > 10 || prevPos.z < -10) {
            Destroy(this.gameObject);
        }
    }
}
