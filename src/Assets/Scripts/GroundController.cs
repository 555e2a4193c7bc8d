/*
 * Builds the play floor from settings and scores rounds of tile touching. Start first sinks the
 * alternate floor to y -20. In groundMode 0 it then lays a numTiles by numTiles grid of tile
 * clones, centred on the origin and parented to this object; in mode 1 it raises the alternate
 * floor to the origin instead. allTilesTouched adds a point to the score controller, then re-arms
 * or shuts down each child tile and counts the shut ones in touchCount. Update spins the whole
 * floor when groundRotSpeed is non-zero.
 */
using UnityEngine;

public class GroundController : MonoBehaviour
{
    public GameObject tileGround;
    public GameObject sideHoleGround;
    public GameObject player;
    public GameObject scoreController;

    public int xsize;
    public int zsize;
    public float worldSize = 20f;
    public int tileSize;

    public int touchCount;
    public float groundRotSpeed;
    public int numTiles;

    public int groundMode;
    public float respawnProb;

    void Start()
    {

        // Load setting from persistent object
        numTiles = (int) (float) SettingsScript.Instance.Vars["numberOfTiles"];
        groundRotSpeed = (float) SettingsScript.Instance.Vars["groundRotSpeed"];
        tileSize = (int) (float) SettingsScript.Instance.Vars["tileSize"];
        groundMode = (int) (float) SettingsScript.Instance.Vars["groundMode"];
        worldSize = (float) SettingsScript.Instance.Vars["worldSize"];
        respawnProb = (float) SettingsScript.Instance.Vars["groundRespawnProb"];


        touchCount = 0;

        // worldSize 20 with tileSize 4 gives 6.
        xsize = (int) Mathf.Floor((worldSize/tileSize)+1);
        zsize = xsize;

        sideHoleGround.transform.position = new Vector3(0,-20,0);
        if (groundMode == 0) {
            // Load from setting 
                int startX = tileSize*(numTiles-1)/2;
                int startZ = tileSize*(numTiles-1)/2;

                for (int x=0; x < numTiles; x++) {
                    for (int z=0; z < numTiles; z++) {
                        GameObject clone;

                        clone = Instantiate(tileGround);
                        clone.transform.parent = this.transform;
                        clone.transform.localScale = new Vector3(tileSize, 1, tileSize);

                        clone.transform.position = new Vector3(-startX + (x*tileSize),0,-startZ + (z*tileSize));
                    }
                }
        } else if (groundMode == 1){
            sideHoleGround.transform.position = new Vector3(0,0,0);
        }

        


    }

    void Update()
    {
        if (groundRotSpeed != 0) this.transform.Rotate(Vector3.up * groundRotSpeed * Time.deltaTime);
    }

    public void allTilesTouched() {
    
        float prob = respawnProb;

        scoreController.GetComponent<ScoreController>().rawScore += 1;
        // touchCount starts over here and then counts the tiles shut down in this pass.
        touchCount = 0;
        float distanceToFind = tileSize * 1.1f;

        

        // respawn ground and hazards
        for(int i=0; i < transform.childCount;i++) {
            // Each child of this object must have the tile, carrying tileGroundScript, as its
            // first child.
            GameObject tile = transform.GetChild(i).GetChild(0).gameObject;

            float dist = Vector2.Distance(new Vector2(player.transform.position.x,player.transform.position.z), new Vector2(tile.transform.position.x,tile.transform.position.z));

            // A tile is re-armed with a chance of about respawnProb, or whenever its x-z distance
            // to the player is under 1.1 tile widths; tileSize 4 keeps every tile within 4.4.
            if (Random.value > 1 - prob || dist < distanceToFind) {
                tile.GetComponent<tileGroundScript>().ResetPlayerTouch();
            } else {
                touchCount += 1;
                tile.GetComponent<tileGroundScript>().ShutdownTile();
            }
        }
    }

}
