/*
 * Sets up one map marker: it labels the marker with its coordinates and stored index and uses the
 * point material. When levelSelectScript has flagged it as holding a level, it shows the level
 * name and uses the level material.
 */
using UnityEngine;
using TMPro;

public class mapPointScript : MonoBehaviour
{

    public int index;
    public PointClass pointInfo;


    // only if pointActive
    public LevelClass levelInfo;

    public Material levelMaterial;
    public Material pointMaterial;

    public TextMeshPro labelLocation;
    public TextMeshPro labelIndex;
    public bool pointActive;
    // Start is called before the first frame update


    void Start()
    {
        gameObject.GetComponent<MeshRenderer>().sharedMaterial = pointMaterial;

        Debug.Log(transform.parent);
        Debug.Log(pointInfo);

        labelLocation.text = pointInfo.location.x.ToString() + "," + pointInfo.location.y.ToString() + "," + pointInfo.location.z.ToString();
        labelIndex.text = "ind: " + pointInfo.index.ToString();

        // levelInfo is only filled in when pointActive is set, so displayName is read only in this
        // branch.
        if (pointActive)
        {
            labelLocation.text = pointInfo.location.x.ToString() + "," + pointInfo.location.y.ToString() + "," + pointInfo.location.z.ToString();
            labelLocation.text += "\n ind: " + pointInfo.index.ToString();

            labelIndex.text = levelInfo.displayName;

            gameObject.GetComponent<MeshRenderer>().sharedMaterial = levelMaterial;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
