/*
 * Moves one wall obstacle across the square play area, starting from the edge chosen by mode (0
 * from minus z, 1 from minus x, 2 from plus z, 3 from plus x), and carries a player standing on
 * it. Start reads the settings, rotates and places the pivot on its starting edge, and builds a
 * child cube (the slab) plus a trigger BoxCollider on the pivot. The slab starts with zero
 * thickness. Each Update moves the pivot forward and up, grows the slab while it enters, leaves it
 * full size while crossing, and shrinks it against the far edge as it leaves. The object destroys
 * itself once the thickness reaches zero.
 */
using UnityEngine;
 
public class holeObstacleScript : MonoBehaviour
{
 
    public float moveSpeed;
    public float riseSpeed;
    public int maxSize = 20;
    public int mode = 0;
 
    public float holeSize;
    public float worldSize;
    public float thickness;
    public float height;
    public GameObject obstacle;
    public Material obstacleMaterialPush;
    public Material obstacleMaterialKill;
    public Material obstacleMaterialNoColl;
    public BoxCollider obsCollider;
    public GameObject playerHolder;
    public float grip;
    //int mode 0 means push, 1 means kill
    public int wallMode;
    public bool killing;
 
    public float weightScale;
    // Use this for initialization
    void Start()
    {
        this.holeSize = (float)SettingsScript.Instance.Vars["basicWallsHoleSize"];
        this.worldSize = SettingsScript.Instance.GetCalculation("basicWallsArea");
        this.thickness = (float)SettingsScript.Instance.Vars["basicWallsWidth"];
        this.height = (float)SettingsScript.Instance.Vars["basicWallsHeight"];
        this.moveSpeed = (float)SettingsScript.Instance.Vars["basicWallsMoveSpeed"];
        this.riseSpeed = (float)SettingsScript.Instance.Vars["basicWallsRiseSpeed"];
        this.grip = (float)SettingsScript.Instance.Vars["basicWallsGrip"];
        this.wallMode = (int)(float)SettingsScript.Instance.Vars["basicWallsMode"];
        // The setting is truncated to a whole number before being stored, so 1.5 becomes 1.
        this.weightScale = (int)(float)SettingsScript.Instance.Vars["basicWallsWeightSpeed"];
 
        float playerY = 0.9f; //distance from bottom of player to top of big wall
        switch (mode) 
        {
            case 0:
                this.transform.position = new Vector3(0f, playerY, -worldSize / 2);
                break;
            case 1:
                // Each rotation turns local forward toward the opposite edge, so the Translate in
                // Update always carries the wall across the area.
                this.transform.Rotate(0f, 90f, 0f);
                this.transform.position = new Vector3(-worldSize / 2, playerY, 0);
                break;
            case 2:
                this.transform.Rotate(0f, -180f, 0f);
                this.transform.position = new Vector3(0f, playerY, worldSize / 2);
                break;
            case 3:
                this.transform.Rotate(0f, -90f, 0f);
                this.transform.position = new Vector3(worldSize / 2, playerY, 0f);
                break;
 
        }
 
        //drift away obstacle stuff
        obstacle = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // In kill mode the cube loses its solid collider, so the player can only be caught by the
        // trigger, not pushed.
        if (wallMode == 1) Destroy(obstacle.GetComponent<BoxCollider>());
        obstacle.transform.parent = this.transform;
        if (wallMode == 0) this.obstacle.GetComponent<MeshRenderer>().sharedMaterial = obstacleMaterialPush;
        else if (wallMode == 1) this.obstacle.GetComponent<MeshRenderer>().sharedMaterial = obstacleMaterialKill;
        else this.obstacle.GetComponent<MeshRenderer>().sharedMaterial = obstacleMaterialNoColl;
 
        obstacle.transform.localPosition = new Vector3(0, 0, 0);
        obsCollider = gameObject.AddComponent<BoxCollider>();
        obsCollider.center = new Vector3(0, 0.1f, 0);
        obsCollider.isTrigger = true;
 
        float posDiff;
        if (mode == 0 || mode == 2)
        {
            posDiff = this.transform.position.z;
        }
        else {
            posDiff = this.transform.position.x;
        }
        // At the starting edge the pivot sits exactly at plus or minus worldSize/2, so this
        // evaluates to 0 and the slab begins with no thickness.
        float thickDiff = Mathf.Clamp(Mathf.Abs(Mathf.Abs(posDiff) - worldSize / 2), 0, thickness);
        float zDiff = -(thickDiff / 2);
 
        if (mode == 2 || mode == 3) zDiff *= -1;
 
        if (mode == 0 || mode == 2)
        {
            obstacle.transform.localScale = new Vector3(worldSize, height, thickDiff);
            obstacle.transform.localPosition = new Vector3(0, 0, zDiff);
 
        }
        else
        {
            obstacle.transform.localScale = new Vector3(thickDiff, height, worldSize);
            obstacle.transform.localPosition = new Vector3(zDiff, 0, 0);
        }
 
    }
 
