/*
 * Places four world-space score labels just outside each edge of the play area. Every frame it
 * updates rawScore according to scoreMode and writes it to those labels and to the on-screen text.
 * Mode 0 counts seconds, mode 1 keeps a set number of pickup orbs in play and shows a count, mode
 * 2 only displays, and mode 3 counts seconds only while the score area is active.
 */
using UnityEngine;
using TMPro;

public class ScoreController : MonoBehaviour
{
    public GameObject topText;
    public GameObject bottomText;
    public GameObject leftText;
    public GameObject rightText;
    public GameObject backboard;
    public GameObject scoreOrb;
    public GameObject orbHolder;
    public GameObject player;
    public TextMeshProUGUI scoreGUI;
    public float rawScore; //score
    public scoreAreaScript scoreArea;
    public float gap;
    public float yHeight = -1.5f;
    public float scoreMode;
    public float numOrbs;
    public float worldSize;
    // Start is called before the first frame update
    void Start()
    {
        // The label offset grows with backboard depth: z scale 2 gives 2 * 1.5 + 3 = 6, so with
        // worldSize 20 the bottom label sits at z = -16.
        gap = backboard.transform.localScale.z*1.5f + 3;
        worldSize = SettingsScript.Instance.GetCalculation("worldSize");
        scoreMode = (int)(float)SettingsScript.Instance.Vars["scoreMode"];
        numOrbs = (int)(float)SettingsScript.Instance.Vars["numOrbs"];

        bottomText.transform.position = new Vector3(0, yHeight, -worldSize / 2f - gap);
        topText.transform.position =    new Vector3(0, yHeight, worldSize / 2f + gap);
        leftText.transform.position =   new Vector3(-worldSize / 2f - gap, yHeight, 0);
        rightText.transform.position =  new Vector3(worldSize / 2f + gap, yHeight, 0);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (scoreMode == 0) //normal score
        {
            // Counting starts only once the player is at or below y = 1.5; after that, the
            // positive score keeps it running at any height.
            if (rawScore > 0 || player.transform.position.y <= (1.5))
            {
                rawScore += Time.deltaTime;
            }
            topText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            scoreGUI.text = rawScore.ToString("F2"); 
        }
        else if(scoreMode == 1) //orb score
        {
            // Refills the holder to numOrbs children at random spots in the inner 80% square, so
            // worldSize 20 allows x and z from -8 to 8. Each orb adds one to rawScore on pickup,
            // so the count is shown as a plain number.
            while(orbHolder.transform.childCount < numOrbs ){
                GameObject newOrb = Object.Instantiate(scoreOrb);
                float scoreSize = worldSize * 0.8f;
                newOrb.transform.position = new Vector3(Random.Range(-scoreSize/2,scoreSize/2), 0.5f, Random.Range(-scoreSize/2,scoreSize/2));
                newOrb.transform.parent = orbHolder.transform;
            }

            topText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            scoreGUI.text = rawScore.ToString(); 
        }
        else if(scoreMode == 2)  //sandglass score
        {
            // This class never changes rawScore in this mode; it only shows the value.
            topText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            scoreGUI.text = rawScore.ToString();
        }
        else if(scoreMode == 3) //Score area
        {
            if (rawScore > 0 || player.transform.position.y <= (1.5))
            {
                // Uses the same start rule as mode 0, but time accrues only while the score area
                // reports active.
                if (scoreArea.active)
                {
                    rawScore += Time.deltaTime;
                }
            }
            topText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            scoreGUI.text = rawScore.ToString("F2"); 
        }

        
        
    }
}
