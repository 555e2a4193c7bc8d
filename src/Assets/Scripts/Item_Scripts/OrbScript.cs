using UnityEngine;

public class OrbScript : MonoBehaviour
{
    public GameObject scoreController;
    public float radius;

    // Start is called before the first frame update
    void Start()
    {
        // Vars holds boxed values, so this unbox throws if the key is missing or the stored value
        // is not a float.
        radius = (float)SettingsScript.Instance.Vars["orbScoreRadius"];
        transform.localScale = new Vector3(radius,radius,radius);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.name == "Player")
        {
            // Only a collider named exactly "Player" scores, and it must carry a PlayerController
            // whose scoreController has a ScoreController.
            col.gameObject.GetComponent<PlayerController>().scoreController.GetComponent<ScoreController>().rawScore++;
            Destroy(gameObject);
        }
        
        
    }

}
