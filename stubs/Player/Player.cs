// Stand-in for the engine's player: builds each scene's objects (Scenes.cs), loads the first scene
// and runs frames with input read from a small script. No game logic lives here.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Player
{
	public sealed class Options
	{
		public int Frames = 1500;
		public string Script = "";
		public int Width = 1024;
		public int Height = 768;
		public string PrefsPath = "PlayerPrefs.json";
		public string FirstScene = "OSLogos";
	}

	/// <summary>
	/// One event a line: `frame down x y`, `frame move x y`, `frame up`, or `frame key KeyCode`
	/// (pressed for that frame). x and y are screen pixels from the top left. `#` starts a comment.
	/// </summary>
	public static Dictionary<int, List<string[]>> ParseScript(string script)
	{
		Dictionary<int, List<string[]>> events = new Dictionary<int, List<string[]>>();
		foreach (string rawLine in script.Split('\n'))
		{
			string line = rawLine.Split('#')[0].Trim();
			if (line.Length == 0)
			{
				continue;
			}
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int frame = int.Parse(words[0]);
			if (!events.ContainsKey(frame))
			{
				events[frame] = new List<string[]>();
			}
			events[frame].Add(words);
		}
		return events;
	}

	/// <summary>Runs the game; prints `stage: ClassName` at each stage switch and the engine's log.</summary>
	public static void Run(Options options, TextWriter output)
	{
		Dictionary<int, List<string[]>> events = ParseScript(options.Script);
		TextWriter oldOut = Console.Out;
		Console.SetOut(output);
		try
		{
			Engine.Reset();
			Engine.PlayerPrefsPath = options.PrefsPath;
			Engine.SetScreen(options.Width, options.Height, 160f);
			Scenes.AddAll();
			Application.LoadLevel(options.FirstScene);

			Stage shown = null;
			List<KeyCode> keysDown = new List<KeyCode>();
			for (int frame = 0; frame < options.Frames && !Engine.QuitRequested; frame++)
			{
				foreach (KeyCode key in keysDown)
				{
					Engine.KeyUp(key);
				}
				keysDown.Clear();
				if (events.ContainsKey(frame))
				{
					foreach (string[] e in events[frame])
					{
						Feed(e, options.Height, keysDown);
					}
				}
				Engine.Frame();

				Game game = FindGame();
				Stage current = game != null ? game.StageManager.StageCurrent : null;
				if (current != shown && current != null)
				{
					output.WriteLine("stage: " + current.GetType().Name);
				}
				shown = current;
			}
		}
		finally
		{
			Console.SetOut(oldOut);
		}
	}

	private static void Feed(string[] e, int height, List<KeyCode> keysDown)
	{
		switch (e[1])
		{
			case "down": Engine.PointerDown(float.Parse(e[2]), height - float.Parse(e[3])); break;
			case "move": Engine.PointerMove(float.Parse(e[2]), height - float.Parse(e[3])); break;
			case "up": Engine.PointerUp(0f, 0f); break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), e[2]);
				Engine.KeyDown(key);
				keysDown.Add(key);
				break;
			default: throw new FormatException("unknown input event: " + string.Join(" ", e));
		}
	}

	private static Game FindGame()
	{
		GameObject gameObject = GameObject.Find(Scenes.GameObjectName);
		return gameObject != null ? gameObject.GetComponent<Game>() : null;
	}
}
