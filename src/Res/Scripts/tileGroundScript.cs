/*
 * Controls one ground tile whose visible mesh and collider belong to its parent. Settings are read
 * once in Start. When the player enters, the tile either counts toward the grandparent
 * GroundController's all-tiles total when scoreMode is 2, or starts a timed drop when falling
 * tiles are on. A dropped tile hides its parent and then reappears after a second delay.
 * ResetPlayerTouch returns it to the untouched state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tileGroundScript : MonoBehaviour
{
    public Material defaultMaterial;
    public Material secondMaterial;
    public GameObject delayIndicator;
    public int mode;
    public int scoreMode;
    public float delayBeforeDrop;
    public float delayDropTime;
    float currentDelay;
    /// <summary>
    /// Tile state: 0 is standing, 1 is counting down to drop, 2 is dropped and counting down to
    /// reappear.
    /// </summary>
    float status;

    public bool playerTouched;

    public float tileSize;
    public bool fallingTiles;


    void Start()
    {
        playerTouched = false;
        scoreMode = (int)(float)SettingsScript.Instance.Vars["scoreMode"];

        tileSize = (float)SettingsScript.Instance.Vars["tileSize"];

        delayBeforeDrop = (float)SettingsScript.Instance.Vars["tileFallDelay"];
        delayDropTime = (float)SettingsScript.Instance.Vars["tileSpawnDelay"];

        fallingTiles = (bool)SettingsScript.Instance.Vars["enableFallingTiles"];

        delayIndicator.transform.localScale = new Vector3(0, 0.1f, 0);
    }

    // Update is called once per frame
    void Update()
    {

        if (fallingTiles)
        {
            if (status == 1)
            {
                currentDelay -= Time.deltaTime;
                // The indicator grows as time runs out, e.g. a delay of 2 with 0.5 left gives a
                // scale of 1 - 0.25 = 0.75, clamped to 0..1.
                float indicatorScale = 1 - ((currentDelay / delayBeforeDrop) * 1f);
                indicatorScale = Mathf.Clamp(indicatorScale, 0f, 1f);
                delayIndicator.transform.localScale = new Vector3(indicatorScale, 0.1f, indicatorScale);
                if (currentDelay <= 0)
                {
                    // automatically shutdown the tile.
                    ShutdownTile();
                }
            }


            if (status == 2)
            {
                // When scoreMode is 2 the respawn countdown is skipped, so a dropped tile stays
                // hidden until ResetPlayerTouch. Here the scale is not clamped and can pass 1 once
                // the remaining delay goes negative.
                if (scoreMode != 2)
                {
                    currentDelay -= Time.deltaTime;
                    float indicatorScale = 1 - ((currentDelay / delayDropTime) * 1f);
                    delayIndicator.transform.localScale = new Vector3(indicatorScale, 0.1f, indicatorScale);
                    delayIndicator.transform.localPosition = new Vector3(0f, -1f, 0f);
                    if (currentDelay <= 0)
                    {
                        delayIndicator.transform.localScale = new Vector3(0, 0.1f, 0);
                        delayIndicator.transform.localPosition = new Vector3(0f, 0.48f, 0f);
                        status = 0;
                        currentDelay = 0;
                        transform.parent.GetComponent<BoxCollider>().enabled = true;
                        transform.parent.GetComponent<MeshRenderer>().enabled = true;
                        transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
                    }
                }
            }


        }
    }

    /// <summary>
    /// Loops with no end condition, waiting delayBeforeDrop seconds on each pass, and changes no
    /// state.
    /// </summary>
    IEnumerator StartDrop()
    {

        bool enable = true;

        while (enable)
        {


            yield return new WaitForSeconds(delayBeforeDrop);
        }

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "Player")
        {
            // tile with no fall, in ground controller to count number of tiles touched
            if (scoreMode == 2)
            {
                if (!playerTouched)
                {
                    playerTouched = true;
                    Debug.Log(transform.parent.parent.name);
                    transform.parent.parent.GetComponent<GroundController>().touchCount += 1;
                    Debug.LogFormat("{0} out of {1} tiles", transform.parent.parent.GetComponent<GroundController>().touchCount, transform.parent.parent.childCount);
                    if (transform.parent.parent.GetComponent<GroundController>().touchCount == transform.parent.parent.childCount)
                    {
                        transform.parent.parent.GetComponent<GroundController>().allTilesTouched();
                    }

                    transform.parent.GetComponent<MeshRenderer>().sharedMaterial = secondMaterial;
                }
            }

            // tiles that come down but respawn
            if (fallingTiles)
            {
                // A drop only starts from the standing state, so entering again during a countdown
                // or while dropped does nothing.
                if (status == 0)
                {
                    transform.parent.GetComponent<MeshRenderer>().sharedMaterial = secondMaterial;
                    status = 1;
                    currentDelay = delayBeforeDrop;
                }
            }
        }
    }

    /// <summary>
    /// Restores every visual and timing field to the standing state, including the collider and
    /// mesh that ShutdownTile turns off.
    /// </summary>
    public void ResetPlayerTouch()
    {
        playerTouched = false;
        transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
        delayIndicator.transform.localScale = new Vector3(0, 0.1f, 0);
        delayIndicator.transform.localPosition = new Vector3(0f, 0.48f, 0f);
        status = 0;
        currentDelay = 0;
        transform.parent.GetComponent<BoxCollider>().enabled = true;
        transform.parent.GetComponent<MeshRenderer>().enabled = true;
        transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
    }

    /// <summary>
    /// Hiding the parent's mesh and disabling its collider drops the player. Update then counts
    /// delayDropTime down in state 2.
    /// </summary>
    public void ShutdownTile()
    {
        delayIndicator.transform.localScale = new Vector3(0, 0.1f, 0);
        status = 2;
        currentDelay = delayDropTime;
        transform.parent.GetComponent<BoxCollider>().enabled = false;
        transform.parent.GetComponent<MeshRenderer>().enabled = false;
    }
}
