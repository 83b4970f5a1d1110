// The test device: the game server stand-in started in-process once, the game pointed at it, and a
// fresh launch of the app (new data folder, statics as at start, scenes registered, scene 0 loaded).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Device
{
	public static readonly GameServer.Server Server;

	static Device()
	{
		Server = GameServer.Server.Start();
		Environment.SetEnvironmentVariable("APP_API_HEAD", Server.ApiHead);
	}

	// A first start of the app on a new device.
	public static void Install()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("game-").FullName);
		Relaunch();
	}

	// The app closed and started again on the same device: what it saved stays, its memory does not.
	public static void Relaunch()
	{
		Engine.Reset();
		foreach (Type t in typeof(MyLaunch).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
		Scenes.Register();
		Engine.LoadScene(0);
	}

	// Frames until the condition holds, paced so that the server's replies arrive; fails the test when it
	// does not hold within the time a player would wait.
	public static void Until(Func<bool> condition, string what)
	{
		DateTime end = DateTime.Now.AddSeconds(15);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out waiting for " + what + "\n" + Touch.Screen());
			Engine.Frame();
			System.Threading.Thread.Sleep(2);
		}
	}

	public static string Text(string path)
	{
		GameObject o = Touch.Find(path);
		return o == null ? null : o.GetComponent<UILabel>().text;
	}

	public static bool Shown(string path)
	{
		GameObject o = Touch.Find(path);
		return o != null && o.activeInHierarchy;
	}
}
