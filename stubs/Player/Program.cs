// Stand-in for the engine's player program: reads the options, then runs the game through Player.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		Player.Options options = new Player.Options();
		for (int i = 0; i < args.Length; i++)
		{
			string value = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i])
			{
				case "--frames": options.Frames = int.Parse(value); i++; break;
				case "--script": options.Script = File.ReadAllText(value); i++; break;
				case "--width": options.Width = int.Parse(value); i++; break;
				case "--height": options.Height = int.Parse(value); i++; break;
				case "--prefs": options.PrefsPath = value; i++; break;
				case "--scene": options.FirstScene = value; i++; break;
				default:
					Console.Error.WriteLine("usage: Player [--frames N] [--script FILE] [--width W] [--height H] [--prefs FILE] [--scene NAME]");
					return 2;
			}
		}
		Player.Run(options, Console.Out);
		return 0;
	}
}
