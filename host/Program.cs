// The host: what the Unity player would do for the game. It registers the scenes, loads the first
// one, runs the frames and takes the user's input as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Maps each typed key word to the key Engine.Press receives; only these eight words work as
	/// key commands, and only when typed alone.
	/// </summary>
	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> {
		{ "q", KeyCode.Q }, { "w", KeyCode.W }, { "e", KeyCode.E }, { "space", KeyCode.Space },
		{ "a", KeyCode.A }, { "s", KeyCode.S }, { "b", KeyCode.B }, { "z", KeyCode.Z }
	};

	public static void Main (string[] args)
	{
		int scene = 0;
		string prefs = "playerprefs.txt";
		// Arguments are read in pairs. A lone trailing argument is skipped, an unknown flag prints
		// usage and exits before anything loads, and a non-numeric N makes int.Parse throw.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args [i] == "--scene") {
				scene = int.Parse (args [i + 1]);
			} else if (args [i] == "--seed") {
				// This is set before Launch, so random draws made while the first scene loads
				// already follow this seed.
				UnityEngine.Random.seed = int.Parse (args [i + 1]);
			} else if (args [i] == "--prefs") {
				prefs = args [i + 1];
			} else {
				Console.WriteLine ("usage: Host [--scene N] [--seed N] [--prefs FILE]");
				return;
			}
		}
		Launch (scene, prefs);
		string line;
		while ((line = Console.ReadLine ()) != null && Do (line)) {
		}
	}

	public static void Launch (int scene, string prefsFile)
	{
		// Prefs are opened before any scene is built, so scripts that read PlayerPrefs while
		// loading see the file's values.
		PlayerPrefs.Open (prefsFile);
		Scenes.Register ();
		Engine.LoadScene (scene);
		// Half a second of frames lets start-up run before the first command is read.
		Engine.Run (0.5f);
	}

	/// <summary>Runs one typed command; false when the user quits.</summary>
	public static bool Do (string line)
	{
		// A blank or all-space line splits into no words and is ignored.
		string[] words = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		string command = words [0].ToLowerInvariant ();
		float seconds;
		if (command == "quit") {
			return false;
		} else if (command == "show") {
			Console.Write (Show ());
			return true;
		} else if (command == "wait" && words.Length == 2 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			// This returns at once, so wait adds none of the extra half second that the other
			// input commands get.
			Engine.Run (seconds);
			return true;
		} else if (keys.ContainsKey (command) && words.Length == 1) {
			Engine.Press (keys [command]);
		} else if (command == "click" && words.Length > 1) {
			Click (words);
		} else if (command == "pause" || command == "resume") {
			Engine.Broadcast ("OnApplicationPause", command == "pause");
		} else {
			// Unknown commands print help and return without running any frames.
			Console.WriteLine ("commands: q w e space a s b z | click NAME [K] | wait SECONDS | pause | resume | show | quit");
			return true;
		}
		// Keys, clicks and pause or resume all end here, and then half a second runs so their
		// effects show.
		Engine.Run (0.5f);
		return true;
	}

	static void Click (string[] words)
	{
		int nth;
		int last = words.Length;
		// A trailing integer counts as an index only after at least one name word. "click Live 2"
		// finds the second Live, but "click 3" looks for an object named 3.
		if (words.Length > 2 && int.TryParse (words [last - 1], out nth)) {
			last--;
		} else {
			nth = 1;
		}
		string name = string.Join (" ", words, 1, last - 1);
		GameObject target = Engine.Find (name, nth);
		// While Engine.Find returns an object named MarkNotClickAll, every click is refused, GUI
		// buttons included.
		if (Engine.Find ("MarkNotClickAll") != null) {
			Console.WriteLine ("(input blocked)");
		} else if (target != null) {
			target.SendMessage ("OnClick");
		} else if (Engine.LastGuiButtons.Contains (name)) {
			Engine.ClickGui (name);
		} else {
			Console.WriteLine ("nothing called " + name + " to click");
		}
	}

	/// <summary>The screen as text.</summary>
	public static string Show ()
	{
		StringBuilder s = new StringBuilder ();
		foreach (GameObject o in Engine.Hierarchy ()) {
			if (!o.activeInHierarchy) {
				continue;
			}
			UILabel label = o.GetComponent<UILabel> ();
			UIButton button = o.GetComponent<UIButton> ();
			UITexture texture = o.GetComponent<UITexture> ();
			TextMesh mesh = o.GetComponent<TextMesh> ();
			// One object can print several lines, one for each of these components it carries.
			if (label != null) {
				s.AppendLine ("label " + o.name + ": " + Plain (label.text));
			}
			if (button != null) {
				s.AppendLine ("button " + o.name + (button.isEnabled ? "" : " (disabled)"));
			}
			if (texture != null && texture.mainTexture != null) {
				// Fill is shown only when below 1 and is truncated, so 0.375 prints 37%.
				s.AppendLine ("texture " + o.name + ": " + texture.mainTexture.name + (texture.fillAmount < 1 ? " " + (int)(texture.fillAmount * 100) + "%" : ""));
			}
			if (mesh != null) {
				s.AppendLine ("text " + o.name + ": " + Plain (mesh.text));
			}
		}
		if (Engine.LastGuiButtons.Count > 0) {
			s.AppendLine ("gui: " + string.Join (" | ", Engine.LastGuiButtons));
		}
		if (Engine.loadedLevel == 1 && manager.mg != null) {
			if (OpenPage_.op != null && OpenPage_.op.page != null) {
				s.AppendLine ("page " + OpenPage_.op.page.name.Replace ("(Clone)", ""));
			}
			Game (s);
		}
		return s.ToString ();
	}

	static void Game (StringBuilder s)
	{
		List<State> rows = manager._StateList;
		s.AppendLine ("lives " + manager.mg.UI.MyLive + ", points " + manager.mg.UI.MyPoint + ", tokens " + _data_character.token
			+ ", row " + manager.CountState + " of " + rows.Count);
		// Lists the current row and at most two after it, numbered from 1. With CountState 4 and
		// ten rows, it prints rows 5 to 7.
		for (int i = manager.CountState; i < rows.Count && i < manager.CountState + 3; i++) {
			if (rows [i] == null) {
				continue;
			}
			s.Append ("row " + (i + 1) + ":");
			string[] lanes = { " L", " C", " R" };
			for (int j = 0; j < 3; j++) {
				State_Box box = rows [i].stateObj [j];
				bool there = box != null && box.gameObject.activeSelf;
				// Each lane shows the box type and item type. It shows "taken" when the item
				// object is inactive, or -- when the box is missing or inactive.
				s.Append (lanes [j] + (there ? "[" + box._Boxtype + ", " + (box.Item.gameObject.activeSelf ? box.Item.itemtype.ToString () : "taken") + "]" : "--"));
			}
			s.AppendLine ();
		}
		s.Append ("scenery: camera size " + manager.mg.View.GetComponent<Camera> ().orthographicSize.ToString ("0.0", CultureInfo.InvariantCulture));
		Vector2 sky;
		if (Engine.Find ("Sky").GetComponent<MatreralMoveSet_> ().Materials_.offsets.TryGetValue ("_MainTex", out sky)) {
			s.Append (", sky offset " + sky.y.ToString ("0.00", CultureInfo.InvariantCulture));
		}
		s.Append (", tiles at y");
		Transform bg = manager.mg.BM.transform;
		for (int i = 0; i < bg.childCount; i++) {
			// Only children that carry Background_Moving are listed as tiles.
			if (bg.GetChild (i).GetComponent<Background_Moving> () != null) {
				s.Append (" " + bg.GetChild (i).position.y.ToString ("0.0", CultureInfo.InvariantCulture));
			}
		}
		s.AppendLine ();
	}

	static string Plain (string text)
	{
		// Colour tags of six hex digits and [-] are removed, so "[ff0000]Hi[-]" becomes "Hi".
		// Newlines become " / ", and null gives an empty string.
		return Regex.Replace (text ?? "", @"\[[0-9A-Fa-f]{6}\]|\[-\]", "").Replace ("\n", " / ").Trim ();
	}
}
