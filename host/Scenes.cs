// The scenes, built in code as the editor's scenes hold them: objects, components, inspector values and prefabs.
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    // build order
    public static void Register()
    {
        // Registration order gives the build indices: intro 0, menu 1, sss 2, levelSelect 3,
        // loseScreen 4, so Start(null) builds the intro; AddScene moves a re-added name to the
        // end, but re-registering all five in this order keeps the indices.
        SceneManager.AddScene("intro", Intro);
        SceneManager.AddScene("menu", Menu);
        SceneManager.AddScene("sss", Round);
        SceneManager.AddScene("levelSelect", LevelSelect);
        SceneManager.AddScene("loseScreen", LoseScreen);
        // Removing before adding leaves exactly one handler however often Register runs; removing
        // a handler that isn't there does nothing.
        SceneManager.sceneLoaded -= Program.Loaded;
        SceneManager.sceneLoaded += Program.Loaded;
    }

    static TextAsset Data(string file)
    {
        // The file is read from Assets/Scripts/data beside the executable each time a scene is
        // built; a missing file throws during that build.
        return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "Scripts", "data", file)));
    }

    /// <summary>
    /// A new object holding one component of type T, optionally placed under a parent.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static Material Material(string name)
    {
        // Each call makes a new material named as given, so two calls with one name give distinct
        // objects.
        return new Material(Shader.Find("Standard")) { name = name };
    }

    /// <summary>
    /// Intro, menu and level select build this; the round and the lose screen do not.
    /// </summary>
    static GameObject Settings()
    {
        SettingsScript settings = Add<SettingsScript>("Settings");
        settings.fileDefault = Data("default.txt");
        settings.filePreset1 = Data("preset1.txt");
        settings.filePreset2 = Data("preset2.txt");
        settings.filePreset3 = Data("preset3.txt");
        settings.filePreset4 = Data("preset4.txt");
        settings.filePreset5 = Data("preset5.txt");
        settings.filePreset6 = Data("preset6.txt");
        settings.filePreset7 = Data("preset7.txt");
        settings.fileTutorial = Data("tutorial.txt");
        // The data manager shares the object with SettingsScript.
        dataManager data = settings.gameObject.AddComponent<dataManager>();
        data.levelsJSON = Data("levels.json");
        data.presetsJSON = Data("presets.json");
        return settings.gameObject;
    }

    static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        // The tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        return camera;
    }

    static GameObject Loader()
    {
        LevelLoader loader = Add<LevelLoader>("LevelLoader");
        // The crossfade Animator sits on a child of the loader.
        loader.crossFade = Add<Animator>("CrossFade", loader.gameObject).gameObject;
        return loader.gameObject;
    }

    static void Intro()
    {
        Settings();
        MainCamera();
        Add<IntroController>("IntroController").levelLoader = Loader();
    }

    static void Menu()
    {
        Settings();
        MainCamera();
        MainMenuScript menu = Add<MainMenuScript>("MainMenu");
        // The menu gets the default and presets 1 to 4 only, while the settings object holds 1 to
        // 7 and the tutorial.
        menu.filePresetDefault = Data("default.txt");
        menu.filePreset1 = Data("preset1.txt");
        menu.filePreset2 = Data("preset2.txt");
        menu.filePreset3 = Data("preset3.txt");
        menu.filePreset4 = Data("preset4.txt");
        menu.textPresetContents = Add<TextMeshProUGUI>("PresetContents");
        menu.textCurrentPresetLabel = Add<TextMeshProUGUI>("CurrentPresetLabel");

        TMP_InputField field = Add<TMP_InputField>("Terminal");
        field.textComponent = Add<TextMeshProUGUI>("TerminalText", field.gameObject);
        menuInputTerminalController terminal = field.gameObject.AddComponent<menuInputTerminalController>();
        // terminalInputField is given the text child, not the field's object; the "type" command
        // sets the field's text on this object and calls submitTerminal.
        terminal.terminalInputField = field.textComponent.gameObject;
        terminal.MainMenu = menu.gameObject;

        SliderScript slider = Add<SliderScript>("Slider");
        slider.TitleText = Add<TextMeshProUGUI>("SliderTitle", slider.gameObject);
        slider.ValueText = Add<TextMeshProUGUI>("SliderValue", slider.gameObject);
        slider.title = "Tile Size";
        // The slider starts titled "Tile Size" at 4.
        slider.value = 4;
    }

    static void LevelSelect()
    {
        Settings();
        GameObject loader = Loader();

        // The map point is a primitive cube with collider, its two labels as children, and then
        // becomes a prefab.
        mapPointScript point = GameObject.CreatePrimitive(PrimitiveType.Cube).AddComponent<mapPointScript>();
        point.name = "MapPoint";
        point.levelMaterial = Material("Level");
        point.pointMaterial = Material("Point");
        point.labelLocation = Add<TextMeshPro>("LocationLabel", point.gameObject);
        point.labelIndex = Add<TextMeshPro>("IndexLabel", point.gameObject);
        World.Prefab(point.gameObject);

        levelSelectInfoScreen info = Add<levelSelectInfoScreen>("InfoBoard");
        levelSelectScript marker = GameObject.CreatePrimitive(PrimitiveType.Cube).AddComponent<levelSelectScript>();
        marker.name = "MapMarker";
        marker.textLevelTitle = Add<TextMeshPro>("LevelTitle", info.gameObject);
        marker.textLevelDescrip = Add<TextMeshPro>("LevelDescription", info.gameObject);
        marker.mapPoint = point.gameObject;
        marker.levelLoader = loader;
        marker.infoScreen = info.gameObject;
        // Marker and info board hold references to each other.
        info.playerObj = marker.gameObject;

        Camera camera = MainCamera();
        marker.camera = camera.gameObject;
        // The info board's pivot is the same transform the level-select camera turns around.
        info.pivot = new GameObject("Pivot");
        LevelSelectCamera view = camera.gameObject.AddComponent<LevelSelectCamera>();
        view.target = marker.transform;
        view.pivot = info.pivot.transform;
        view.LevelLoader = loader;
        view.infoBoard = info.gameObject;
        view.rotateSpeed = 5f;
        view.maxViewAngle = 45f;
        view.minViewAngle = 45f;
    }

    static void LoseScreen()
    {
        // The lose screen builds no Settings object.
        MainCamera();
        LoseController lose = Add<LoseController>("LoseController");
        lose.textScore = Add<TextMeshProUGUI>("Score");
        lose.levelLoader = Loader();
    }
}
