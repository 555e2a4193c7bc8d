using System;
using System.Collections;
using System.IO;
using Xunit;

// the engine is one static world: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// a scene started afresh through the host, driven by its commands
public class Session
{
    public readonly StringWriter Log = new StringWriter();

    public Session(string scene)
    {
        Console.SetError(Log);
        Program.Start(scene, new StringWriter());
    }

    public string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Program.Run(command, output);
        return output.ToString();
    }

    public static Hashtable Vars
    {
        get { return SettingsScript.Instance.Vars; }
    }
}
