/*
 * Each test starts a fresh round through Session.Round, sometimes with settings typed at the menu
 * terminal first. It then drives the round with "run", "hold" and "mouse" commands and checks
 * transforms, components, Vars and the text that "show" prints. Scene changes are read from the
 * "-- scene" lines in the text that Do returns. Session.Put moves the player straight to a spot,
 * so a test can reach places that play would take long to reach.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing name, so a missing object fails the test here
    /// with a null reference.
    /// </summary>
    static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    [Fact]
    public void PlayerLandsMovesTurnsAndJumpsOnItsCharges()
    {
        Session game = Session.Round();
        Transform player = Session.Player;
        PlayerController controls = player.GetComponent<PlayerController>();
        // After 50 runs the player has landed, with one jump charge, a full first bar and a second
        // bar part way between 1 and 4.
        game.Do("run 50");
        Assert.Equal(1.3f, player.position.y, 1);
        Assert.Equal(1, controls.currNumJumps);
        Assert.Equal(5f, Find("barBottom1").localScale.x);
        Assert.InRange(Find("barBottom2").localScale.x, 1f, 4f);

        // A bare "hold" releases the key, and the extra run lets the motion settle before position
        // is read.
        game.Do("hold W", "run 6", "hold", "run 1");
        Assert.Equal(1f, player.position.z, 1);
        // Horizontal mouse input turns the player body, while vertical input tilts the child named
        // Pivot, checked three lines down.
        game.Do("mouse 2 0", "run 9", "mouse 0 0", "run 1");
        Assert.Equal(90f, player.eulerAngles.y, 1);
        game.Do("mouse 0 -10", "run 1", "mouse 0 0");
        Assert.Equal(45f, Find("Pivot").eulerAngles.x, 1);

        // The jump spends the last charge, so the count goes from 1 to 0, while the drop shadow
        // stays at height 0.6 under the player.
        game.Do("hold Space", "run 1", "hold", "run 8");
        Assert.True(player.position.y > 3f);
        Assert.Equal(0, controls.currNumJumps);
        Assert.Equal(new Vector3(player.position.x, 0.6f, player.position.z), Find("DropShadow").position);
        Assert.Equal(5f, Find("Directional Light").position.y);
    }

    [Fact]
    public void HoldingFShowsWhereTheTeleportLandsAndEFiresUp()
    {
        Session game = Session.Round();
        // While F is held, the hover cube is shown at the landing spot (2, 1.3, 5).
        game.Do("run 30", "hold F", "run 1", "mouse 0 0 1", "run 1", "mouse 0 0");
        Transform hover = Session.Player.GetComponent<PlayerController>().hoverCube.transform;
        Assert.True(hover.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(new Vector3(2, 1.3f, 5), hover.position);

        // Releasing F moves the player to where the cube stood and hides the cube again.
        game.Do("hold", "run 1");
        Assert.Equal(2f, Session.Player.position.x, 2);
        Assert.Equal(5f, Session.Player.position.z, 2);
        Assert.False(hover.GetComponent<MeshRenderer>().enabled);

        // The first child of Projectiles is the shot, and it climbs above 3 within five runs.
        game.Do("hold E", "run 1", "hold", "run 5");
        Transform shot = Find("Projectiles").GetChild(0);
        Assert.True(shot.position.y > 3f);
    }

    [Fact]
    public void RRestartsTheRoundAndOOpensTheMenu()
    {
        Session game = Session.Round();
        // R reloads the round scene sss, and O switches to menu, each seen in the output of its
        // own Do call.
        Assert.Contains("-- scene sss", game.Do("run 5", "hold R", "run 1", "hold", "run 1"));
        Assert.Contains("-- scene menu", game.Do("run 5", "hold O", "run 1", "hold", "run 1"));
    }

    [Fact]
    public void GroundModesLayTheTilesOrRaiseTheSideHoleGround()
    {
        // With 4 by 4 tiles of size 5 there are 16 children, placed at -7, -2, 3 and 8 on each
        // axis. The first and last child sit at the two corners.
        Session.Round("tileSize 5; numberOfTiles 4");
        Transform ground = Find("Ground");
        Assert.Equal(16, ground.childCount);
        Assert.Equal(new Vector3(-7, 0, -7), ground.GetChild(0).position);
        Assert.Equal(new Vector3(8, 0, 8), ground.GetChild(15).position);
        Assert.Equal(new Vector3(5, 1, 5), ground.GetChild(15).localScale);
        Assert.Equal(-20f, Find("SideHoleGround").position.y);
        Assert.Equal(new Vector3(0, -1, 11.5f), Find("WallTop").position);
        Assert.Equal(new Vector3(20, 5, 3), Find("WallTop").localScale);

        // Ground mode 1 lays no tiles and raises SideHoleGround to the origin. After 60 runs the
        // ground has turned to a yaw of 10.
        Session game = Session.Round("groundMode 1; groundRotSpeed 10");
        game.Do("run 60");
        ground = Find("Ground");
        Assert.Equal(0, ground.childCount);
        Assert.Equal(Vector3.zero, Find("SideHoleGround").position);
        Assert.Equal(10f, ground.eulerAngles.y, 0);
        Assert.Equal(0.9f, Session.Player.position.y, 1);
    }

    [Fact]
    public void TouchedTileDropsThePlayerAndComesBack()
    {
        Session game = Session.Round("enableFallingTiles true; tileFallDelay 1; tileSpawnDelay 1");
        // Child 12 is the tile the player lands on in this round.
        Transform tile = Find("Ground").GetChild(12);
        game.Do("run 40");
        // With falling tiles on, the tile's delay indicator grows past 0.3 while its collider is
        // still on.
        Assert.True(tile.GetChild(0).GetComponent<tileGroundScript>().delayIndicator.transform.localScale.x > 0.3f);
        Assert.True(tile.GetComponent<BoxCollider>().enabled);

        // Once the delay has run out, the collider switches off and the player drops below height
        // 1.
        game.Do("run 36");
        Assert.False(tile.GetComponent<BoxCollider>().enabled);
        Assert.True(Session.Player.position.y < 1f);

        // off the ground, on the right wall
        Session.Put(11.5f, 3, 0);
        game.Do("run 90");
        // The tile comes back, and a time scale of 1 shows the round did not end while the player
        // stood on the wall.
        Assert.True(tile.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TimeScoresOnceThePlayerHasLanded()
    {
        Session game = Session.Round();
        // The score still reads 0.00 before the player has landed.
        game.Do("run 5");
        Assert.Contains("ScoreGUI: 0.00\n", game.Do("show"));
        game.Do("run 60");
        string shown = game.Do("show");
        // Both score texts show rawScore to two decimals.
        float score = Find("ScoreController").GetComponent<ScoreController>().rawScore;
        Assert.InRange(score, 0.5f, 1f);
        Assert.Contains("ScoreTop: " + score.ToString("F2") + "\n", shown);
        Assert.Contains("ScoreGUI: " + score.ToString("F2") + "\n", shown);
    }

    [Fact]
    public void EachOrbPickedUpScoresOneAndAnotherAppears()
    {
        // Score mode 1 counts orbs, and numOrbs 1 keeps a single orb in OrbHolder.
        Session game = Session.Round("scoreMode 1; numOrbs 1");
        // on the outer wall, where no orb stands, until it picks one up
        Session.Put(11.5f, 3, 0);
        game.Do("run 30");
        Transform orbs = Find("OrbHolder");
        Assert.Equal(1, orbs.childCount);
        Transform orb = orbs.GetChild(0);
        Session.Put(orb.position.x, 1.3f, orb.position.z);
        game.Do("run 2");
        // UnityEngine.Object's == is true against null once the object has been destroyed, so this
        // shows the orb was removed.
        Assert.True(orb == null);
        // The count stays at 1 because a new orb replaces the one picked up.
        Assert.Equal(1, orbs.childCount);
        Assert.Contains("ScoreGUI: 1\n", game.Do("show"));
    }

    [Fact]
    public void TouchingEveryTileScoresOneAndOnlyTheNearTilesComeBack()
    {
        // Tiles of size 4 in a 3 by 3 grid stand at -4, 0 and 4, and respawn probability 0 keeps
        // tiles from coming back at random.
        Session game = Session.Round("scoreMode 2; tileSize 4; numberOfTiles 3; groundRespawnProb 0");
        GroundController ground = Find("Ground").GetComponent<GroundController>();
        game.Do("run 30");
        foreach (float x in new[] { -4f, 0f, 4f })
        {
            foreach (float z in new[] { -4f, 0f, 4f })
            {
                Session.Put(x, 1.3f, z);
                game.Do("run 2");
            }
        }
        // A full sweep of all nine tiles scores 1. Afterwards touchCount is 6 and only children 5,
        // 7 and 8 stand again.
        Assert.Contains("ScoreGUI: 1\n", game.Do("show"));
        Assert.Equal(6, ground.touchCount);
        bool[] standing = Enumerable.Range(0, 9).Select(i => ground.transform.GetChild(i).GetComponent<BoxCollider>().enabled).ToArray();
        Assert.Equal(new[] { false, false, false, false, false, true, false, true, true }, standing);
    }

    [Fact]
    public void ScoreAreaCountsTimeOnlyWhileThePlayerStandsInIt()
    {
        Session game = Session.Round("scoreMode 3");
        game.Do("run 60");
        // In score mode 3, the score area is scaled to 0.6 by 0.6, and 60 runs standing in it give
        // a score above 0.5.
        Assert.Equal(new Vector3(0.6f, 1, 0.6f), Find("ScoreArea").localScale);
        float score = Find("ScoreController").GetComponent<ScoreController>().rawScore;
        Assert.True(score > 0.5f);

        // The corner at (-8, -8) lies outside the area. The two runs let the score settle before
        // it is read, and it then stays frozen for 30 runs.
        Session.Put(-8, 1.3f, -8);
        game.Do("run 2");
        score = Find("ScoreController").GetComponent<ScoreController>().rawScore;
        game.Do("run 30");
        Assert.Equal(score, Find("ScoreController").GetComponent<ScoreController>().rawScore);
    }

    [Fact]
    public void FallingOffEndsTheRoundAndTheLoseScreenShowsTheScore()
    {
        Session game = Session.Round();
        game.Do("run 60");
        // At x 15 the player is past the ground. The fall freezes time, stores finalScore in Vars
        // and sets the field of view to 70.
        Session.Put(15, 1.3f, 0);
        game.Do("run 30");
        Assert.Equal(0f, Time.timeScale);
        float score = (float)Session.Vars["finalScore"];
        Assert.True(score > 1f);
        Assert.Equal(70f, Camera.main.fieldOfView);

        // For 80 runs the view narrows with no scene change. The lose screen then comes within 70
        // more runs and shows finalScore to three decimals.
        Assert.DoesNotContain("-- scene", game.Do("run 80"));
        Assert.True(Camera.main.fieldOfView < 70f);
        Assert.Contains("-- scene loseScreen", game.Do("run 70"));
        Assert.Contains("Score: " + score.ToString("F3"), game.Do("show"));
    }
}
