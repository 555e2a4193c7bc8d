/*
 * Drives a level-select map: it loads world data, spawns a marker object for each point, and moves
 * this object between points as directional keys are pressed. Start fills points, levels and
 * lookup from dataManager.Instance.worldObject. Update then uses them to follow the path links
 * stored on each point. When the object sits at a point that holds a level, the info screen moves
 * close and the title and description texts are filled in. Pressing space there loads that level's
 * settings preset and starts a level load through the LevelLoader component.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class levelSelectScript : MonoBehaviour
{
    /// <summary>
    /// softIndex is the point's position in the loaded list; hardIndex is the index value stored on
    /// the point itself, which is what path entries refer to.
    /// </summary>
    public struct Coord // I'm sorry
    {
        public int hardIndex;
        public int softIndex;
        public Vector3 location;

        public Coord(int softIndex, int hardIndex, Vector3 location)
        {
            this.hardIndex = hardIndex;
            this.softIndex = softIndex;
            this.location = location;
        }
    }

    public List<Vector3> target;  // List of Vector3 objects to move toward.
    public float speed;                // Speed to move at.
    public TextMeshPro textLevelTitle;
    public TextMeshPro textLevelDescrip;
    public GameObject mapPoint;

    public GameObject levelLoader;
    public GameObject camera;
    public GameObject infoScreen;
    /// <summary>
    /// Soft index of the point being moved to or stood on; it starts at 0, so Update needs at least
    /// one point loaded.
    /// </summary>
    int current;

    public string fileLevelInfo;

    /// <summary>
    /// Maps a point's stored index to its list position, e.g. points with stored indices 0, 4, 5
    /// give lookup[4] = 1; any stored index of twice the point count or more falls outside the
    /// array.
    /// </summary>
    public int[] lookup;

    public List<string> levelNames;
    public List<string> levelDescrip;

    public List<Coord> points;
    public List<LevelClass> levels;

    public bool onLevel;


    void Start()
    {
        // The height is pinned to 5 before any movement so the object starts on a fixed plane.
        transform.position = new Vector3(transform.position.x, 5f, transform.position.z);
        dataManager.Instance.Load();
        speed = 50f;

        // Each Coord pairs the list position x with the point's stored index and location, so the
        // two numbering schemes can be translated later.
        points = Enumerable.Range(0, dataManager.Instance.worldObject.points.Count)
                           .Select(x => new Coord(x, dataManager.Instance.worldObject.points[x].index, dataManager.Instance.worldObject.points[x].location))
                           .ToList();

        levels = Enumerable.Range(0, dataManager.Instance.worldObject.levels.Count)
                           .Select(x => dataManager.Instance.worldObject.levels[x]).ToList();


        // Sized at twice the point count, e.g. 3 points give 6 slots, so stored indices up to 5
        // can be mapped.
        lookup = new int[dataManager.Instance.worldObject.points.Count * 2];
        for (int i = 0; i <= points.Count - 1; i++)
        {

            GameObject pointCube = Instantiate(mapPoint);
            pointCube.transform.position = points[i].location;
            // Fields set right after Instantiate are already in place when the marker's own Start
            // runs, which reads them to build its labels.
            pointCube.GetComponent<mapPointScript>().pointInfo = dataManager.Instance.worldObject.points[i];
            pointCube.GetComponent<mapPointScript>().index = dataManager.Instance.worldObject.points[i].index;


            lookup[points[i].hardIndex] = points[i].softIndex; // use a lookup ONLY for paths, as they are used in the json file
            // A point counts as a level when any level's pointIndex equals the point's stored
            // index; the marker then gets the level material and name.
            if (levels.Exists(x => x.pointIndex == dataManager.Instance.worldObject.points[i].index))
            {
                pointCube.GetComponent<mapPointScript>().pointActive = true;
                pointCube.GetComponent<mapPointScript>().levelInfo = levels.Find(x => x.pointIndex == dataManager.Instance.worldObject.points[i].index);
            }



        }

        Debug.Log(lookup);

        fileLevelInfo = "/Scripts/data/" + "levels.json";
    }

    void Update()
    {
        if (onLevel)
        {
            infoScreen.GetComponent<levelSelectInfoScreen>().targetDist = infoScreen.GetComponent<levelSelectInfoScreen>().close;
            infoScreen.GetComponent<levelSelectInfoScreen>().index = current;
        }
        else
        {
            infoScreen.GetComponent<levelSelectInfoScreen>().targetDist = infoScreen.GetComponent<levelSelectInfoScreen>().far;
        }


        // arrive at the target point
        int decimalPlaces = 1;

        // With decimalPlaces at 1 this compares whole-number rounding, e.g. x = 3.4 against a
        // target of 3.0 gives 3 == 3, so the object counts as arrived and stops easing slightly
        // short of the exact spot.
        bool checkX = Mathf.Round(transform.position.x * decimalPlaces) / decimalPlaces == Mathf.Round(points[current].location.x);
        bool checkY = Mathf.Round(transform.position.y * decimalPlaces) / decimalPlaces == Mathf.Round(points[current].location.y);
        bool checkZ = Mathf.Round(transform.position.z * decimalPlaces) / decimalPlaces == Mathf.Round(points[current].location.z);

        bool rightOut;
        bool leftOut;
        bool upOut;
        bool downOut;

        // The magnitude of the camera rotation's y quaternion component picks one of two key
        // mappings, which swap A with D and W with S so that controls follow the camera's facing.
        if (Mathf.Abs(    camera.transform.rotation.y) < 0.7071f)
        {
            rightOut =  Input.GetKey(KeyCode.A);
            leftOut  =  Input.GetKey(KeyCode.D);

            upOut    =  Input.GetKey(KeyCode.W);
            downOut  =  Input.GetKey(KeyCode.S);

            Debug.LogFormat("SIDE1 {0}", camera.transform.rotation.y);
        }
        else
        {
            rightOut =  Input.GetKey(KeyCode.D);
            leftOut  =  Input.GetKey(KeyCode.A);

            upOut    =  Input.GetKey(KeyCode.S);
            downOut  =  Input.GetKey(KeyCode.W);

            Debug.Log("SIDE2");
        }
        if (checkX && checkY && checkZ)
        {
            bool press = false;
            // Path slots are read as 0 = up, 1 = right, 2 = down, 3 = left, and a value of 0 means
            // no link. The checks run in sequence on the updated current, so two keys held in one
            // frame can chain two moves.
            if (rightOut)
            {
                if (dataManager.Instance.worldObject.points[current].paths[1] != 0)
                {
                    press = true;
                    current = lookup[dataManager.Instance.worldObject.points[current].paths[1]];
                    if (levels.Exists(x => x.pointIndex == current)) { onLevel = true; }
                    else { onLevel = false; }
                }

            }
            if (leftOut)
            {
                if (dataManager.Instance.worldObject.points[current].paths[3] != 0)
                {
                    press = true;
                    current = lookup[dataManager.Instance.worldObject.points[current].paths[3]];
                    if (levels.Exists(x => x.pointIndex == current)) { onLevel = true; }
                    else { onLevel = false; }
                }

            }
            if (upOut)
            {
                if (dataManager.Instance.worldObject.points[current].paths[0] != 0)
                {
                    press = true;
                    current = lookup[dataManager.Instance.worldObject.points[current].paths[0]];
                    if (levels.Exists(x => x.pointIndex == current)) { onLevel = true; }
                    else { onLevel = false; }
                }

            }
            if (downOut)
            {
                if (dataManager.Instance.worldObject.points[current].paths[2] != 0)
                {
                    press = true;
                    current = lookup[dataManager.Instance.worldObject.points[current].paths[2]];
                    if (levels.Exists(x => x.pointIndex == current)) { onLevel = true; }
                    else { onLevel = false; }
                }

            }

            // After a move, onLevel is set again by matching each level's pointIndex through
            // lookup to current, and this result replaces the ones set in the branches above.
            if (press)
            {
                if (levels.Exists(x => lookup[x.pointIndex] == current))
                {
                    onLevel = true;
                    LevelClass found = levels.Find(x => lookup[x.pointIndex] == current);
                    textLevelTitle.text = found.displayName;
                    textLevelDescrip.text = found.description;
                }
                else
                {
                    onLevel = false;
                }
            }




            // Space only acts once the object has arrived. It loads the level's preset through
            // SettingsScript and then asks the LevelLoader to load.
            if (Input.GetKey("space"))
            {
                if (levels.Exists(x => lookup[x.pointIndex] == points.Find(y => lookup[y.hardIndex] == current).softIndex))
                {
                    LevelClass incoming = levels.Find(x => lookup[x.pointIndex] == current);
                    SettingsScript.Instance.loadPresetJSON(incoming.presetIndex, true);


                    levelLoader.GetComponent<LevelLoader>().LoadLevel("sss");
                }
            }
        }
        else
        {
            // Each frame moves a quarter of the remaining distance scaled by deltaTime times 60,
            // e.g. at 60 fps with 8 units left it moves about 2, so the approach slows as it nears
            // the point.
            transform.position += (points[current].location - transform.position) * 0.25f * Time.deltaTime * 60;
        }



        Debug.Log(current);



    }

    /// <summary>
    /// When started as a coroutine, this waits one second of scaled game time and then loads the
    /// named scene.
    /// </summary>
    IEnumerator LoadSceneTransition(string scene)
    {
        // wait for the transition to happen
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(scene);
    }

}
