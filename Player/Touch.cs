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

	// The active object at the path; an error that the Player prints when there is none.
	public static GameObject Visible(string path)
	{
		GameObject o = Find(path);
		if (o == null || !o.activeInHierarchy) throw new InvalidOperationException("no visible object " + path);
		return o;
	}

	// A tap on a button: its UIButtonMessage, else SendMessage(method or "OnClick") with the button, as NGUI sends it.
	public static void Click(string path, string method = null)
	{
		GameObject o = Visible(path);
		if (method == null && Has<UIButtonMessage>(o) != null) o.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		else o.SendMessage(method ?? "OnClick", o, SendMessageOptions.DontRequireReceiver);
	}

	// A contact of two objects, as physics reports it to the object whose handler takes it: a collision with the
	// other (touching at the other's position; the normal of the touching box faces, back towards the object
	// along the axis on which they are farther apart), or the other's collider entering (OnTriggerEnter) or
	// leaving (OnTriggerExit) its trigger.
	public static void Collide(GameObject o, GameObject other)
	{
		Vector3 at = other.transform.position, d = o.transform.position - at;
		Vector3 normal = Mathf.Abs(d.x) > Mathf.Abs(d.z) ? new Vector3(Mathf.Sign(d.x), 0, 0) : new Vector3(0, 0, Mathf.Sign(d.z));
		o.SendMessage("OnCollisionEnter", new Collision(other, new ContactPoint(at, normal)), SendMessageOptions.DontRequireReceiver);
	}

	public static void Trigger(GameObject o, GameObject other, string message = "OnTriggerEnter")
	{
		Collider collider = Has<Collider>(other);
		if (collider == null) throw new InvalidOperationException("no collider on " + PathOf(other));
		o.SendMessage(message, collider, SendMessageOptions.DontRequireReceiver);
	}

	// A drag on the touch screen from its centre, as FingerGestures reports it to the scene's InputController.
	public static void Drag(Vector2 delta)
	{
		FingerGestures.Drag(new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f), delta);
	}

	// A message from the native (Android/WeChat) side, as UnitySendMessage delivers it: to the object of that name.
	public static void Native(string name, string method, string text)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) throw new InvalidOperationException("no object " + name);
		o.SendMessage(method, text, SendMessageOptions.DontRequireReceiver);
	}

	public static void Type(string path, string text)
	{
		GameObject o = Find(path);
		if (o == null) throw new InvalidOperationException("no object " + path);
		o.GetComponent<UIInput>().text = text;
	}

	// What the player sees: the active panels and the active labels with their texts, and in a race the player's
	// car and the road's items and cars with their positions; not what is scaled to nothing.
	public static string Screen()
	{
		var sb = new StringBuilder();
		foreach (GameObject o in Engine.AllObjects().Where(o => o.activeInHierarchy && !ScaledToNothing(o.transform)))
		{
			if (Has<UIPanel>(o) != null) sb.AppendLine("[panel] " + PathOf(o));
			if (o.tag == "Player" || o.tag == "AICar" || o.tag == "MyItems" || o.tag == "Obstacle") sb.AppendLine("[" + o.tag + "] " + PathOf(o) + " " + o.transform.position);
			UILabel label = Has<UILabel>(o);
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) sb.AppendLine(PathOf(o) + ": " + label.text);
		}
		return sb.ToString();
	}

	static bool ScaledToNothing(Transform t)
	{
		return t != null && (t.localScale == Vector3.zero || ScaledToNothing(t.parent));
	}
}
