/*
 * Starts the level loader's transition to the level select scene while space is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroController : MonoBehaviour
{
    public GameObject levelLoader;
    void Update()
    {
        if (Input.GetKey("space")) {
            StartCoroutine(nextScene("levelSelect"));
        }
    }

    IEnumerator nextScene(string scene) {
		// play animation
		levelLoader.GetComponent<LevelLoader>().LoadLevel(scene);
		// The wait comes after the load request, so it does not delay the transition.
		yield return new WaitForSeconds(1f);
	}


}
