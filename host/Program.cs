// The start: does Unity's part and no more. It builds the scenes (Scenes.cs) and runs frames with input read from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Starts the scene named by the first argument, or build index 0 when there is none, then
    /// hands each line of standard input to Run until input ends; everything goes to the console.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : null, Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line, Console.Out);
    }

    /// <summary>
    /// The writer that Loaded and Click print to; Start and Run set it to the writer they were
    /// given, so scene-load lines land in the same stream as the command's own output.
    /// </summary>
    static TextWriter output = Console.Out;

    // starts the named scene afresh, else build index 0
    public static void Start(string scene, TextWriter writer)
    {
        // Invariant culture makes float.Parse in the commands read "0.5" with a dot on any
        // machine, and makes Vector3 print with dots in the "where" output.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        output = writer;
        // Registering must come first, because SceneManager.Start looks the name up among the
        // registered scenes and throws when it is not found.
        Scenes.Register();
        SceneManager.Start(scene);
    }

    public static void Loaded(Scene scene)
    {
        output.WriteLine("-- scene " + scene.name);
    }

    public static void Run(string line, TextWriter writer)
    {
        output = writer;
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Any failure (a bad number, an unknown key name, no object of that name) is logged and
        // the loop goes on; Click calls through reflection, which wraps a thrown exception in
        // TargetInvocationException, so the inner one is logged instead.
        try
        {
            Command(words, line, writer);
        }
        catch (Exception e)
        {
            // as Unity logs an exception and goes on
            Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    static void Command(string[] words, string line, TextWriter writer)
    {
        // The first word picks the command, e.g. "hold w space", "mouse 1.5 -2", "run 60", "click
        // Slider SetValue 3", "type some text", "show", "where Main Camera".
        switch (words[0])
        {
            case "hold":
                // Keys parse without regard to case, so "space" gives KeyCode.Space; the set
                // replaces the one held before, so "hold" alone releases every key.
                Input.Hold(words.Skip(1).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)));
                break;
            case "mouse":
                // Scroll defaults to 0; the values are stored and stay in effect until the next
                // mouse command.
                Input.Mouse(float.Parse(words[1]), float.Parse(words[2]), words.Length > 3 ? float.Parse(words[3]) : 0f);
                break;
            case "run":
                // A count of 0 or less runs no frames.
                for (int i = int.Parse(words[1]); i > 0; i--) World.Frame();
                break;
            case "click":
                Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "type":
                menuInputTerminalController terminal = Scripts<menuInputTerminalController>().First();
                // IndexOf plus 5 skips "type" and one space, so "type load 3" submits "load 3"
                // with any further spaces kept; First throws when no terminal is live, which only
                // the menu scene builds.
                terminal.GetComponent<TMP_InputField>().text = line.Substring(line.IndexOf("type") + 5);
                terminal.submitTerminal();
                break;
            case "show":
                foreach (TMP_Text text in Scripts<TMP_Text>().Where(t => t is TextMeshPro || t is TextMeshProUGUI)) writer.WriteLine(text.name + ": " + text.text);
                break;
            case "where":
                // Adding 6 skips "where" and a space, and Trim keeps inner spaces, so "where Main
                // Camera" finds that object; First throws if no live object has the name.
                string name = line.Substring(line.IndexOf("where") + 6).Trim();
                Transform t = World.Live().First(g => g.name == name).transform;
                writer.WriteLine(name + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
                break;
            default:
                writer.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Yields each live object's first component of type T, skipping objects without one; the query
    /// runs lazily, on each enumeration.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<T> Scripts<T>()
    {
        return World.Live().Select(g => g.GetComponent<T>()).Where(c => c != null);
    }

    // what a UI event wired in the editor does: the method, on each script of the object that has it
    static void Click(string objectName, string method, string arg)
    {
        // Only the first live object with the name is used, even when several share it.
        GameObject go = World.Live().FirstOrDefault(g => g.name == objectName);
        if (go == null)
        {
            output.WriteLine("no object " + objectName);
            return;
        }
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            // Only public instance methods are looked up; a name with several overloads makes
            // GetMethod throw AmbiguousMatchException, which Run logs.
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            // Every parameter gets the same argument converted to its type, so a method taking one
            // int with arg "3" gets 3; a method without parameters gets an empty array; a null arg
            // with a value-type parameter throws.
            m.Invoke(script, m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
    }
}
