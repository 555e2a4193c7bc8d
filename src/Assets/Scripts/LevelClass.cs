/*
 * Serializable data for a world map: a world lists levels and points, each level refers to a point
 * and a preset by index, and each point holds a location, an index and an int array of paths.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class WorldClass
{
    public string worldName;
    public List<LevelClass> levels;
    public List<PointClass> points;
}

[System.Serializable]
public class LevelClass
{
    public int pointIndex;
    public int presetIndex;
    public string displayName;
    public string description;
    public string type;
}

[System.Serializable]
public class PointClass
{
    public Vector3 location;
    public int index;
    public int[] paths;


}
