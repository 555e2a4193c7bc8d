/*
 * Each test starts a scene through a new Session and drives it with commands. The scenes covered
 * are intro, levelSelect, loseScreen and menu. Checks read the "-- scene" lines and "show" text
 * from Do, live objects, and SettingsScript Vars. dataManager and SettingsScript are reached
 * through their Instance to save the world as JSON and to load presets straight from code.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests
{
    [Fact]
    public void IntroSpaceOpensTheLevelSelectOneSecondLater()
    {
        Session game = new Session("intro");
        // With Space released, no switch happens over the next 58 runs, and levelSelect comes
        // within two more runs.
        Assert.DoesNotContain("-- scene", game.Do("run 1", "hold Space", "run 1", "hold", "run 58"));
        Assert.Contains("-- scene levelSelect", game.Do("run 2"));

        game = new Session("intro");
        // Clicking PlayGame on LevelLoader follows the same delay but leads to the round scene
        // sss.
        Assert.DoesNotContain("-- scene", game.Do("click LevelLoader PlayGame", "run 59"));
        Assert.Contains("-- scene sss", game.Do("run 2"));
    }

    [Fact]
    public void LevelSelectStandsAPointAtEachLocationOfTheWorld()
    {
        Session game = new Session("levelSelect");
        string shown = game.Do("run 1", "show");
        // Each point's labels show its location and index, and a level point also shows its name,
        // such as Wall Run at 40,0,20.
        Assert.Contains("LocationLabel: 0,0,0\nIndexLabel: ind: 1\n", shown);
        Assert.Contains("LocationLabel: 40,0,20\n ind: 5\nIndexLabel: Wall Run\n", shown);
        // Five points carry mapPointScript. The first uses the Point material and the second uses
        // the Level material.
        GameObject[] points = World.Live().Where(g => g.GetComponent<mapPointScript>() != null).ToArray();
        Assert.Equal(5, points.Length);
        Assert.Equal(new Vector3(20, 0, 20), points[3].transform.position);
        Assert.Equal("Point", points[0].GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Equal("Level", points[1].GetComponent<MeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void KeysMoveTheMarkerAlongThePathsAndShowEachLevel()
    {
        Session game = new Session("levelSelect");
        // Positions are rounded because the marker is read while it may still be short of the
        // point.
        game.Do("run 30", "hold W", "run 1", "hold", "run 60");
        Assert.Equal(20f, Mathf.Round(GameObject.Find("MapMarker").transform.position.z));
        string shown = game.Do("show");
        Assert.Contains("LevelTitle: Orb Hunt", shown);
        Assert.Contains("LevelDescription: Pick up the orbs.", shown);

        // From there A moves the marker to x 20, and the shown title changes to Tile Sweep.
        game.Do("hold A", "run 1", "hold", "run 60");
        Assert.Equal(20f, Mathf.Round(GameObject.Find("MapMarker").transform.position.x));
        Assert.Contains("LevelTitle: Tile Sweep", game.Do("show"));

        // point 4 has no path up
        game.Do("hold W", "run 1", "hold", "run 60");
        Vector3 at = GameObject.Find("MapMarker").transform.position;
        // W leaves the marker at (20, 0, 20), the fourth point.
        Assert.Equal(new Vector3(20, 0, 20), new Vector3(Mathf.Round(at.x), Mathf.Round(at.y), Mathf.Round(at.z)));
    }

    [Fact]
    public void InfoBoardTurnsWithTheCameraTheShortWayPastNorth()
    {
        Session game = new Session("levelSelect");
        // The negative horizontal mouse input turns the camera, and the board follows it.
        game.Do("run 30", "mouse -2 0");
        Transform board = GameObject.Find("InfoBoard").transform;
        for (int i = 0; i < 8; i++)
        {
            game.Do("run 1");
            // At each step the board's yaw is 0 or above 275. This shows it crosses north the
            // short way and never swings round through the south side.
            Assert.True(board.eulerAngles.y == 0f || board.eulerAngles.y > 275f, "board at " + board.eulerAngles.y);
        }
        game.Do("mouse 0 0", "run 60");
        // Once the mouse stops, the board comes to the camera's yaw, compared to 0 decimals.
        Assert.Equal(Camera.main.transform.eulerAngles.y, board.eulerAngles.y, 0);
    }

    [Fact]
    public void SpaceOnALevelLoadsItsPresetAndStartsTheRound()
    {
        Session game = new Session("levelSelect");
        // Space at the starting point starts nothing for 70 runs.
        Assert.DoesNotContain("-- scene", game.Do("run 30", "hold Space", "run 1", "hold", "run 70"));

        game.Do("hold W", "run 1", "hold", "run 60", "hold Space", "run 1", "hold");
        // Space on the Orb Hunt point loads its preset into Vars (scoreMode 1, numOrbs 4,
        // playerMoveSpeed 10), then sss follows within 61 runs.
        Assert.Equal(1f, Session.Vars["scoreMode"]);
        Assert.Equal(4f, Session.Vars["numOrbs"]);
        Assert.Equal(10f, Session.Vars["playerMoveSpeed"]);
        Assert.Contains("-- scene sss", game.Do("run 61"));
    }

    [Fact]
    public void LoseScreenShowsTheScoreAndLeavesASecondLater()
    {
        Session game = new Session("levelSelect");
        // finalScore is set by hand, and the scene is loaded through SceneManager, so no round is
        // played first.
        Session.Vars["finalScore"] = 12.34567f;
        SceneManager.LoadScene("loseScreen");
        Assert.Contains("-- scene loseScreen", game.Do("run 1"));
        // The score is shown rounded to three decimals, so 12.34567 becomes 12.346.
        Assert.Contains("Score: 12.346", game.Do("run 1", "show"));
        Assert.DoesNotContain("-- scene", game.Do("click LoseController PlayGame", "run 59"));
        Assert.Contains("-- scene sss", game.Do("run 2"));

        SceneManager.LoadScene("loseScreen");
        // OpenOptions leads to levelSelect after the same delay that PlayGame has before sss.
        game.Do("run 1", "click LoseController OpenOptions", "run 59");
        Assert.Contains("-- scene levelSelect", game.Do("run 2"));
    }

    [Fact]
    public void SaveWritesTheWorldAsJsonToTheDataFolderAndALaterStartReadsItBack()
    {
        new Session("levelSelect").Do("run 1");
        string path = Path.Combine(Application.persistentDataPath, "player.txt");
        // Deleting the file first means the text read back can only come from this Save.
        File.Delete(path);
        dataManager.Instance.Save();
        WorldClass saved = new WorldClass();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), saved);
        Assert.Equal("Arena", saved.worldName);
        // The fourth point's paths list holds 0, 5, 3 and 2.
        Assert.Equal(new[] { 0, 5, 3, 2 }, saved.points[3].paths);
        Assert.Equal("Wall Run", saved.levels[2].displayName);

        // a later start reads back what was saved
        dataManager.Instance.worldObject.levels[0].displayName = "Orb Rush";
        dataManager.Instance.Save();
        try
        {
            // A new Session starts levelSelect afresh, and its data manager picks up the saved
            // name.
            new Session("levelSelect").Do("run 1");
            Assert.Equal("Orb Rush", dataManager.Instance.worldObject.levels[0].displayName);
        }
        finally
        {
            // The file is deleted so that later sessions start from the default world.
            File.Delete(path);
        }
    }

    [Fact]
    public void PresetJsonStringAddsAndUpdatesVariables()
    {
        new Session("menu").Do("run 1");
        string json = "{\"name\":\"p\",\"dependent\":\"none\",\"floats\":[{\"label\":\"tileSize\",\"value\":7.5},{\"label\":\"extra\",\"value\":2}],\"bools\":[{\"label\":\"enableCrusher\",\"value\":true}]}";
        // Passing false merges the preset into Vars: tileSize is replaced, extra and enableCrusher
        // are added, and playerMoveSpeed keeps its value of 10.
        SettingsScript.Instance.loadPresetJSONString(json, false);
        Assert.Equal(7.5f, Session.Vars["tileSize"]);
        Assert.Equal(2f, Session.Vars["extra"]);
        Assert.Equal(true, Session.Vars["enableCrusher"]);
        Assert.Equal(10f, Session.Vars["playerMoveSpeed"]);

        SettingsScript.Instance.loadPresetJSONString(json, true);
        // Passing true leaves Vars holding only the preset's three entries, two floats and one
        // bool.
        Assert.Equal(3, Session.Vars.Count);
    }
}
