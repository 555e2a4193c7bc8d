/*
 * Lose screen: frees the cursor at start, shows finalScore from the settings store every frame,
 * and has buttons that wait one second and then load either the sss scene or level select
 * directly, without a crossfade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LoseController : MonoBehaviour
{
    public TextMeshProUGUI textScore;
    public GameObject levelLoader;


    // Start is called before the first frame update
    void Start()
    {
        this.enabled = true;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    // Update is called once per frame
    void Update()
    {
        // finalScore must be stored as a boxed float; F3 turns 12.5 into 12.500.
        textScore.SetText(((float)SettingsScript.Instance.Vars["finalScore"]).ToString("F3"));
    }

    public void PlayGame()
    {
        StartCoroutine(LoadSceneTransition("sss"));
    }

    IEnumerator LoadSceneTransition(string scene)
    {
        // Scaled time, so this wait never ends if timeScale is still 0.
        yield return new WaitForSeconds(1f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        
    }

    public void OpenOptions() {
        StartCoroutine(LoadSceneTransition("levelSelect"));
    }
}
