// Stand-in for the Unify-wiki AutoFade scene fader (not the real script): loads the level through Application.LoadLevel, without a fade.
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	public static void LoadLevel (int aLevelIndex, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		// The real AutoFade fades through aColor over these times. Here the times and aColor are
		// ignored.
		Application.LoadLevel(aLevelIndex);
	}
}
