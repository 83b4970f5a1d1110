// The start: stands in for the Unity player on the device. It registers the game's scenes, loads
// scene 0 (or the scene named as its argument, as the editor would open it), runs frames, and between frames reads typed lines that stand for the touch screen:
//   click <object path> [method] | type <object path> <text> | screen | wait <seconds> | scene <name> | quit
// and the host's own events: physics contacts, finger gestures, native messages, the app's pause:
//   collide|enter|leave <object path> <other path> | drag <dx> <dy> | tap <x> <y>
//   native <object> <method> [text] | pause true|false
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
				case "scene": Engine.LoadScene(w[1]); break;
				case "wait": for (int n = (int)(float.Parse(w[1], CultureInfo.InvariantCulture) * 30); n > 0; n--) { Engine.Frame(); Thread.Sleep(33); } break;
				case "collide": Touch.Collide(Touch.Visible(w[1]), Touch.Visible(w[2])); break;
				case "enter": Touch.Trigger(Touch.Visible(w[1]), Touch.Visible(w[2])); break;
				case "leave": Touch.Trigger(Touch.Visible(w[1]), Touch.Visible(w[2]), "OnTriggerExit"); break;
				case "drag": Touch.Drag(Point(w[1], w[2])); break;
				case "tap": FingerGestures.Tap(Point(w[1], w[2])); break;
				case "native": string[] m = w[2].Split(' ', 2); Touch.Native(w[1], m[0], m.Length > 1 ? m[1] : ""); break;
				case "pause": Engine.ApplicationPause(bool.Parse(w[1])); break;
				case "quit": return false;
				default: Console.WriteLine("? click <path> [method] | type <path> <text> | screen | wait <seconds> | scene <name> | quit | collide|enter|leave <path> <other path> | drag <dx> <dy> | tap <x> <y> | native <object> <method> [text] | pause true|false"); break;
			}
		}
		catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("? " + e.Message);
		}
		return true;
	}

	static Vector2 Point(string x, string y)
	{
		return new Vector2(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture));
	}
}
