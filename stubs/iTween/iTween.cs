// Stand-in for the project's customised iTween (not the real library): MoveTo puts the object at the end of its path at once, then sends the finish message named in the static fields.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCirc, easeOutCirc, easeInOutCirc, spring }

	// 项目改动：移动物体与结束回调（对象、函数名）以及是否自动销毁实例
	public static GameObject MovingObject;
	public static GameObject OnFinishCallBackFunctionObject;
	public static string OnFinishCallBackFunctionFunctionName;
	public static bool IsNeedAutoDestoryInstanceObject;

	/// 立即移到终点（"path" 的最后一点，或 "position"），再向 OnFinishCallBackFunctionObject 发送结束消息，参数为移动的物体。
	public static void MoveTo (GameObject target, Hashtable args)
	{
		object end = args.ContainsKey("path") ? args["path"] : args["position"];
		if (end is Transform[] ts && ts.Length > 0) target.transform.position = ts[ts.Length - 1].position;
		else if (end is Vector3[] vs && vs.Length > 0) target.transform.position = vs[vs.Length - 1];
		else if (end is Transform t) target.transform.position = t.position;
		else if (end is Vector3 v) target.transform.position = v;

		if (OnFinishCallBackFunctionObject != null && !string.IsNullOrEmpty(OnFinishCallBackFunctionFunctionName))
			OnFinishCallBackFunctionObject.SendMessage(OnFinishCallBackFunctionFunctionName, target, SendMessageOptions.DontRequireReceiver);
	}

	/// 编辑器里画路径的 Gizmo：这里不画。
	public static void DrawPath (Transform[] path, Color color) { }
}
