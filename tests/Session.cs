using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// the engine is one static world: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// a scene started afresh through the host, driven by its commands
public class Session
{
    public readonly StringWriter Log = new StringWriter();

    public Session(string scene)
    {
        // Errors written during the session collect in Log instead of the console.
        Console.SetError(Log);
        Program.Start(scene, new StringWriter());
    }

    public string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        // Commands run in order, and every command's output lands in the one returned string.
        foreach (string command in commands) Program.Run(command, output);
        return output.ToString();
    }

    // the round, started from the menu with the settings typed at its terminal
    public static Session Round(string settings = null)
    {
        Session game = new Session("menu");
        game.Do("run 1");
        if (settings != null) game.Do("type " + settings);
        game.Do("click MainMenu PlayGame", "run 2");
        return game;
    }

    public static Transform Player
    {
        // The leading slash matches only a root-level object named Player.
        get { return GameObject.Find("/Player").transform; }
    }

    // sets the player down at x, y, z, as its teleport does
    public static void Put(float x, float y, float z)
    {
        // An enabled controller can override a direct position change, so it is switched off
        // around the move.
        Player.GetComponent<CharacterController>().enabled = false;
        Player.position = new Vector3(x, y, z);
        Player.GetComponent<CharacterController>().enabled = true;
    }

    public static Hashtable Vars
    {
        get { return SettingsScript.Instance.Vars; }
    }
}
