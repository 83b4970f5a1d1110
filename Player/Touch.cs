// The touch screen of the device, for the Player and the tests: taps, typing and what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Touch
{
	// The live object at a path of names from its root ("LaunchUI/LoginPanel/LoginButton"), else one whose
	// path ends so; active ones first.
	public static GameObject Find(string path)
	{
		var all = Engine.AllObjects().Where(o => PathOf(o) == path || PathOf(o).EndsWith("/" + path)).OrderBy(o => PathOf(o) != path).ToList();
		return all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
	}

	public static string PathOf(GameObject o)
	{
		string path = o.name;
		for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	// The object's component of that type, or null (GetComponent would add a blank one to a placeholder).
	public static T Has<T>(GameObject o) where T : Component
	{
		T[] found = o.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}

	// A tap on a button: its UIButtonMessage, else SendMessage(method or "OnClick") with the button, as NGUI sends it.
	public static void Click(string path, string method = null)
	{
		GameObject o = Find(path);
		if (o == null || !o.activeInHierarchy) throw new InvalidOperationException("no visible object " + path);
		if (method == null && Has<UIButtonMessage>(o) != null) o.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		else o.SendMessage(method ?? "OnClick", o, SendMessageOptions.DontRequireReceiver);
	}

	public static void Type(string path, string text)
	{
		GameObject o = Find(path);
		if (o == null) throw new InvalidOperationException("no object " + path);
		o.GetComponent<UIInput>().text = text;
	}

	// What the player sees: the active panels and the active labels with their texts.
	public static string Screen()
	{
		var sb = new StringBuilder();
		foreach (GameObject o in Engine.AllObjects().Where(o => o.activeInHierarchy))
		{
			if (Has<UIPanel>(o) != null) sb.AppendLine("[panel] " + PathOf(o));
			UILabel label = Has<UILabel>(o);
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) sb.AppendLine(PathOf(o) + ": " + label.text);
		}
		return sb.ToString();
	}
}
