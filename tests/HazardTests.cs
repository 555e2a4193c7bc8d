using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
    // the round without the scene's moving obstacle, which would push the player away
    static Session Round(string settings)
    {
        Session game = Session.Round(settings);
        Object.Destroy(GameObject.Find("MovingObstacle"));
        return game;
    }

    [Fact]
    public void HoleWallCarriesThePlayerOnItThenGoesOrKillsInKillMode()
    {
        Session game = Round("enableBasicWalls true; basicWallsTimer 1");
        game.Do("run 160");
        GameObject wall = Program.Scripts<holeObstacleScript>().First().gameObject;
        Assert.Equal("Crushable", wall.tag);
        // jumps as it comes, lands on its top and rides it
        Vector3 ahead = wall.transform.position + wall.transform.forward * 2;
        Session.Put(ahead.x, 1.3f, ahead.z);
        game.Do("run 1");
        while (new Vector3(Session.Player.position.x - wall.transform.position.x, 0, Session.Player.position.z - wall.transform.position.z).magnitude > 0.7f) game.Do("run 1");
        game.Do("hold Space", "run 1", "hold", "run 30");
        Vector3 wallAt = wall.transform.position, playerAt = Session.Player.position;
        game.Do("run 90");
        Vector3 moved = wall.transform.position - wallAt;
        Assert.Equal(4.5f, new Vector3(moved.x, 0, moved.z).magnitude, 1);
        Assert.Equal(moved.x, (Session.Player.position - playerAt).x, 1);
        Assert.Equal(moved.z, (Session.Player.position - playerAt).z, 1);
        Assert.Equal(2.2f, Session.Player.position.y, 1);
        Assert.Equal(1f, Time.timeScale);

        // weighed down by the player on it
        wall.GetComponent<holeObstacleScript>().weightScale = -1;
        wallAt = wall.transform.position;
        game.Do("run 20");
        Assert.True(wall.transform.position.y - wallAt.y < -0.2f);

        // on the outer wall, out of its way
        Session.Put(11.5f, 3, 0);
        game.Do("run 420");
        Assert.Equal(2.3f, Session.Player.position.y, 1);
        Assert.True(wall == null);
        Assert.Equal(1f, Time.timeScale);

        game = Round("enableBasicWalls true; basicWallsTimer 1; basicWallsMode 1; collisionsToggle false");
        game.Do("run 200");
        Assert.Null(Program.Scripts<holeObstacleScript>().First().obstacle.GetComponent<BoxCollider>());
        game.Do("run 200");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CrusherDrawsItsLasersClosesOpensAndCrushesAPlayerInItsLine()
    {
        Session game = Round("enableCrusher true; crusherTimer 3; crusherDelay1 1; crusherDelay2 1; crusherDelay3 1");
        game.Do("run 185");
        crusherScript crusher = Program.Scripts<crusherScript>().First();
        Assert.Equal(2, crusher.topLasers.transform.childCount);
        Assert.Equal(2, crusher.bottomLasers.transform.childCount);
        float away = crusher.currPos > 0 ? crusher.currPos - 5 : crusher.currPos + 5;
        Session.Put(crusher.axis == 1 ? away : 0, 1.3f, crusher.axis == 1 ? 0 : away);
        game.Do("run 90");
        Assert.True(crusher.topCube.transform.localScale.magnitude > 15f);
        game.Do("run 90");
        Assert.True(crusher == null);
        Assert.Equal(1f, Time.timeScale);

        crusher = Program.Scripts<crusherScript>().First();
        Session.Put(crusher.axis == 1 ? crusher.currPos : 0, 1.3f, crusher.axis == 1 ? 0 : crusher.currPos);
        game.Do("run 50");
        Assert.Equal(1f, Time.timeScale);
        game.Do("run 60");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("LOSE COLLISION", game.Log.ToString());
    }

    [Fact]
    public void GrowBombLandsGrowsKillsOnTouchAndRisesAway()
    {
        Session game = Round("enableGrowBomb true; growBombTimer 1; growBombNumPerCluster 0");
        Session.Put(11.5f, 3, 0);
        game.Do("run 240");
        growBombScript boulder = Program.Scripts<growBombScript>().First();
        Assert.Null(boulder.GetComponent<Rigidbody>());
        Assert.Equal(1f, boulder.transform.position.y, 1);
        DropIndicatorScript indicator = boulder.transform.GetChild(1).GetComponent<DropIndicatorScript>();
        Assert.True(indicator.cylinderX.transform.localScale.y > 3f);

        game.Do("run 200");
        Assert.Equal(2, boulder.mode);
        Assert.True(boulder.transform.position.y > 2f);

        growBombScript growing = Program.Scripts<growBombScript>().First(b => b.mode == 1 && b.meshCol != null);
        Session.Put(growing.transform.position.x, 1.3f, growing.transform.position.z);
        game.Do("run 2");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SpikeBombCountsDownJumpsAndSpikesThePlayerOnIt()
    {
        Session game = Round("scoreMode 2; enableSpikeBomb true; spikeBombTimer 2.5; pickupsSpikeBomb true");
        // on the outer wall, out of reach of the bombs and their orbs
        Session.Put(11.5f, 3, 0);
        game.Do("run 155");
        SpikeBombScript first = Program.Scripts<SpikeBombScript>().First();
        LineRenderer laser = first.laserRed.GetComponent<LineRenderer>();
        float height = laser.GetPosition(0).y;
        game.Do("run 30");
        Assert.True(laser.GetPosition(0).y < height);
        GameObject orb = first.orb;

        game.Do("run 100");
        Assert.Equal(1.5f, first.transform.position.y);
        Assert.True(orb == null);

        game.Do("run 40");
        SpikeBombScript second = Program.Scripts<SpikeBombScript>().Last();
        Session.Put(second.orb.transform.position.x, 1.3f, second.orb.transform.position.z);
        game.Do("run 2");
        Assert.Equal(1f, Session.Player.GetComponent<PlayerController>().scoreController.GetComponent<ScoreController>().rawScore);

        Session.Put(second.transform.position.x, 1.3f, second.transform.position.z);
        game.Do("run 120");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("SPIKE BOMB COLLIDE", game.Log.ToString());
    }

    [Fact]
    public void ObstaclesCrossAndGoAndTheLaserStopsAtTheFirstBox()
    {
        Session game = Session.Round();
        Session.Put(-5, 1.3f, 5);
        LineRenderer laser = GameObject.Find("Laser").GetComponent<LineRenderer>();
        GameObject moving = GameObject.Find("MovingObstacle"), rising = GameObject.Find("RisingObstacle");
        game.Do("run 60");
        Assert.True((moving.transform.position - new Vector3(8, 0.9f, 0)).magnitude < 0.1f);
        Assert.True((rising.transform.position - new Vector3(0, -8, 8)).magnitude < 0.1f);
        Assert.Equal(new Vector3(5, 1.2f, -9), laser.GetPosition(0));
        Assert.Equal(new Vector3(5, 1.2f, 10), laser.GetPosition(1));

        game.Do("run 90");
        Assert.Equal(new Vector3(5, 1.2f, -0.5f), laser.GetPosition(1));

        game.Do("run 460");
        Assert.True(moving == null);
        Assert.True(rising == null);

        Object.Destroy(GameObject.Find("WallTop"));
        game.Do("run 2");
        Assert.Equal(new Vector3(0, 0, 5000), laser.GetPosition(1));
    }
}
