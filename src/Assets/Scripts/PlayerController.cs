/*
 * Drives the player each frame: it checks for crush and fall losses, handles the reload and menu
 * keys, previews and performs a teleport on F, and spawns a projectile on E. It then builds a
 * velocity from forward input, jumps and gravity and passes it to the CharacterController. Jumps
 * are counted: status becomes 1 on a jump and 2 once grounded, and while it is 2 one jump is
 * regained every jumpDelay seconds, up to maxNumJumps. A loss copies the ScoreController's
 * rawScore into the shared settings, freezes time and starts the camera's PauseCamera coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed;
    public float jumpForce;
    public float teleDistance;
    public float scrollScale;
    public float jumpDelay;
    public float currJumpDelay;
    public int maxNumJumps;
    public int currNumJumps;
    //status 1 - initiated jump
    //status 2 - free
    public int status = 1;
    int top = 0;
    int bottom = 0;
    int left = 0;
    int right = 0;
    public CharacterController controller;
    private Vector3 moveDirection = new Vector3();
    public float gravityScale;
    public GameObject sensorPosX;
    public GameObject sensorNegX;
    public GameObject sensorPosZ;
    public GameObject sensorNegZ;
    public GameObject projectile;
    public GameObject projectileContainer;
    public GameObject orbHolder;
    public GameObject hoverCube;
    public GameObject camera;
    public float scroll = 0;
    public bool enableTele;
    public bool enableScroll;
    public bool jumpInAir;
    public GameObject scoreController;

    List<GameObject> currentCollisions = new List<GameObject>();

    public bool crabWalk;

    // Start is called before the first frame update
    void Start()
    {
        crabWalk = true;
        // Settings hold boxed floats, and unboxing must name the exact stored type, so integer
        // settings are read as float first and then converted.
        maxNumJumps = (int)(float)SettingsScript.Instance.Vars["playerMaxNumJumps"];
        moveSpeed = (float)SettingsScript.Instance.Vars["playerMoveSpeed"] ;
        jumpForce = (float)SettingsScript.Instance.Vars["playerJumpSpeed"];
        teleDistance = (float)SettingsScript.Instance.Vars["playerTeleportDistance"];
        scrollScale = (float)SettingsScript.Instance.Vars["playerTeleportScrollScale"];
        jumpDelay = (float)SettingsScript.Instance.Vars["playerJumpChargeTime"];
        enableTele = (bool)SettingsScript.Instance.Vars["playerTeleport"];
        enableScroll = (bool)SettingsScript.Instance.Vars["playerTeleportScroll"];
        jumpInAir = (bool)SettingsScript.Instance.Vars["playerJumpInAir"];
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The player counts as crushed when the two sensors on opposite sides of one axis, x or z,
        // both touch Crushable objects at the same time.
        if((bool)SettingsScript.Instance.Vars["collisionsToggle"])
        {
            if (sensorPosX.GetComponent<PlayerSensorScript>().hit && sensorNegX.GetComponent<PlayerSensorScript>().hit)
            {
                Debug.LogFormat("LOSE COLLISION");
                playerLost();
            }
            if (sensorPosZ.GetComponent<PlayerSensorScript>().hit && sensorNegZ.GetComponent<PlayerSensorScript>().hit)
            {
                Debug.LogFormat("LOSE COLLISION");
                playerLost();
            }
        }

        
        

        if(transform.position.y < -8.0f)
        {
            playerLost();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("sss");
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            scroll = 0;

        }

        if(Input.GetKey(KeyCode.F) && enableTele)
        {
            if (enableScroll)
            {
                scroll += Input.GetAxis("Mouse ScrollWheel");
            }
            
            // The preview target is teleDistance ahead plus scroll * scrollScale to the right, so
            // teleDistance 5, scroll 0.2 and scrollScale 10 put the cube 5 ahead and 2 to the
            // right.
            hoverCube.transform.position = transform.position + (transform.forward * teleDistance + transform.right * scroll * scrollScale);

            hoverCube.GetComponent<MeshRenderer>().enabled = true;
            hoverCube.transform.rotation = UnityEngine.Random.rotation; ;

        }
        else
        {
            hoverCube.GetComponent<MeshRenderer>().enabled = false;
        }

        if (Input.GetKeyUp(KeyCode.F) && enableTele)
        {
            Debug.Log("dash");
            Debug.Log(transform.position);
            // An enabled CharacterController can overwrite a direct transform change, so it is
            // switched off around the teleport move.
            controller.enabled = false;
            
            controller.transform.position = controller.transform.position + (transform.forward * teleDistance + transform.right * scroll * scrollScale);

            controller.enabled = true;
        }


        if (Input.GetKeyDown(KeyCode.O))
        {
            SceneManager.LoadScene("menu");
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            GameObject newProj = Object.Instantiate(projectile);
            newProj.transform.parent = projectileContainer.transform;
            newProj.transform.position = transform.position + new Vector3(0,1,0);
        }

        // The recharge timer runs down first; once it reaches zero, and only if the player has
        // landed since the last jump, one jump is returned and the timer restarts.
        if (currJumpDelay > 0.0f)
        {
            currJumpDelay -= Time.deltaTime;
        }
        else if (status == 2 && currNumJumps < maxNumJumps)
        {
            currNumJumps++;
            currJumpDelay = jumpDelay;
        }

        float yStore = moveDirection.y;
        moveDirection = (transform.forward * Input.GetAxis("Vertical"));
        // Normalizing drops the input's magnitude and keeps only its sign, so any nonzero Vertical
        // axis moves at full moveSpeed, while zero input stays zero.
        moveDirection = moveDirection.normalized * moveSpeed;
        moveDirection.y = yStore;
        if (controller.isGrounded)
        {
            if (status == 1)
            {
                status = 2;
            }
            moveDirection.y = 0.0f;
            
            
            // With jumpInAir off, jumps are accepted only on the ground; with it on, the block
            // below accepts them anywhere.
            if (!jumpInAir && Input.GetButtonDown("Jump") && currNumJumps > 0)
            {
                status = 1;
                currNumJumps--;
                moveDirection.y = jumpForce;
            }
        }

        if (jumpInAir && Input.GetButtonDown("Jump") && currNumJumps > 0)
        {
            status = 1;
            currNumJumps--;
            moveDirection.y = jumpForce;
        }

            // Gravity is scaled 13 times, so with Physics.gravity.y at -9.81 about -127.5 is added
            // to the vertical speed per second.
            moveDirection.y = moveDirection.y + (Physics.gravity.y * 13f * Time.deltaTime);


        controller.Move(moveDirection * Time.deltaTime);


        if (transform.position.y < -20.0f)
        {
            transform.position = new Vector3(0, 20, 0);
        }
    }

    public void playerLost()
    {
        SettingsScript.Instance.Vars["finalScore"] = scoreController.GetComponent<ScoreController>().rawScore;
        // With timeScale at zero, Time.deltaTime is zero, which stops the timers and movement here
        // that scale by it.
        Time.timeScale = 0;
        StartCoroutine(camera.GetComponent<CameraController>().PauseCamera());
    }

    
}
