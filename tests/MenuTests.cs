using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PresetListPagesForwardAndBackAndWraps()
    {
        Session game = new Session("menu");
        string shown = game.Do("run 1", "show");
        Assert.Contains("PresetContents: page 0/3", shown);
        Assert.Contains("tileSize - 4\n", shown);
        Assert.Contains("CurrentPresetLabel: Current Preset: Default", shown);

        Assert.Contains("page 1/3", game.Do("hold RightArrow", "run 1", "hold", "run 1", "show"));
        game.Do("hold LeftArrow", "run 1", "hold", "run 1");
        Assert.Contains("page 3/3", game.Do("hold LeftArrow", "run 1", "hold", "run 1", "show"));
        Assert.Contains("page 0/3", game.Do("hold RightArrow", "run 1", "show"));
    }

    [Fact]
    public void TerminalSetsVariablesByTheirTypeAndLoadsPresets()
    {
        Session game = new Session("menu");
        game.Do("run 1");

        Assert.Contains("tileSize - 5\n", game.Do("type tileSize 5", "show"));
        Assert.Equal(5f, Session.Vars["tileSize"]);

        game.Do("type numOrbs 7; playerTeleport false");
        Assert.Equal(7f, Session.Vars["numOrbs"]);
        Assert.Equal(false, Session.Vars["playerTeleport"]);

        game.Do("type tileSize abc");
        Assert.Contains("ERROR PARSING INPUTTED VALUE", game.Log.ToString());
        Assert.Equal(5f, Session.Vars["tileSize"]);

        game.Do("type bogus 3");
        Assert.False(Session.Vars.ContainsKey("bogus"));

        game.Do("type tileSize 6 7");
        Assert.Contains("error: 2 arguments were not supplied", game.Log.ToString());
        Assert.Equal(5f, Session.Vars["tileSize"]);

        Assert.Contains("CurrentPresetLabel: Current Preset: 2", game.Do("type load preset2", "show"));
        Assert.Equal(2f, Session.Vars["scoreMode"]);
        Assert.Equal(10f, Session.Vars["playerMoveSpeed"]);
        Assert.Equal("", UnityEngine.GameObject.Find("Terminal").GetComponent<TMPro.TMP_InputField>().text);
    }

    [Fact]
    public void PlayLoadsTheNextSceneInBuildOrder()
    {
        Session game = new Session("menu");
        Assert.Contains("-- scene sss", game.Do("run 1", "click MainMenu PlayGame", "run 1"));
    }

    [Fact]
    public void SettingsLoadPresetsByNameClearAndCalculate()
    {
        Session game = new Session("menu");
        game.Do("run 1", "click Settings loadPresetName preset5");
        Assert.Equal(true, Session.Vars["enableBasicWalls"]);
        Assert.Equal(4f, Session.Vars["basicWallsTimer"]);
        Assert.Equal(10f, Session.Vars["playerMoveSpeed"]);
        game.Do("click Settings loadPresetName presetTutorial");
        Assert.Equal(true, Session.Vars["enableFallingTiles"]);
        Assert.Equal(false, Session.Vars["enableBasicWalls"]);

        game.Do("click Settings loadPresetName preset9");
        Assert.Contains("PRESET NAME NOT FOUND", game.Log.ToString());
        Assert.Equal(true, Session.Vars["enableFallingTiles"]);

        game.Do("click Settings loadPresetName default");
        SettingsScript settings = SettingsScript.Instance;
        Assert.Equal(20f, settings.GetCalculation("worldSize"));
        Assert.Equal(6f, settings.GetCalculation("scoreAreaSize"), 4);
        Assert.Equal(20f, settings.GetCalculation("basicWallsArea"));
        Assert.Equal(0f, settings.GetCalculation("volume"));
        game.Do("type groundMode 1; worldSize 30");
        Assert.Equal(30f, settings.GetCalculation("worldSize"));
        Assert.Equal(9f, settings.GetCalculation("scoreAreaSize"), 4);

        game.Do("click Settings clearVariables");
        Assert.Empty(Session.Vars);
        Assert.Empty(settings.currentVariables);
    }

    [Fact]
    public void PresetFilesWithBlankLinesLoadWholeAndReadDotDecimalsInAnyCulture()
    {
        Session game = new Session("menu");
        game.Do("run 1");
        TextAsset file = new TextAsset("{\nname,blank\n}\n{\ntileSize,2.5\n\nextraScale,0.5\n}\n{\nenableCrusher,true\n}\n");
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            SettingsScript.Instance.loadPresetFile(file, false);
            Assert.Equal(2.5f, Session.Vars["tileSize"]);
            Assert.Equal(0.5f, Session.Vars["extraScale"]);
            Assert.Equal(true, Session.Vars["enableCrusher"]);

            game.Do("click Settings loadPresetName default");
            GameObject.Find("MainMenu").GetComponent<MainMenuScript>().loadPresetFile(file, false);
            Assert.Equal(2.5f, Session.Vars["tileSize"]);
            Assert.Equal(0.5f, Session.Vars["extraScale"]);
            Assert.Equal(true, Session.Vars["enableCrusher"]);
        }
        finally
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }

    [Fact]
    public void SliderShowsItsTitleAndValue()
    {
        Session game = new Session("menu");
        Assert.Contains("SliderTitle: Tile Size", game.Do("run 1", "show"));
        Assert.Contains("SliderValue: 7", game.Do("click Slider ValueChange 7", "show"));
    }
}
