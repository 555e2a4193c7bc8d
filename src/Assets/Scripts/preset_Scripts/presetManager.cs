using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Public fields on serializable classes let JsonUtility fill them, so field names must match the
/// JSON keys.
/// </summary>
[System.Serializable]
public class PresetGroupClass
{
    public string presetGroupName;
    public List<PresetClass> presets;
}


[System.Serializable]
public class PresetClass{
    /// <summary>
    /// Presests is the structure which stores the data in each preset. This should mirror the structure of
    /// the JSON file for each preset.
    /// </summary>
    public string name;
    public string displayName;
    /// <summary>
    /// "none" means no base. Any other value loads preset 0 first.
    /// </summary>
    public string dependent;
    public List<FloatElement> floats;
    public List<BoolElement> bools;
}

[System.Serializable]
public class FloatElement{
    public string label;
    public float value;
}

[System.Serializable]
public class BoolElement{
    public string label;
    public bool value;
}
