/*
 * Reports whether this sensor overlaps any object tagged Crushable by listing such objects as they
 * enter and removing them as they leave; hit is true while the list is non-empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSensorScript : MonoBehaviour
{

    List<GameObject> currentCollisions = new List<GameObject>();
    public bool hit;
    Quaternion iniRot;
    Vector3 iniPos;

    // Start is called before the first frame update
    void Start()
    {
        iniRot = gameObject.transform.rotation;
        iniPos = gameObject.transform.localPosition;
    }

    /// <summary>
    /// Holds a fixed world rotation and uses the starting local offset as a world offset from the
    /// parent, so the sensor does not turn with the player.
    /// </summary>
    void LateUpdate()
    {
        gameObject.transform.rotation = iniRot;
        gameObject.transform.position = gameObject.transform.parent.position + iniPos;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Crushable")
        {
            currentCollisions.Add(col.gameObject);
            hit = currentCollisions.Count > 0;
        }

    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Crushable")
        {
            currentCollisions.Remove(col.gameObject);
            hit = currentCollisions.Count > 0;
        }
    }
}
