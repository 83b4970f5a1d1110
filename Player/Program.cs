// The start: stands in for the Unity player on the device. It registers the game's scenes, loads
// scene 0 (or the scene named as its argument, as the editor would open it), runs frames, and between frames reads typed lines that stand for the touch screen:
//   click <object path> [method] | type <object path> <text> | screen | wait <seconds> | quit
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();

		Scenes.Register();
		if (args.Length > 0) Engine.LoadScene(args[0]); else Engine.LoadScene(0);
		while (!Engine.QuitRequested)
		{
			if (lines.TryTake(out string line, 0))
			{
				if (!Run(line.Trim())) break;
			}
			else if (lines.IsCompleted) break;
			else { Engine.Frame(); Thread.Sleep(33); }
		}
		return 0;
	}

	static bool Run(string line)
	{
		string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "click": Touch.Click(w[1], w.Length > 2 ? w[2] : null); break;
				case "type": Touch.Type(w[1], w.Length > 2 ? w[2] : string.Empty); break;
				case "screen": Console.Write(Touch.Screen()); break;
				case "wait": for (int n = (int)(float.Parse(w[1], CultureInfo.InvariantCulture) * 30); n > 0; n--) { Engine.Frame(); Thread.Sleep(33); } break;
				case "quit": return false;
				default: Console.WriteLine("? click <path> [method] | type <path> <text> | screen | wait <seconds> | quit"); break;
			}
		}
		catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("? " + e.Message);
		}
		return true;
	}
}
