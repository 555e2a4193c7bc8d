/*
 * Draws the player's jump charges as stacked square frames around the arena. Start builds one
 * frame per allowed jump, with four bars per frame at rising heights, and stores them in
 * progressBars. Each Update hides every bar and then shows full frames in the complete material
 * for the jumps the player has. Below the maximum, while a recharge is under way, it also shows
 * the next frame scaled by recharge progress in the incomplete material. jumpDelay, currJumpDelay
 * and currNumJumps are read from the player's PlayerController every frame.
 */
using UnityEngine;

public class JumpProgressScript : MonoBehaviour
{

    public float thickness = 0.2f;
    public float boardWidth = 3;
    public float boardGap = 0.55f;
    public float sizeRatio = 0.6f;

    public float yHeightStart = 2;

    public GameObject barBottom;
    public GameObject barTop;
    public GameObject barLeft;
    public GameObject barRight;


    public GameObject player;

    public GameObject progressBarPrefab;

    public Material completeProgressMaterial;
    public Material incompleteProgressMaterial;

    /// <summary>
    /// Flat array of four bars per jump level: index i*4 + k for level i and side k, where 0 is
    /// bottom, 1 top, 2 left and 3 right.
    /// </summary>
    private GameObject[] progressBars;
    public int maxNumJumps;
    public float worldSize;

    void Start()
    {
        maxNumJumps = (int) (float) SettingsScript.Instance.Vars["playerMaxNumJumps"];
        worldSize = SettingsScript.Instance.GetCalculation("worldSize");

        // Sized from the maximum, so currNumJumps must stay within 0 to maxNumJumps for the
        // indexing in Update to hold.
        progressBars = new GameObject[maxNumJumps*4];
        for(int i = 0; i < maxNumJumps; i++) {
            // Each level sits boardGap above the last: the defaults give heights 2, 2.55 and 3.1.
            float ypos = yHeightStart + (i*boardGap);
            // The frame stands 1.5 outside each world edge: worldSize 20 gives dim 23, so the bars
            // sit at plus or minus 11.5.
            float dim = worldSize + 3;

            GameObject barBottom = Instantiate(progressBarPrefab);
            barBottom.transform.position = new Vector3(0,ypos,dim/2);
            // This length of 20 lasts only until the first Update, which zeroes every bar and
            // rescales the visible ones.
            barBottom.transform.localScale = new Vector3(20f,thickness,boardWidth);
            barBottom.name = "barBottom" + (i+1).ToString();
            barBottom.transform.parent = this.transform;
            barBottom.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

            progressBars[i*4] = barBottom;


            GameObject barTop = Instantiate(progressBarPrefab);
            barTop.transform.position = new Vector3(0,ypos,-dim/2);
            barTop.transform.localScale = new Vector3(20f,thickness,boardWidth);
            barTop.name = "barTop" + (i+1).ToString();
            barTop.transform.parent = this.transform;
            barTop.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

            progressBars[i*4 + 1] = barTop;



            GameObject barLeft = Instantiate(progressBarPrefab);
            barLeft.transform.position = new Vector3(dim/2,ypos,0);
            barLeft.transform.localScale = new Vector3(boardWidth,thickness,20f);
            barLeft.name = "barLeft" + (i+1).ToString();
            barLeft.transform.parent = this.transform;
            barLeft.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

            progressBars[i*4 + 2] = barLeft;

            

            GameObject barRight = Instantiate(progressBarPrefab);
            barRight.transform.position = new Vector3(-dim/2,ypos,0);
            barRight.transform.localScale = new Vector3(boardWidth,thickness,20f);
            barRight.name = "barRight" + (i+1).ToString();
            barRight.transform.parent = this.transform;
            barRight.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

            progressBars[i*4 + 3] = barRight;


        }
    }

    // Update is called once per frame
    void Update()
    {
        //turn off progress bars
        for(int j = 0; j < maxNumJumps*4; j++) { progressBars[j].transform.localScale = new Vector3(0,0,0);}

        // Fraction of the recharge done: jumpDelay 2 with currJumpDelay 0.5 gives 0.75; it is 0
        // when currJumpDelay equals jumpDelay.
        float ratio = (player.GetComponent<PlayerController>().jumpDelay - player.GetComponent<PlayerController>().currJumpDelay) / player.GetComponent<PlayerController>().jumpDelay;

        // Declared outside the loop so that afterwards it points at the first level not yet
        // earned, which the overlay below uses.
        int i=0;
        
        // active jumps on
        for(i = 0; i < player.GetComponent<PlayerController>().currNumJumps; i++) {
            // Full bars span a quarter of the world: worldSize 20 gives length 5.
            float battenSize = worldSize /4;

            progressBars[i*4].transform.localScale = new Vector3(battenSize,thickness,boardWidth);
            progressBars[i*4 + 1].transform.localScale = new Vector3(battenSize,thickness,boardWidth);
            progressBars[i*4 + 2].transform.localScale = new Vector3((boardWidth),thickness,battenSize);
            progressBars[i*4 + 3].transform.localScale = new Vector3((boardWidth),thickness,battenSize);

            progressBars[i*4].GetComponent<MeshRenderer>().material  = completeProgressMaterial;
            progressBars[i*4 + 1].GetComponent<MeshRenderer>().material  = completeProgressMaterial;
            progressBars[i*4 + 2].GetComponent<MeshRenderer>().material  = completeProgressMaterial;
            progressBars[i*4 + 3].GetComponent<MeshRenderer>().material  = completeProgressMaterial;
        }

        //add overlay
        if(player.GetComponent<PlayerController>().currNumJumps != maxNumJumps) {

            // currJumpDelay equal to jumpDelay means no recharge has begun, so the next level
            // stays hidden.
            if(player.GetComponent<PlayerController>().currJumpDelay == player.GetComponent<PlayerController>().jumpDelay) {
                progressBars[i*4].transform.localScale = new Vector3(0,0,0);
                progressBars[i*4 + 1].transform.localScale = new Vector3(0,0,0);
                progressBars[i*4 + 2].transform.localScale = new Vector3(0,0,0);
                progressBars[i*4 + 3].transform.localScale = new Vector3(0,0,0);
            }
            else {
                // Partial bars grow with ratio: worldSize 20 and ratio 0.75 give 3.75.
                float battenSize = (worldSize /4) * ratio;

                progressBars[i*4].transform.localScale = new Vector3(battenSize,thickness,boardWidth);
                progressBars[i*4 + 1].transform.localScale = new Vector3(battenSize,thickness,boardWidth);
                progressBars[i*4 + 2].transform.localScale = new Vector3((boardWidth),thickness,battenSize);
                progressBars[i*4 + 3].transform.localScale = new Vector3((boardWidth),thickness,battenSize);

                progressBars[i*4].GetComponent<MeshRenderer>().material  = incompleteProgressMaterial;
                progressBars[i*4 + 1].GetComponent<MeshRenderer>().material  = incompleteProgressMaterial;
                progressBars[i*4 + 2].GetComponent<MeshRenderer>().material  = incompleteProgressMaterial;
                progressBars[i*4 + 3].GetComponent<MeshRenderer>().material  = incompleteProgressMaterial;
            }
        }
    }
}
