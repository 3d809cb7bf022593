// The start: plays Unity's part. Registers the scene builders, loads Menu, then runs the typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Runs the game from the console. It sets device options, loads Menu, then turns each input
	/// line into one command followed by a few frames.
	/// </summary>
	public static class Program
	{
		/// Options: --offline (no internet), --language NAME (the device's SystemLanguage).
		public static void Main(string[] args)
		{
			if (args.Contains("--offline")) StandIn.SetInternet(NetworkReachability.NotReachable);
			int languageOption = Array.IndexOf(args, "--language");
			// NAME must follow --language and be a SystemLanguage name; case is ignored.
			if (languageOption >= 0) StandIn.SetSystemLanguage((SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[languageOption + 1], true));
			Scenes.Register();
			StandIn.LoadScene("Menu");
			// Five frames let Menu start up before the first command is read.
			StandIn.Frames(5);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!Run(line.Trim())) break;
				// The quit flag is checked after every command, so a quit button ends the loop.
				if (StandIn.QuitRequested) { Console.WriteLine("(the application quit)"); break; }
			}
			// PlayerPrefs are saved both on quit and when input runs out.
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The invariant culture means "1.5" always parses with a dot.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// NAME#N names the Nth active object called NAME (rows copied from one prefab share their names).
		static GameObject Target(string name)
		{
			int hash = name.LastIndexOf('#'), n;
			// hash > 0 needs a name before the '#'. "Row#2" gives the second active "Row" in
			// SceneObjects order, and an out-of-range n gives null. A suffix that is not a number
			// falls back to Find on the whole text.
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n))
				return StandIn.SceneObjects.Where(g => g.activeInHierarchy && g.name == name.Substring(0, hash)).ElementAtOrDefault(n - 1);
			return StandIn.Find(name);
		}

		static bool Run(string line)
		{
			var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			GameObject target = words.Length > 1 ? Target(words[1]) : null;
			int gui;
			// "click GUI3" clicks IMGUI button index 2 from the last frame, but only when no
			// object is named GUI3.
			if (words[0] == "click" && target == null && words[1].StartsWith("GUI") && int.TryParse(words[1].Substring(3), out gui) && gui >= 1 && gui <= StandIn.GUIButtons.Count)
			{
				StandIn.ClickGUIButton(gui - 1);
				StandIn.Frames(3);
				return true;
			}
			// key and wait take a key name or a number, so only they may have no matching object.
			if (words.Length > 1 && target == null && words[0] != "key" && words[0] != "wait")
			{
				Console.WriteLine("no object named " + words[1]);
				return true;
			}
			switch (words[0])
			{
				case "quit": return false;
				// screen and wait return at once, so they skip the three frames below. wait
				// advances time by itself.
				case "screen": Screen(); return true;
				case "click":
					if (!StandIn.Click(target)) Console.WriteLine(words[1] + " takes no click");
					break;
				case "key": StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
				case "type":
					var field = target.GetComponent<InputField>();
					// Words from the third on are joined with single spaces, because empty entries
					// were dropped in the split.
					field.text = string.Join(" ", words.Skip(2));
					// onEndEdit is invoked by hand, as when the user finishes editing.
					field.onEndEdit.Invoke(field.text);
					break;
				case "drag": StandIn.Drag(target, new Vector2(Number(words[2]), Number(words[3]))); break;
				case "move": target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
				case "wait": StandIn.Wait(Number(words[1])); return true;
				default: Console.WriteLine("commands: screen, click NAME, key KEYCODE, type NAME TEXT, drag NAME DX DY, move NAME X Y Z, wait SECONDS, quit"); return true;
			}
			StandIn.Frames(3);
			return true;
		}

		/// Prints the active UI: each object with a Text, InputField, Slider, Image fill or Button, then the IMGUI
		/// buttons drawn in the last frame (GUI1, GUI2, ... for `click`).
		static void Screen()
		{
			Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			foreach (var go in StandIn.SceneObjects.Where(g => g.activeInHierarchy))
			{
				var parts = new System.Collections.Generic.List<string>();
				var text = go.GetComponent<Text>();
				// A Text is printed only when enabled and non-empty, with newlines flattened to
				// spaces.
				if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add("\"" + text.text.Replace("\n", " ") + "\"");
				var input = go.GetComponent<InputField>();
				if (input != null) parts.Add("input \"" + input.text + "\"");
				var slider = go.GetComponent<Slider>();
				if (slider != null) parts.Add("slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
				var image = go.GetComponent<Image>();
				// Only fills below 1 are printed, so full images add nothing.
				if (image != null && image.enabled && image.fillAmount < 1f) parts.Add("fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
				var button = go.GetComponent<Button>();
				if (button != null && button.enabled) parts.Add(button.interactable ? "[button]" : "[button, off]");
				// A button counts as tinted when its Image colour is anything but white.
				if (button != null && image != null && !image.color.Equals(Color.white)) parts.Add("tinted");
				if (parts.Count > 0) Console.WriteLine("  " + go.name + ": " + string.Join(" ", parts));
			}
			var gui = StandIn.GUIButtons;
			// Numbering starts at 1 to match the GUIn names that Run accepts.
			for (int i = 0; i < gui.Count; i++) Console.WriteLine("  GUI" + (i + 1) + ": \"" + gui[i].Replace("\n", " ") + "\" [gui button]");
		}
	}
}
