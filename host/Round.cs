// The round's scene "sss", built in code as the editor's scene holds it, with Unity's primitive sizes (a cube is 1 unit, a plane 10).
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Solid gives a primitive cube, with collider; otherwise the object carries only a
    /// MeshRenderer and has no collider at all.
    /// </summary>
    static GameObject Cube(string name, GameObject parent = null, bool solid = true)
    {
        GameObject cube = solid ? GameObject.CreatePrimitive(PrimitiveType.Cube) : new GameObject();
        cube.name = name;
        if (!solid) cube.AddComponent<MeshRenderer>();
        if (parent != null) cube.transform.parent = parent.transform;
        return cube;
    }

    /// <summary>
    /// The box is a trigger unless told otherwise.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = true)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A child at the given local offset, carrying a trigger box of the given size centred on its
    /// own origin.
    /// </summary>
    static GameObject Sensor(string name, GameObject parent, Vector3 at, Vector3 size)
    {
        GameObject sensor = new GameObject(name);
        sensor.transform.parent = parent.transform;
        sensor.transform.localPosition = at;
        Box(sensor, Vector3.zero, size);
        return sensor;
    }

    /// <summary>
    /// A trigger sphere carrying OrbScript, handed to World.Prefab; Round passes it to the score
    /// controller and on to the spike bomb spawner.
    /// </summary>
    static GameObject Orb()
    {
        GameObject orb = new GameObject("ScoreOrb");
        orb.AddComponent<MeshRenderer>();
        orb.AddComponent<SphereCollider>().isTrigger = true;
        orb.AddComponent<OrbScript>();
        World.Prefab(orb);
        return orb;
    }

    static void Round()
    {
        // The loader is built first because the camera below is given it.
        GameObject loader = Loader();

        // the player
        PlayerController player = Add<PlayerController>("Player");
        player.gameObject.AddComponent<CharacterController>();
        player.transform.position = new Vector3(0, 3, 0);
        player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The side sensors sit 0.55 out in local space; scaled by the player's 0.8 that is 0.44
        // units in the world, and each 0.3 by 1 by 0.8 box becomes 0.24 by 0.8 by 0.64.
        player.sensorPosX = Sensor("sensor posX", player.gameObject, new Vector3(0.55f, 0, 0), new Vector3(0.3f, 1, 0.8f));
        player.sensorNegX = Sensor("sensor negX", player.gameObject, new Vector3(-0.55f, 0, 0), new Vector3(0.3f, 1, 0.8f));
        player.sensorPosZ = Sensor("sensor posZ", player.gameObject, new Vector3(0, 0, 0.55f), new Vector3(0.8f, 1, 0.3f));
        player.sensorNegZ = Sensor("sensor negZ", player.gameObject, new Vector3(0, 0, -0.55f), new Vector3(0.8f, 1, 0.3f));
        // The bottom sensor is kept in no field and, unlike the four side sensors, gets no
        // PlayerSensorScript below.
        Sensor("sensor bottom", player.gameObject, new Vector3(0, -1, 0), new Vector3(0.8f, 0.2f, 0.8f));
        // The hover cube has no parent and no collider, and its renderer starts hidden.
        player.hoverCube = Cube("HoverCube", null, false);
        player.hoverCube.GetComponent<MeshRenderer>().enabled = false;
        // The projectile prefab is half scale, with a Rigidbody but no collider added here.
        GameObject projectile = new GameObject("Projectile");
        projectile.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        projectile.AddComponent<MeshRenderer>();
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<playerProjectileScript>();
        World.Prefab(projectile);
        player.projectile = projectile;
        // Both containers are empty objects; OrbHolder is shared with the score controller below.
        player.projectileContainer = new GameObject("Projectiles");
        player.orbHolder = new GameObject("OrbHolder");

        // the camera
        Camera camera = MainCamera();
        player.camera = camera.gameObject;
        CameraController view = camera.gameObject.AddComponent<CameraController>();
        view.target = player.transform;
        view.pivot = new GameObject("Pivot").transform;
        view.LevelLoader = loader;
        view.rotateSpeed = 5f;
        view.maxViewAngle = 45f;
        // Minimum and maximum view angle are both 45.
        view.minViewAngle = 45f;

        // the score
        ScoreController score = Add<ScoreController>("ScoreController");
        player.scoreController = score.gameObject;
        // Only the four side sensors get PlayerSensorScript.
        foreach (GameObject sensor in new[] { player.sensorPosX, player.sensorNegX, player.sensorPosZ, player.sensorNegZ }) sensor.AddComponent<PlayerSensorScript>();
        score.player = player.gameObject;
        score.topText = Add<TextMeshPro>("ScoreTop").gameObject;
        score.bottomText = Add<TextMeshPro>("ScoreBottom").gameObject;
        score.leftText = Add<TextMeshPro>("ScoreLeft").gameObject;
        score.rightText = Add<TextMeshPro>("ScoreRight").gameObject;
        score.backboard = Cube("Backboard", null, false);
        // The backboard is built without a collider and scaled to 10 by 4 by 0.5.
        score.backboard.transform.localScale = new Vector3(10, 4, 0.5f);
        score.scoreOrb = Orb();
        // The orb prefab keeps a reference back to the score controller.
        score.scoreOrb.GetComponent<OrbScript>().scoreController = score.gameObject;
        score.orbHolder = player.orbHolder;
        score.scoreGUI = Add<TextMeshProUGUI>("ScoreGUI");
        score.scoreArea = Add<scoreAreaScript>("ScoreArea");
        score.scoreArea.gameObject.AddComponent<MeshRenderer>();
        score.scoreArea.transform.position = new Vector3(0, 0.5f, 0);
        // With the object at y 0.5 and the box centred 1 higher and 2 tall, the trigger spans y
        // 0.5 to 2.5 and x and z from -5 to 5, the size of a 10-unit plane.
        Box(score.scoreArea.gameObject, new Vector3(0, 1, 0), new Vector3(10, 2, 10));

        // the ground: a tile prefab whose first child holds the tile's script and trigger
        GroundController ground = Add<GroundController>("Ground");
        ground.player = player.gameObject;
        ground.scoreController = score.gameObject;
        GameObject tile = Cube("Tile");
        tileGroundScript tileTop = Sensor("TileTop", tile, Vector3.zero, new Vector3(1, 0.4f, 1)).AddComponent<tileGroundScript>();
        // Sensor put the box at the centre; moving it to 0.7 with a height of 0.4 makes it span
        // local y 0.5 to 0.9, a slab on the cube's top face, which lies at 0.5.
        tileTop.GetComponent<BoxCollider>().center = new Vector3(0, 0.7f, 0);
        tileTop.defaultMaterial = Material("TileDefault");
        tileTop.secondMaterial = Material("TileTouched");
        tileTop.delayIndicator = Cube("DelayIndicator", tile, false);
        // At 0.48 the indicator sits just under the tile's top face at 0.5.
        tileTop.delayIndicator.transform.localPosition = new Vector3(0, 0.48f, 0);
        // The tile's own renderer shares the very Material instance held as the tile script's
        // default.
        tile.GetComponent<MeshRenderer>().sharedMaterial = tileTop.defaultMaterial;
        World.Prefab(tile);
        ground.tileGround = tile;
        ground.sideHoleGround = Cube("SideHoleGround");
        // Turned 45 degrees about the vertical axis.
        ground.sideHoleGround.transform.rotation = Quaternion.Euler(0, 45, 0);
        ground.sideHoleGround.AddComponent<GroundScript>();

        WallController walls = Add<WallController>("Walls");
        // The four walls are solid cubes under Walls, left at unit scale and the parent's origin.
        walls.wallTop = Cube("WallTop", walls.gameObject);
        walls.wallBottom = Cube("WallBottom", walls.gameObject);
        walls.wallLeft = Cube("WallLeft", walls.gameObject);
        walls.wallRight = Cube("WallRight", walls.gameObject);

        JumpProgressScript jumps = Add<JumpProgressScript>("JumpProgress");
        jumps.player = player.gameObject;
        // The progress bar prefab has no collider.
        jumps.progressBarPrefab = Cube("ProgressBar", null, false);
        World.Prefab(jumps.progressBarPrefab);
        jumps.completeProgressMaterial = Material("ProgressComplete");
        jumps.incompleteProgressMaterial = Material("ProgressIncomplete");

        dropShadowScript shadow = Add<dropShadowScript>("DropShadow");
        shadow.player = player.gameObject;
        // The shadow plane is a child object carrying only a MeshRenderer.
        shadow.plane = Add<MeshRenderer>("ShadowPlane", shadow.gameObject).gameObject;

        Add<LightController>("Directional Light").transform.position = new Vector3(0, 3, 0);

        // The orb prefab is passed on so the spike bomb spawner can hold it too.
        Hazards(score.scoreOrb);
    }

    static void Hazards(GameObject scoreOrb)
    {
        // hole walls
        SpawnerScript walls = Add<SpawnerScript>("WallSpawner");
        walls.obstacleContainer = new GameObject("Obstacles");
        // The hole obstacle object itself becomes the spawner's prefab, holding one material for
        // each of its three states.
        holeObstacleScript wall = Add<holeObstacleScript>("HoleObstacle");
        wall.obstacleMaterialPush = Material("WallPush");
        wall.obstacleMaterialKill = Material("WallKill");
        wall.obstacleMaterialNoColl = Material("WallNoCollision");
        World.Prefab(wall.gameObject);
        walls.obstacle = wall.gameObject;

        // crushers
        crusherScript crusher = Add<crusherScript>("Crusher");
        crusher.topCube = Cube("TopCube", crusher.gameObject);
        crusher.bottomCube = Cube("BottomCube", crusher.gameObject);
        // Both crusher halves are tagged "Crushable"; the two laser objects are empty children.
        crusher.topCube.tag = "Crushable";
        crusher.bottomCube.tag = "Crushable";
        crusher.topLasers = new GameObject("TopLasers");
        crusher.topLasers.transform.parent = crusher.transform;
        crusher.bottomLasers = new GameObject("BottomLasers");
        crusher.bottomLasers.transform.parent = crusher.transform;
        World.Prefab(crusher.gameObject);
        // The spawner is given the crusher prefab.
        Add<crusherSpawnerController>("CrusherSpawner").crusher = crusher.gameObject;

        // grow bombs, each carrying its drop indicator
        growBombScript boulder = Add<growBombScript>("Boulder");
        boulder.gameObject.AddComponent<MeshRenderer>();
        // A 0.3-scale child without a collider.
        boulder.smallSphere = Cube("SmallSphere", boulder.gameObject, false);
        boulder.smallSphere.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        // The indicator is a child of the boulder, so it is part of the boulder prefab; the
        // spawner is also handed this same indicator object below.
        DropIndicatorScript indicator = Add<DropIndicatorScript>("DropIndicator", boulder.gameObject);
        indicator.cylinderX = Cube("CylinderX", indicator.gameObject, false);
        indicator.cylinderZ = Cube("CylinderZ", indicator.gameObject, false);
        // Turning cylinderZ 90 degrees about the vertical axis sets it a quarter turn from
        // cylinderX, so the two form a cross.
        indicator.cylinderZ.transform.rotation = Quaternion.Euler(0, 90, 0);
        indicator.boulder = boulder.gameObject;
        World.Prefab(boulder.gameObject);
        BoulderSpawnerScript boulders = Add<BoulderSpawnerScript>("BoulderSpawner");
        boulders.boulder = boulder.gameObject;
        boulders.dropIndicator = indicator.gameObject;

        // spike bombs: spikes under the ground, and two lasers
        SpikeBombScript spikeBomb = Add<SpikeBombScript>("SpikeBomb");
        spikeBomb.gameObject.AddComponent<MeshRenderer>();
        // Two trigger bars 3 long and 1.6 tall, centred 1 below the bomb, cross at right angles
        // and span y -1.8 to -0.2 relative to it, all below its origin.
        spikeBomb.spikes1 = Sensor("Spikes1", spikeBomb.gameObject, new Vector3(0, -1, 0), new Vector3(3, 1.6f, 0.5f));
        spikeBomb.spikes2 = Sensor("Spikes2", spikeBomb.gameObject, new Vector3(0, -1, 0), new Vector3(0.5f, 1.6f, 3));
        spikeBomb.spikes1.AddComponent<SpikeBombCollider>();
        spikeBomb.spikes2.AddComponent<SpikeBombCollider>();
        spikeBomb.laserRed = Add<LineRenderer>("LaserRed", spikeBomb.gameObject).gameObject;
        spikeBomb.laserWhite = Add<LineRenderer>("LaserWhite", spikeBomb.gameObject).gameObject;
        World.Prefab(spikeBomb.gameObject);
        SpikeBombController spikeBombs = Add<SpikeBombController>("SpikeBombSpawner");
        spikeBombs.spikeBomb = spikeBomb.gameObject;
        spikeBombs.scoreOrb = scoreOrb;

        // the moving and rising obstacles and the laser
        ObstacleController moving = Cube("MovingObstacle").AddComponent<ObstacleController>();
        moving.mode = 1;
        moving.moveSpeed = 2f;
        RisingObstacleScript rising = Cube("RisingObstacle").AddComponent<RisingObstacleScript>();
        rising.mode = 2;
        rising.moveSpeed = 2f;
        LaserScript laser = Add<LaserScript>("Laser");
        laser.gameObject.AddComponent<LineRenderer>();
        // The laser carries a LineRenderer and is placed at (5, 1.2, -9).
        laser.transform.position = new Vector3(5, 1.2f, -9);
    }
}
