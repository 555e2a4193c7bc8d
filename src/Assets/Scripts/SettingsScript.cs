/*
 * Keeps one persistent store of game settings, a Hashtable of boxed float or bool values keyed by
 * label, which the other scripts read in Start. It can be filled from a named text preset in a
 * brace-delimited line format, from a JSON string, or from a preset group held by dataManager.
 * Each loader either clears the store first or overlays onto it. GetCalculation derives world
 * sizes from the stored tile and size settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsScript : MonoBehaviour
{
    /// <summary>
    /// EVERYTHING TO DO WITH SELECTING A PERSET 
    /// param:  string - preset - name of preset that has been selected in main menu
    ///         bool   - clear  - boolean whether previous preset should be cleared before new one is loaded
    /// 
    /// </summary> 
    public TextAsset fileDefault;
    public TextAsset filePreset1;
    public TextAsset filePreset2;
    public TextAsset filePreset3;
    public TextAsset filePreset4;
    public TextAsset filePreset5;
    public TextAsset filePreset6;
    public TextAsset filePreset7;
    public TextAsset fileTutorial;

    PresetGroupClass presetObj;


    public static SettingsScript Instance { get; private set; }
    /// <summary>
    /// The first instance becomes Instance and survives scene loads; any later copy, such as one
    /// from reloading a scene that contains it, destroys itself so only one store exists.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each known name reloads from scratch with clear set; an unknown name only logs a warning and
    /// leaves the current settings in place.
    /// </summary>
    public void loadPresetName(string preset)
    {
        Debug.LogFormat("load preset: `{0}`", preset);
        switch (preset)
        {
            case "default":
                loadPresetFile(fileDefault, true);
                break;
            case "preset1":
                loadPresetFile(filePreset1, true);
                break;
            case "preset2":
                loadPresetFile(filePreset2, true);
                break;
            case "preset3":
                loadPresetFile(filePreset3, true);
                break;
            case "preset4":
                loadPresetFile(filePreset4, true);
                break;
            case "preset5":
                loadPresetFile(filePreset5, true);
                break;
            case "preset6":
                loadPresetFile(filePreset6, true);
                break;
            case "preset7":
                loadPresetFile(filePreset7, true);
                break;

            case "presetTutorial":
                loadPresetFile(fileTutorial, true);
                break;

            default:
                Debug.LogWarning("PRESET NAME NOT FOUND");
                break;
        }
    }

    public void clearVariables()
    {
        Instance.Vars.Clear();
        Instance.currentVariables.Clear();
    }

    /// <summary>
    /// Readers unbox with the exact stored type, and a missing key returns null, which throws when
    /// cast to a value type, so every label a script reads must be present after loading.
    /// </summary>
    public Hashtable Vars = new Hashtable();
    /// <summary>
    /// Filled only by loadPresetFile, with the labels it newly added.
    /// </summary>
    public List<string> currentVariables = new List<string>();

    public void loadPresetJSONString(string json, bool clear)
    {
        if (clear)
        {
            Instance.Vars.Clear();
            Instance.currentVariables.Clear();
        }

        // The indexer adds or overwrites, so if a label is in both lists the bool wins because it
        // is written second; this path ignores the dependent field and currentVariables.
        PresetClass preset = JsonUtility.FromJson<PresetClass>(json);
        foreach (FloatElement entry in preset.floats)
        {
            Instance.Vars[entry.label] = entry.value;
        }
        foreach (BoolElement entry in preset.bools)
        {
            Instance.Vars[entry.label] = entry.value;
        }
    }

    public void loadPresetJSON(int index, bool clear)
    {
        presetObj = dataManager.Instance.presetObject;
        Debug.LogFormat("Loading preset: {0}", presetObj.presets[index].displayName);

        if (clear)
        {
            Instance.Vars.Clear();
            Instance.currentVariables.Clear();
        }

        //If there is a dependency, load it first
        if (presetObj.presets[index].dependent != "none")
        {
            // A preset with a dependency first reloads preset 0 into a cleared store, whatever
            // name dependent holds, and then its own values overlay that base.
            loadPresetJSON(0, true);
        }

        int updateVariables = 0;
        int newVariables = 0;
        foreach (FloatElement entry in presetObj.presets[index].floats)
        {
            // ContainsKey chooses between overwrite and Add, because Hashtable.Add throws on an
            // existing key; the two counters only feed the log line.
            if (Instance.Vars.ContainsKey(entry.label))
            {
                Instance.Vars[entry.label] = entry.value;
                updateVariables++;
            }
            else
            {
                Instance.Vars.Add(entry.label, entry.value);
                newVariables++;
            }
        }

        foreach (BoolElement entry in presetObj.presets[index].bools)
        {
            if (Instance.Vars.ContainsKey(entry.label))
            {
                Instance.Vars[entry.label] = entry.value;
                updateVariables++;
            }
            else
            {
                Instance.Vars.Add(entry.label, entry.value);
                newVariables++;
            }
        }


        Debug.LogFormat("Preset Loaded. {0} new variables added, {1} variables updated", newVariables, updateVariables);
    }

    public void loadPresetFile(TextAsset file, bool clear)
    {

        // In this format, lines starting with '{' are skipped and each line starting with '}'
        // moves to the next section: section 0 is a header, section 1 holds "label,value" floats
        // and section 2 holds "label,value" bools. The split drops empty lines.
        string[] lines = file.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        int mode = 0;
        if (clear)
        {
            Instance.Vars.Clear();
            Instance.currentVariables.Clear();
        }

        for (int i = 0; i < lines.Length; i++)
        {
            string[] nums = lines[i].Split(","[0]);
            if (lines[i][0] == '{')
            {
                continue;
            }
            if (lines[i][0] == '}')
            {
                mode++;
                continue;
            }
            if (mode == 0)
            {
                // A header line labelled dependent loads the default file first without clearing,
                // whatever follows the comma, so this file's later values override the defaults.
                if (nums[0] == "dependent")
                {
                    Debug.Log("match dependent");
                    loadPresetFile(fileDefault, false);
                }

                continue;
            }

            // Existing labels are overwritten in place; new ones fall through to be added and
            // recorded in currentVariables.
            if (Instance.Vars.ContainsKey(nums[0]))
            {

                if (mode == 0)
                {
                    continue;
                }
                else if (mode == 1)
                {
                    // Invariant culture fixes the decimal point, so "2.5" parses as 2.5 under any
                    // system locale; malformed text throws FormatException.
                    Instance.Vars[nums[0]] = float.Parse(nums[1], System.Globalization.CultureInfo.InvariantCulture);
                    continue;
                }
                else if (mode == 2)
                {
                    // bool.Parse accepts true or false in any letter case and throws on anything
                    // else.
                    Instance.Vars[nums[0]] = bool.Parse(nums[1]);
                    continue;
                }
            }

            Instance.currentVariables.Add(nums[0]);
            if (mode == 0)
            {
                Instance.Vars.Add(nums[0], int.Parse(nums[1]));
            }
            else if (mode == 1)
            {
                Instance.Vars.Add(nums[0], float.Parse(nums[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            else if (mode == 2)
            {
                Instance.Vars.Add(nums[0], bool.Parse(nums[1]));
            }
        }


    }

    /// <summary>
    /// Unknown names return 0. With groundMode 0 the side comes from tiles, so tileSize 2 and
    /// numberOfTiles 10 give 20; any other mode reads worldSize directly. The two area results
    /// scale that side by a fraction, so scoreArea 0.5 gives 10.
    /// </summary>
    public float GetCalculation(string calculation)
    {
        if (calculation == "worldSize")
        {
            if ((int)(float)Vars["groundMode"] == 0)
            {
                return ((float)Vars["tileSize"] * (float)Vars["numberOfTiles"]);
            }
            else
            {
                return ((float)Vars["worldSize"]);
            }
            
        }
        else if (calculation == "scoreAreaSize")
        {
            if ((int)(float)Vars["groundMode"] == 0)
            {
                return ((float)Vars["tileSize"] * (float)Vars["numberOfTiles"]) * (float)Vars["scoreArea"];
            }
            else
            {
                return ((float)Vars["worldSize"]) * (float)Vars["scoreArea"];
            }

        }
        else if (calculation == "basicWallsArea")
        {
            if ((int)(float)Vars["groundMode"] == 0)
            {
                return ((float)Vars["tileSize"] * (float)Vars["numberOfTiles"]) * (float)Vars["basicWallsArea"];
            }
            else
            {
                return ((float)Vars["worldSize"]) * (float)Vars["basicWallsArea"];
            }

        }
        else
        {
            return 0.0f;
        }
    }

}
