/*
 * Plays a short tilt on a car after a side hit. Open accepts only Left or Right and records the
 * start rotations of _roateTransform and a shadow transform. A coroutine then sets both rotations
 * from curve-scaled Euler angles each frame for _durTime seconds. At the end both transforms get
 * their recorded start rotations back.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class CarHitTurnTrackController : MonoBehaviour
{
    public delegate void Callback();

    public float _durTime = 1.0f;
    public Transform _roateTransform;
    public Vector3 _vctMove;

    // -------------------------------------------------- Curve
    public AnimationCurve _animationCurveX = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));
    public AnimationCurve _animationCurveY = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));
    public AnimationCurve _animationCurveZ = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));

    private float _curTime;
    private float _factor;
    /// <summary>
    /// 1 for Left and -1 for Right; this mirrors the y and z angles while x keeps its sign.
    /// </summary>
    private float _direction;

    private Vector3 _vctTemp;
    private Quaternion _curRoate;
    private Quaternion _startRoate;

    private Transform _shadowTransform;
    private Quaternion _startShadowRoate;

    private Callback _callback;

    IEnumerator CarTurnTrackAnimationThread()  // 协程
    {
        _curTime = 0;
        while (true)
        {
            _curTime += Time.deltaTime;
            // The start rotations are restored only when the animation completes; Close stops the
            // coroutine and leaves the transforms at the last animated rotation.
            if (_curTime >= _durTime)
            {
                _roateTransform.localRotation = _startRoate;
                _shadowTransform.localRotation = _startShadowRoate;
                break;
            }

            _factor = Mathf.Clamp01(_curTime / _durTime);
            PlayAnimation();
            yield return new WaitForEndOfFrame();
        }
    }

    private void PlayAnimation()
    {
        // The angles replace the local rotation rather than adding to the start rotation. For
        // example, _vctMove (0, 30, 10) at curve value 0.5 for Right gives Euler (0, -15, -5).
        _vctTemp.x = _animationCurveX.Evaluate(_factor) * _vctMove.x;
        _vctTemp.y = _animationCurveY.Evaluate(_factor) * _vctMove.y * _direction;
        _vctTemp.z = _animationCurveZ.Evaluate(_factor) * _vctMove.z * _direction;
        _curRoate = Quaternion.Euler(_vctTemp);
        _roateTransform.localRotation = _curRoate;

        // The shadow gets only the y part of the same angles, so it turns flat without tilting.
        _vctTemp.x = 0;
        _vctTemp.z = 0;
        _curRoate = Quaternion.Euler(_vctTemp);
        _shadowTransform.localRotation = _curRoate;
    }

    private bool SetDataByDirection(MyTools.MyCollisionDirection direction, Transform shadowTransform)
    {
        switch (direction)
        {
            case MyTools.MyCollisionDirection.Left:
                _direction = 1;
                break;
            case MyTools.MyCollisionDirection.Right:
                _direction = -1;
                break;
            default:
                return false;
        }

        _vctTemp = Vector3.zero;
        _startRoate = _roateTransform.localRotation;

        _shadowTransform = shadowTransform;
        _startShadowRoate = _shadowTransform.localRotation;

        return true;
    }

    public void Open(MyTools.MyCollisionDirection direction, Transform shadowTransform)
    {
        // A new hit stops the running animation and starts over. The rotation at that moment,
        // possibly mid-animation, becomes the new start.
        if (SetDataByDirection(direction, shadowTransform))
        {
            StopCoroutine("CarTurnTrackAnimationThread");
            StartCoroutine("CarTurnTrackAnimationThread");
        }
    }

    public void Close()
    {
        StopCoroutine("CarTurnTrackAnimationThread");
    }
}
