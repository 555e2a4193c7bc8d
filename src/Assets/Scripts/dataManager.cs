/*
 * Keeps one instance alive across scene loads that holds world and preset data deserialised from
 * JSON. Load reads the world data from player.txt in the persistent data folder if that file
 * exists, and otherwise from the bundled levelsJSON asset; it always reads presets from
 * presetsJSON. Save writes the world data to player.txt, so later loads pick up the saved copy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
 
public class dataManager : MonoBehaviour
{
    public static dataManager Instance { get; private set; }
 
    private string file = "player.txt";
    public LevelClass levelObject;
    public PresetGroupClass presetObject;
    public WorldClass worldObject;
 
    public TextAsset levelsJSON;
    public TextAsset presetsJSON;
    private void Awake()
    {
        // Any later copy, for example one in a newly loaded scene, destroys itself so Instance
        // keeps pointing at the first one.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else
        {
            Destroy(gameObject);
        }
        
    }
 
    public void Save()
    {
        string json = JsonUtility.ToJson(worldObject);
        WriteToFile(levelsJSON, json);
    }
 
    public void Load()
    {
        // Starting from a fresh object means fields absent from the JSON keep their defaults
        // rather than values from an earlier load.
        worldObject = new WorldClass();
        // read it back
        JsonUtility.FromJsonOverwrite(System.IO.File.Exists(GetFilePath(file)) ? System.IO.File.ReadAllText(GetFilePath(file)) : this.ReadFromFile(levelsJSON), this.worldObject);
 
       // preset loading
       presetObject = new PresetGroupClass();
        JsonUtility.FromJsonOverwrite(this.ReadFromFile(presetsJSON), this.presetObject);
    }
 
    private void WriteToFile(TextAsset textAssetFile, string json)
    {
        // Always writes to player.txt under Application.persistentDataPath.
        System.IO.File.WriteAllText(GetFilePath(file), json);
    }
 
    private string ReadFromFile(TextAsset textAssetFile)
    {
        return textAssetFile.text;
    }
 
    private string GetFilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }
}
