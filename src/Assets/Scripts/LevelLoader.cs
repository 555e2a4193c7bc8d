/*
 * Scene changes with a fade: each load fires the crossFade animator's Start trigger, waits one
 * real-time second, sets timeScale back to 1 and then loads the scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/**

to use, add levelLoader empty gameobject to scene

Call - levelLoader.GetComponent<LevelLoader>().LoadLevel(sceneName);
**/

public class LevelLoader : MonoBehaviour
{
    public GameObject crossFade;

    // called from start button
	public void PlayGame ()
	{
		StartCoroutine(LoadSceneTransition("sss"));
	}

    public void LoadLevel(string scene) {
        StartCoroutine(LoadSceneTransition(scene));
    }

	IEnumerator LoadSceneTransition(string scene)
	{
        Debug.Log("Start Corout");
		crossFade.GetComponent<Animator>().SetTrigger("Start");
        // Real time keeps the wait running while the game is paused with timeScale 0.
        yield return new WaitForSecondsRealtime(1f);
        // timeScale is global and outlasts scene loads, so it is restored before the new scene
        // starts.
        Time.timeScale = 1f;
		SceneManager.LoadScene(scene);
		
	}

    void Update()
    {
    }
}
