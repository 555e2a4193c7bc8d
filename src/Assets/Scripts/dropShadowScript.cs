/*
 * Keeps a shadow marker under the player at a fixed height of 0.6 and grows it as the player
 * rises. Size is the player's y divided by 4, clamped to the range 0.6 to maxSize, then divided by
 * 5 for the plane's scale. For example, y 4 gives size 1 and scale 0.2.
 */
using UnityEngine;
 
public class dropShadowScript : MonoBehaviour
{
 
    public GameObject plane;
    public float maxSize = 2f;
    public GameObject player;
    // Use this for initialization
    void Start()
    {
        float otherSize = 0.55f;
        plane.transform.localScale = new Vector3(otherSize / 5, otherSize / 5, otherSize / 5);
    }
 
    // Update is called once per frame
    void Update()
    {
        float startSize = 0.6f;
        float div = 4f;
        float Size = Mathf.Clamp(player.transform.position.y / div, startSize, maxSize);
        transform.position = new Vector3(player.transform.position.x, startSize, player.transform.position.z);
        plane.transform.localScale = new Vector3(Size / 5, Size / 5, Size / 5);
    }
}
