/*
 * Runs console-style commands typed into a TextMeshPro input. Commands are separated by
 * semicolons. A command starting with "load " loads a named preset through MainMenuScript. A
 * two-word command sets an existing SettingsScript variable, parsed to match the type of its
 * current value. After all commands run, the preset text is refreshed and the input is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class menuInputTerminalController : MonoBehaviour
{
    public GameObject terminalInputField;
    public GameObject MainMenu;

    public void submitTerminal() // when player submits a terminal command
    {

        // get text from input field
        string raw = terminalInputField.GetComponent<TextMeshProUGUI>().text;

        // reset text
        gameObject.GetComponent<TMP_InputField>().text = "";

        Debug.Log(raw);

        // Newlines become spaces before splitting, e.g. "speed 2.5;\njump true" yields "speed 2.5"
        // and " jump true".
        string[] components = raw.Replace('\n', ' ').Replace('\r', ' ').Split(';');

        // execute commands
        foreach (string com in components)
        {
            string[] parts = com.Split(' ');

            // convert array to list so it can be cut short
            List<string> array = new List<string>();
            // Splitting on single spaces leaves empty entries where spaces repeat or lead, so they
            // are dropped to get the real word count.
            foreach (string x in parts)
            {
                if (!string.IsNullOrEmpty(x))
                {
                    array.Add(x);
                }
            }
            parts = array.ToArray();

            Debug.LogFormat("command: {0}", com);

            // A segment with one word or none is skipped without a message.
            if (parts.Length > 1)
            {

                // The prefix must start the untrimmed segment, and everything after its five
                // characters is passed on as the preset name, spaces included.
                if (com.StartsWith("load "))
                {
                    Debug.LogFormat("loading the preset: {0}", com.Remove(0, 5));
                    MainMenu.GetComponent<MainMenuScript>().loadPreset(com.Remove(0, 5));
                }
                else if (parts.Length == 2)
                {
                    Debug.LogFormat("command: {0}. components: `{1}` and `{2}`", com, parts[0], parts[1]);
                    if (SettingsScript.Instance.Vars.Contains(parts[0]))
                    {
                        Debug.LogFormat("updating variable `{0}` to value `{1}`", parts[0], parts[1]);

                        Debug.Log(SettingsScript.Instance.Vars[parts[0]].GetType());

                        // The new value is parsed according to the runtime type of the stored
                        // value. Types other than float, int and bool, and names not in Vars, are
                        // ignored without a message.
                        switch (SettingsScript.Instance.Vars[parts[0]].GetType().ToString())
                        {
                            case "System.Single":
                                // U+200B zero-width spaces are trimmed from the ends before
                                // parsing; float parsing follows the current culture's decimal
                                // separator.
                                if (float.TryParse(parts[1].Trim('\u200B'), out float outValueFloat))
                                {
                                    SettingsScript.Instance.Vars[parts[0]] = outValueFloat;
                                }
                                else
                                {
                                    Debug.Log("ERROR PARSING INPUTTED VALUE");
                                }
                                break;
                            case "System.Int32":
                                if (int.TryParse(parts[1].Trim('\u200B'), out int outValueInt))
                                {
                                    SettingsScript.Instance.Vars[parts[0]] = outValueInt;
                                }
                                else
                                {
                                    Debug.Log("ERROR PARSING INPUTTED VALUE");
                                }
                                break;
                            case "System.Boolean":
                                if (bool.TryParse(parts[1].Trim('\u200B'), out bool outValueBool))
                                {
                                    SettingsScript.Instance.Vars[parts[0]] = outValueBool;
                                }
                                else
                                {
                                    Debug.Log("ERROR PARSING INPUTTED VALUE");
                                }
                                break;
                        }
                    }
                }
                else
                {
                    Debug.LogFormat("error: 2 arguments were not supplied. command: `{0}`", com);
                }
            }
        }

        MainMenu.GetComponent<MainMenuScript>().updatePresetText();
        gameObject.GetComponent<TMP_InputField>().text = "";
    }
}
