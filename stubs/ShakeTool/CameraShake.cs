// Stand-in for CameraShake of the "Camera Shake" asset (namespace ShakeTool; not the real script): nothing is rendered, so a shake changes nothing.
using UnityEngine;

namespace ShakeTool
{
	public class CameraShake : MonoBehaviour
	{
		public static CameraShake instance;

		protected virtual void Awake () { instance = this; }

		protected virtual void OnDestroy () { if (instance == this) instance = null; }

		public static void Shake () { }

		public static void CancelShake () { }
	}
}
