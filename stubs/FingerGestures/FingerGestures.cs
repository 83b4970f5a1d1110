// Stand-in for FingerGestures 2.x (not the real library): the static gesture events, raised by the touch screen's
// gestures (Tap, Drag) that the Player and the tests make with one finger.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerLongPressEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerTapEventHandler (int fingerIndex, Vector2 fingerPos, int tapCount);
	public delegate void FingerSwipeEventHandler (int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void FingerDragBeginEventHandler (int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler (int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerStationaryBeginEventHandler (int fingerIndex, Vector2 fingerPos);
	public delegate void FingerStationaryEventHandler (int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void FingerStationaryEndEventHandler (int fingerIndex, Vector2 fingerPos, float elapsedTime);

	public static event FingerLongPressEventHandler OnFingerLongPress;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event FingerStationaryBeginEventHandler OnFingerStationaryBegin;
	public static event FingerStationaryEventHandler OnFingerStationary;
	public static event FingerStationaryEndEventHandler OnFingerStationaryEnd;

	public static void Tap(Vector2 fingerPos)
	{
		// The finger index is always 0 and tapCount always 1 here. The real library reports the
		// actual finger and counts repeated taps.
		if (OnFingerTap != null) OnFingerTap(0, fingerPos, 1);
	}

	// A drag from a point by a delta: it begins, moves once and ends.
	public static void Drag(Vector2 startPos, Vector2 delta)
	{
		if (OnFingerDragBegin != null) OnFingerDragBegin(0, startPos, startPos);
		if (OnFingerDragMove != null) OnFingerDragMove(0, startPos + delta, delta);
		if (OnFingerDragEnd != null) OnFingerDragEnd(0, startPos + delta);
	}
}
