/*
 * Load sets Build as the scene builder, creates the GameSession and requests the level, which Host
 * builds on the next frame. Main then prints what the last frame drew, turns each typed line into
 * a click, a drag or a key press, and runs time on. The tests call Load and Run directly and share
 * Host's static state.
 */
using System;
using UnityEngine;

// Does the engine's part: builds the level that a scene would hold and runs frames from typed commands.
public static class Program
{
	static GUISkin skin;
	
	static void Main()
	{
		Load();
		while (!Host.quit)
		{
			Console.WriteLine(string.Join(Environment.NewLine, Host.drawn) + Environment.NewLine + ">");
			string line = Console.ReadLine();
			if (line == null)
				break;
			string[] word = line.Split(' ');
			KeyCode key;
			// A click passes everything after "click ", so labels with spaces such as "Restart
			// Level" survive. "drag 1 0.75" sets slider 1, and a KeyCode name such as Escape
			// presses that key.
			if (word[0] == "click")
				Host.Click(line.Substring(6));
			else if (word[0] == "drag")
				Host.Drag(int.Parse(word[1]), float.Parse(word[2]));
			else if (Enum.TryParse(word[0], out key))
				Host.Press(key);
			// "wait 2" runs 40 frames, and any other line runs 10.
			Run(word[0] == "wait" ? float.Parse(word[1]) : 0.5f);
		}
	}
	
	// GameSession outlives level loads, so it is made once, before the first.
	public static void Load()
	{
		skin = new GUISkin();
		Host.BuildScene = Build;
		GameSession session = new GameObject("GameSession").AddComponent<GameSession>();
		session.quitAppEnabled = true;
		session.cheatsEnabled = true;
		// LoadLevel only records the name. The single frame below builds the scene, then calls
		// Start, Update and OnGUI on it.
		Application.LoadLevel("Level");
		Run(0.05f);
	}
	
	public static void Run(float seconds)
	{
		// Frames are a fixed 0.05 s, so the count is seconds times 20, rounded: 0.55 gives 11
		// frames and 1.1 gives 22.
		for (int frames = (int)Math.Round(seconds * 20); frames > 0; frames--)
			Host.Frame(0.05f);
	}
	
	// "MainMenu" is left empty: there is no main menu in this code.
	static void Build(string scene)
	{
		if (scene != "Level")
			return;
		new GameObject("Camera").AddComponent<Camera>();
		new GameObject("GUIManager").AddComponent<GUIManager>();
		GameGUI gui = new GameObject("GameGUI").AddComponent<GameGUI>();
		gui.skin = skin;
		gui.localMessageArrow = new Texture2D { name = "arrow" };
		gui.iconLMB = new Texture2D { name = "iconLMB" };
		gui.iconRMB = new Texture2D { name = "iconRMB" };
		gui.iconMMB = new Texture2D { name = "iconMMB" };
		gui.iconTask = new Texture2D { name = "iconTask" };
		new GameObject("PauseMenu").AddComponent<PauseMenu>().skin = skin;
		new GameObject("RuleEditor").AddComponent<RuleEditor>();
		new GameObject("Overlord").AddComponent<Overlord>().transform.position = new Vector3(0, 0, 10);
		new GameObject("Tutorial").AddComponent<Tutorial>();
		new GameObject("Player").AddComponent<PlayerCamControl>();
		TStacio first = TStacio.Make(null, "Right click to go on.");
		TStacio.Make(first, "This one goes by itself.", GameEvent.Null, GameEvent.Null, false, 5.0f);
	}
}
