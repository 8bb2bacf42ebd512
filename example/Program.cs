// The start: builds the game's scenes on the engine stand-in, starts in HomeScene and runs typed commands, one
// a line (see README.md). The tests run the same commands through Commands.Run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// The platform is set before the scenes are registered and the first one is loaded, so scripts
	/// in the first scene that read Application.platform see the chosen value.
	/// </summary>
	public static void Start(RuntimePlatform platform)
	{
		Engine.Reset();
		Application.platform = platform;
		Scenes.Register();
		Engine.LoadScene("HomeScene");
	}

	public static string Run(string line)
	{
		// Splitting on spaces with empty entries dropped means repeated spaces make no empty
		// words, and a blank or all-space line gives no words at all, which the first case answers
		// with an empty reply.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": return "";
				case "frames":
					// A missing N reaches the catch as IndexOutOfRangeException and a non-number
					// as FormatException, so both get the usage text.
					Engine.Frames(int.Parse(w[1]));
					return "frame " + Time.frameCount + ", " + Application.loadedLevelName;
				case "press":
					// The object is looked up by name with GameObject.Find, which in Unity finds
					// only active objects, so an object in a hidden panel gives the "no active
					// object" reply.
					GameObject go = GameObject.Find(w[1]);
					if (go == null) return "no active object " + w[1];
					// The optional fourth word goes through Parse, so "press GameManager
					// SetupTutType 2" sends the int 2; with no fourth word the message carries
					// null.
					go.SendMessage(w[2], w.Length > 3 ? Parse(w[3]) : null);
					return "sent " + w[2] + " to " + w[1];
				case "click":
					// X and Y are read with the invariant culture, so "1.5" parses the same in
					// every locale; z is always 0.
					Input.Click(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0));
					Engine.Step();
					return "clicked at " + w[1] + " " + w[2] + ", frame " + Time.frameCount;
				case "key":
					// Key names are matched ignoring case, so "escape" and "Escape" both work; an
					// unknown name throws ArgumentException, which the catch turns into the usage
					// text.
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					Engine.Step();
					return "key " + w[1] + ", frame " + Time.frameCount + ", " + Application.loadedLevelName;
				case "show": return Show(w.Length > 1 ? w[1] : "");
				case "prefs":
					StringBuilder sb = new StringBuilder();
					// Each word is split at "=": "a=1=2" sets a to 1, and a word with no "="
					// throws partway through, leaving the earlier keys already set.
					for (int i = 1; i < w.Length; i++) PlayerPrefs.SetInt(w[i].Split('=')[0], int.Parse(w[i].Split('=')[1]));
					foreach (KeyValuePair<string, object> p in PlayerPrefs.All()) sb.Append(p.Key + "=" + p.Value + "\n");
					return sb.ToString().TrimEnd();
				// "quit" appears here but is stopped by Main before Run is called; passed to Run
				// directly it lands in this branch.
				default: return "unknown command " + w[0] + " (frames, press, click, key, show, prefs, quit)";
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			return "usage: frames N | press OBJECT METHOD [ARG] | click X Y | key NAME | show [FILTER] | prefs [KEY=VALUE ...] | quit";
		}
	}

	/// <summary>
	/// Tries int first, then float, then bool, then leaves the word as a string: "3" gives int 3,
	/// "2.5" gives float 2.5, "true" gives a bool, and "abc" stays "abc".
	/// </summary>
	static object Parse(string arg)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(arg, out i)) return i;
		if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(arg, out b)) return b;
		return arg;
	}

	// The scene, then each object a player would see (active, not scaled to nothing) by path, those whose line
	// holds FILTER, identical lines counted once; a block's "Renderer" child is left out; GameManager with its counts.
	static string Show(string filter)
	{
		// The scene line is always first and is never filtered out, so a filter that matches
		// nothing still returns it.
		List<string> lines = new List<string> { "scene " + Application.loadedLevelName };
		foreach (GameObject go in Engine.SceneObjects())
		{
			// Any direct child of an object with a BlockController is skipped, whatever its name;
			// a grandchild of the block is still listed.
			if (!go.activeInHierarchy || go.transform.parent != null && go.transform.parent.GetComponent<BlockController>() != null) continue;
			string path = go.name;
			// An object is hidden when its own x or y scale, or that of any ancestor, is exactly
			// zero; the game scene's item images, scaled to (0, 1, 0), stay out of the listing
			// until their x scale changes.
			bool hidden = go.transform.localScale.x == 0 || go.transform.localScale.y == 0;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
			{
				path = t.name + "/" + path;
				hidden |= t.localScale.x == 0 || t.localScale.y == 0;
			}
			if (hidden) continue;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UIButton button = go.GetComponent<UIButton>();
			SpriteRenderer art = go.GetComponent<SpriteRenderer>();
			BlockController block = go.GetComponent<BlockController>();
			GameManager gm = go.GetComponent<GameManager>();
			if (label != null) path += " text=\"" + label.text + "\"" + (label.enabled ? "" : " (disabled)");
			if (sprite != null) path += " spriteName=" + sprite.spriteName;
			if (art != null && art.sprite != null) path += " sprite=" + art.sprite.name;
			if (button != null) path += " normalSprite=" + button.normalSprite + " isEnabled=" + button.isEnabled;
			if (block != null) path += " type=" + block.type + " state=" + block.state + " row=" + block.row + " column=" + block.column + " at " + block.transform.localPosition;
			if (gm != null) path += " " + gm.gameState + " " + gm.touchState + " moves=" + gm.movePerLevel + " score=" + gm.winScore + " gifts=" + gm.numGift
				+ " items=" + gm.numItem1 + "," + gm.numItem2 + "," + gm.numItem3 + "," + gm.numItem4 + "," + gm.numItem5;
			// A plain, case-sensitive substring match; the empty default filter matches every
			// line.
			if (path.Contains(filter)) lines.Add(path);
		}
		StringBuilder sb = new StringBuilder();
		// Only neighbouring identical lines are merged, so three "A" lines in a row print once as
		// "A (x3)", while an "A" separated from the others by a different line prints again.
		for (int i = 0, n; i < lines.Count; i += n)
		{
			for (n = 1; i + n < lines.Count && lines[i + n] == lines[i]; n++) { }
			sb.Append(lines[i] + (n > 1 ? " (x" + n + ")" : "") + "\n");
		}
		return sb.ToString().TrimEnd();
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		// The value after --platform must match a RuntimePlatform name exactly; with no flag, or
		// with the flag as the last word, LinuxPlayer is used.
		int i = Array.IndexOf(args, "--platform");
		Commands.Start(i >= 0 && i + 1 < args.Length ? (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]) : RuntimePlatform.LinuxPlayer);
		// Reading ends at the end of input or at a line that trims to "quit"; each reply is
		// printed on its own line.
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.WriteLine(Commands.Run(line));
	}
}