    // Update is called once per frame
    void Update()
    {
        // Translate works in the pivot's local space, so the rotation set in Start picks the
        // direction of travel.
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        transform.Translate(Vector3.up * Time.deltaTime * riseSpeed);
        float zPos;
        float zPos2;
        if (mode == 0 || mode == 2)
        {
            zPos = transform.position.z;
            zPos2 = transform.position.z + worldSize / 2;
            // The trigger collider copies the slab's size and centre every frame and is lifted 0.1
            // so it can reach whatever stands on top.
            obsCollider.size = obstacle.transform.localScale;
            obsCollider.center = obstacle.transform.localPosition;
 
        } else
        {
            zPos = transform.position.x;
            zPos2 = transform.position.x + worldSize / 2;
            obsCollider.size = new Vector3(obstacle.transform.localScale.z, obstacle.transform.localScale.y, obstacle.transform.localScale.x);
            obsCollider.center = obstacle.transform.localPosition;
        }
 
        obsCollider.center += new Vector3(0, 0.1f, 0);
        if (mode == 2 || mode == 3)
        {
            // For modes 2 and 3 this turns zPos2 into the distance from the plus edge, so in every
            // mode zPos2 measures how far the wall has travelled from its starting edge.
            zPos2 = worldSize - zPos2;
        }
        if (zPos2 < thickness)
        {
            // While the wall is entering, the thickness equals the distance travelled, up to
            // thickness. The slab's centre is offset backward by half of it, so the slab trails
            // the pivot.
            float thick = Mathf.Clamp(Mathf.Abs(Mathf.Abs(zPos) - worldSize/2), 0, thickness);
            float zDiff = -(thick/2);
            if (mode == 0 || mode == 2)
            {
                obstacle.transform.localPosition = new Vector3(obstacle.transform.localPosition.x, obstacle.transform.localPosition.y, zDiff);
                obstacle.transform.localScale = new Vector3(worldSize, height, thick);
            } else
            {
                obstacle.transform.localPosition = new Vector3(obstacle.transform.localPosition.x, obstacle.transform.localPosition.y, zDiff);
                obstacle.transform.localScale = new Vector3(thick, height, worldSize);
            }
 
        } else if (zPos2 > worldSize)
        { //if distance starts moving inwards again make smaller
            // Once the wall has passed the far edge, the slab shrinks by the overshoot and stays
            // pinned against that edge. Example for mode 0 with worldSize 40 and thickness 4: a
            // pivot at z 21 overshoots by 1, giving thick 3 and a centre at 20 - 1.5 = 18.5, so
            // the slab spans 17 to 20.
            float thick = thickness - Mathf.Clamp(Mathf.Abs(Mathf.Abs(zPos) - worldSize / 2), 0, thickness);
            float newdiff = -(thick / 2);
            if (mode == 0 || mode == 2)
            {
                // Inside each branch only one of the two inner tests can match the current mode.
                if (mode == 0 || mode == 1)
                {
                    obstacle.transform.position = new Vector3(obstacle.transform.position.x, obstacle.transform.position.y, worldSize / 2 + newdiff);
                }
                if (mode == 2 || mode == 3)
                {
                    obstacle.transform.position = new Vector3(obstacle.transform.position.x, obstacle.transform.position.y, -worldSize / 2 - newdiff);
                }
                obstacle.transform.localScale = new Vector3(worldSize, height, thick);
            }
            else
            {
                if (mode == 0 || mode == 1)
                {
                    obstacle.transform.position = new Vector3(worldSize/2 + newdiff, obstacle.transform.position.y, obstacle.transform.position.z);
                }
                if (mode == 2 || mode == 3)
                {
                    obstacle.transform.position = new Vector3(-worldSize / 2 - newdiff, obstacle.transform.position.y, obstacle.transform.position.z);
                }
                obstacle.transform.localScale = new Vector3(thick, height, worldSize);
            }
 
            if (thick == 0)
            { //if obstacle back at the start, destroy
                Destroy(this.gameObject);
            }
        }
        else
        {
            // While fully inside the area the wall is lethal in kill mode; nothing shown resets
            // killing to false.
            this.killing = true;
        }
    }
 
    public void OnTriggerStay(Collider col)
    {
        //apply friction and weight down to player
        if (col.name == "sensor bottom")
        {
            // Kill mode ends the game only after the wall has fully entered the area.
            if (this.wallMode == 1 && killing)
            {
                GameObject.Find("/Player").GetComponent<PlayerController>().playerLost();
                
            }
            Debug.Log("STAY");
            Debug.Log(col.gameObject.transform.parent.gameObject.name);
            // Moves the player's CharacterController in the wall's direction of travel at
            // moveSpeed × grip.
            if (mode == 0) col.gameObject.transform.parent.gameObject.GetComponent<CharacterController>().Move(Vector3.forward * this.moveSpeed * grip * Time.deltaTime);
            if (mode == 2) col.gameObject.transform.parent.gameObject.GetComponent<CharacterController>().Move(-Vector3.forward * this.moveSpeed * grip * Time.deltaTime);
            if (mode == 1) col.gameObject.transform.parent.gameObject.GetComponent<CharacterController>().Move(-Vector3.left * this.moveSpeed * grip * Time.deltaTime);
            if (mode == 3) col.gameObject.transform.parent.gameObject.GetComponent<CharacterController>().Move(Vector3.left * this.moveSpeed * grip * Time.deltaTime);
            // The wall also shifts vertically by weightScale per second while the player stays on
            // it.
            transform.Translate(Vector3.up * this.weightScale * Time.deltaTime);
        }
    }
}
