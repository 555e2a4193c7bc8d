/*
 * Drives a bomb that falls under physics and becomes a trigger once it lands. It then waits with a
 * small sphere orbiting it, swells into a wide flat slab, and finally grows into a cube and flies
 * upward until it is removed. Start reads timings and sizes from the settings and adds a
 * SphereCollider and a Rigidbody. Update handles landing, animates the current mode and advances
 * mode whenever currentDelay runs out. Touching the player ends the game only during growing, and
 * only after the bomb has landed.
 */
using UnityEngine;
 
public class growBombScript : MonoBehaviour
{
 
    public float delay1; //seconds
    public float delay2; //seconds
    public float delay3; //seconds
    public float currentDelay;
 
    public float growTarget;
    public float growScale;
    public int mode = 0;
    public float upwardSpeed = 0f;
    //0 for before growing, 1 for growing, 2 for going upward
 
    public SphereCollider sphereCol;
    public Rigidbody rb;
    public MeshCollider meshCol;
    public GameObject smallSphere;
    public int counterOffset;
    // Use this for initialization
    void Start()
    {
        this.delay1 = (float)SettingsScript.Instance.Vars["growBombDelay1"];
        this.delay2 = (float)SettingsScript.Instance.Vars["growBombDelay2"];
        this.delay3 = (float)SettingsScript.Instance.Vars["growBombDelay3"];
 
        this.growTarget = (float)SettingsScript.Instance.Vars["growBombMaxSize"];
        this.growScale = (float)SettingsScript.Instance.Vars["growBombGrowScale"];
 
        this.currentDelay = delay1;
        this.sphereCol = gameObject.AddComponent<SphereCollider>();
        this.rb = gameObject.AddComponent<Rigidbody>();
 
        rb.freezeRotation = true;
 
        // Gives each bomb a random phase so that bombs spawned together do not orbit in step.
        counterOffset = Random.Range(0, 300);
    }
 
    // Update is called once per frame
    void Update()
    {
        this.currentDelay -= Time.deltaTime;
        if (transform.position.y < -0.5f) Destroy(gameObject);
        if (transform.GetComponent<Rigidbody>() != null)
        {
            // The bomb counts as landed once it is no longer falling faster than 0.01 and is below
            // y 5. Its physics parts are then swapped for a convex trigger MeshCollider, which
            // detects overlaps without blocking the player and is what OnTriggerEnter checks for.
            if (transform.GetComponent<Rigidbody>().velocity.y >= -0.01f && transform.position.y < 5f)
            {
                Debug.Log("hit ground");
                Destroy(sphereCol);
                Destroy(transform.GetComponent<Rigidbody>());
                meshCol = this.gameObject.AddComponent<MeshCollider>();
                meshCol.convex = true;
                meshCol.isTrigger = true;
            }
        }
 
        switch (this.mode)
        {
            case 0: //about to grow
                // The orbit radius shrinks linearly from 3.5 to 0 over the first delay; halfway
                // through delay1 it is 1.75. Mathf.Abs on y keeps the small sphere above the
                // centre.
                float currentSize = 3.5f * (currentDelay / delay1);
                smallSphere.transform.localPosition = new Vector3(currentSize * Mathf.Sin((currentDelay + counterOffset) * 3f), Mathf.Abs((currentSize * Mathf.Sin((currentDelay + counterOffset) * 6f))), currentSize * Mathf.Sin((currentDelay +counterOffset)* 9f));
                break;
            case 1: //growing
                // Eases x and z toward growTarget and y toward only 30% of it, giving a wide flat
                // slab. Each frame closes growScale × deltaTime of each gap.
                this.transform.localScale += new Vector3((growTarget - transform.localScale.x) * growScale, (growTarget*0.3f - transform.localScale.y) * growScale, (growTarget*1 - transform.localScale.z) * growScale) * Time.deltaTime;
                upwardSpeed = 0;
                break;
            case 2:
                // The height target becomes the full growTarget here, so the slab rounds out while
                // it rises.
                this.transform.localScale += new Vector3((growTarget - transform.localScale.x) * growScale, (growTarget * 1 - transform.localScale.y) * growScale, (growTarget * 1 - transform.localScale.z) * growScale) * Time.deltaTime;
                this.transform.position += new Vector3(0, upwardSpeed, 0) * Time.deltaTime;
                // The speed rises by 0.4 every frame, so the climb accelerates until reaching y 30
                // removes the bomb.
                upwardSpeed += 0.4f;
                if (transform.position.y >= 30) Destroy(gameObject);
                break;
        }
 
        if (currentDelay <= 0)
        {
            if (mode == 0)
            {
                // Removes the Rigidbody if it is still present, so the bomb stays put while
                // growing even if it never triggered the landing check.
                Destroy(transform.GetComponent<Rigidbody>());
                currentDelay = delay2;
                mode = 1;
            }
            else if (mode == 1)
            {
                currentDelay = delay3;
                mode = 2;
            }
 
        }
 
    }
 
    public void OnTriggerEnter(Collider col)
    {
        // A non-null meshCol means the bomb has landed.
        if (col.name == "Player" && meshCol != null && mode == 1)
        {
            Debug.Log("GROW BOMB COLLIDE");
            GameObject.Find("/Player").GetComponent<PlayerController>().playerLost();
        }
    }
}
