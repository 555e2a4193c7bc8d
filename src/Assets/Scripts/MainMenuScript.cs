/*
 * Preset menu: loads settings from text preset files into SettingsScript's shared Vars table and
 * currentVariables list, and shows them as pages of "name - value" lines. Start loads the default
 * preset and shows page 0; the arrow keys page with wrap-around; loadPreset maps a button label to
 * a file. A file is read in blocks closed by '}': the first block holds name and dependent lines,
 * the second float values and the third bool values, each as name,value.
 */
using System.Collections.Generic;
using UnityEngine;

using TMPro;

public class MainMenuScript : MonoBehaviour {

	public TextAsset filePresetDefault;
	public TextAsset filePreset1;
	public TextAsset filePreset2;
	public TextAsset filePreset3;
	
	public TextAsset filePreset4;

	public TextMeshProUGUI textPresetContents;
	
	public int page;
	public int maxPage;
	public int itemsPerPage;
	public TextMeshProUGUI textCurrentPresetLabel;


	void Start () {
		page = 0;
		maxPage = 3;

		itemsPerPage = 15;
		textCurrentPresetLabel.text = "Current Preset: Default";
		loadPresetFile(filePresetDefault, true);
		updatePresetText();
	}

	void Update() {

		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;

		if(Input.GetKeyDown(KeyCode.LeftArrow)) {
			page -= 1;
			// Wraps around, so left from page 0 goes to the last page.
			if (page < 0) page = maxPage;
			updatePresetText();
		}

		if(Input.GetKeyDown(KeyCode.RightArrow)){
			page += 1;
			if (page > maxPage) page = 0;
			updatePresetText();
		}
		
	}
	
	// called from start button
	public void PlayGame ()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
	}
	

	public void updatePresetText(){
		textPresetContents.text = "page " + page + "/" + maxPage + "\n\n";

		// Integer division: 31 variables at 15 per page gives 2, meaning pages 0 to 2.
		maxPage = (int) Mathf.Floor((SettingsScript.Instance.currentVariables.Count / itemsPerPage));
		Debug.LogFormat("max page: {0}", maxPage);
        // Page p lists indices p*15 to p*15+14, stopping early at the end of the list.
        for (int i = page * itemsPerPage; i <= page * itemsPerPage + (itemsPerPage - 1); i++) {
            if (SettingsScript.Instance.currentVariables.Count <= i) {
				break;
				
			}
			textPresetContents.text += (SettingsScript.Instance.currentVariables[i]);
			textPresetContents.text += " - ";
			textPresetContents.text += (SettingsScript.Instance.Vars[SettingsScript.Instance.currentVariables[i]]);
			textPresetContents.text += "\n";
        }

		
	}

	public void loadPreset(string preset) {

		Debug.LogFormat("load preset: {0}", preset);
		
		Debug.Log(preset);
		// The label's last character is dropped before matching, so "preset1" must arrive with one
		// extra trailing character.
		preset = preset.Remove(preset.Length - 1, 1);
		switch (preset) {
			case "default":
				loadPresetFile(filePresetDefault, true);
				textCurrentPresetLabel.text = "Current Preset: Default";
				break;
			case "preset1":
				loadPresetFile(filePreset1, true);
				textCurrentPresetLabel.text = "Current Preset: 1";
				break;
			case "preset2":
				loadPresetFile(filePreset2, true);
				textCurrentPresetLabel.text = "Current Preset: 2";
				break;
			case "preset3":
				loadPresetFile(filePreset3, true);
				textCurrentPresetLabel.text = "Current Preset: 3";
				break;
			case "preset4":
				loadPresetFile(filePreset4, true);
				textCurrentPresetLabel.text = "Current Preset: 4";
				break;
			default:
				Debug.Log("no match");
				break;
		}
		updatePresetText();

	}

	public void loadPresetFile(TextAsset file, bool clear) {
		Debug.Log("loading preset");
		// Splitting on both CR and LF with empty entries removed accepts either line ending and
		// drops blank lines, so lines[i][0] below always has a character.
		string[] lines = file.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		int stage = 0;

		// Only a top-level load clears; the dependent base load passes false so it fills the table
		// being built instead of wiping it.
		if (clear) {
			SettingsScript.Instance.Vars.Clear();
			SettingsScript.Instance.currentVariables.Clear();

		}
		

		for (int i = 0; i < lines.Length; i++) {
			string[] args = lines[i].Split(","[0]);
			if (lines[i][0] == '{') {
				continue;
			}
			else if (lines[i][0] == '}') {
				stage += 1;
				continue;
			}

			switch (stage) {
				case 0:
					if (args[0] == "name") {
						//name
					} else if (args[0] == "dependent") {
						Debug.Log("match dependent");
						// Loads the default file first without clearing, so this preset's later
						// float and bool lines override the default values. The nested call keeps
						// its own stage count.
						loadPresetFile(filePresetDefault, false);
					}
					break;

				default:
					// A known key is overwritten in place, so currentVariables keeps one entry for
					// it in its first position; a new key is appended.
					if (SettingsScript.Instance.Vars.ContainsKey(args[0])) {
						Debug.LogFormat("UPDATED hashtable: {0} = {1}, previously {2}", args[0], args[1], SettingsScript.Instance.Vars[args[0]]);
						switch(stage) {
							case 0:
								continue;
							case 1:
								SettingsScript.Instance.Vars[args[0]] = float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture);
								continue;
							case 2:
								SettingsScript.Instance.Vars[args[0]] = System.Convert.ToBoolean(args[1]);
								continue;
						} 
					} else {
						Debug.Log("else");
						SettingsScript.Instance.currentVariables.Add(args[0]);
						switch (stage) {
							case 0: //int
								SettingsScript.Instance.Vars.Add(args[0],int.Parse(args[1]));
								break;
							case 1: //float
								SettingsScript.Instance.Vars.Add(args[0],float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture));
								
								break;
							case 2: //bool
								SettingsScript.Instance.Vars.Add(args[0],System.Convert.ToBoolean(args[1]));
								break;
						}
						Debug.LogFormat("ADDED to hashtable: {0} = {1}", args[0], args[1]);
					}

					break;
			}
		}

		
		


	}

}
