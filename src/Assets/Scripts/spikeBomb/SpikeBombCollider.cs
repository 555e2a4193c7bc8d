using UnityEngine;

public class SpikeBombCollider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerEnter(Collider col)
    {
        if(col.name == "Player")
        {
            Debug.Log("SPIKE BOMB COLLIDE");
            // The player is looked up by root path rather than through col, so a root object named
            // "Player" with a PlayerController must exist.
            GameObject.Find("/Player").GetComponent<PlayerController>().playerLost();
        }
    }
}
