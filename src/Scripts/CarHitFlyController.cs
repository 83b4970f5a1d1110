/*
 * Throws a transform off the road after a hit. Open picks a random left or right offset from the
 * collision direction. A coroutine then moves _roateTransform each frame along three curves scaled
 * by that offset, spins it, and shifts its z with the player's car so it keeps pace. The flight
 * ends by calling the supplied callback once the object's height reaches _const_hideHigh.
 */
using System;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarHitFlyController : MonoBehaviour
{
    /// <summary>
    /// The flight ends at this height. Each vertical offset chosen in SetFlyDataIsLeftOrRight adds
    /// this value, so the total rise always exceeds it.
    /// </summary>
    private const float _const_hideHigh = 15.0f;

    public delegate void Callback();

    public float _flyTime = 1.0f;
    public Transform _roateTransform;

    public float _roateSpeed = 5.0f;
    // -------------------------------------------------- Curve
    public AnimationCurve _animationCurveX = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));
    public AnimationCurve _animationCurveY = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));
    public AnimationCurve _animationCurveZ = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));

    private Transform _targetTransform;
    private MyTools.MyCollisionDirection _moveDirection;

    private float _curTime;
    private float _factor;

    private float _totallMovePosX;
    private float _totallMovePosY;
    private float _totallMovePosZ;

    private Vector3 _vctStartPos;
    private Vector3 _vctStartTargetPos;
    private Vector3 _vctMovePos;
    private Vector3 _vctRoate;
    private Vector3 _vctCurrentPos;

    private Callback _callback;

    private MyPlayer mPlayer;

    private void Awake()
    {
        mPlayer = FindObjectOfType(typeof(MyPlayer)) as MyPlayer;
    }

    IEnumerator CarFlyThread()  // 协程
    {
        _curTime = 0;
        while (true)
        {
            _curTime += Time.deltaTime;
            // The loop exits only through this height check, and Open's callback is called here,
            // so a callback must be given. Once _curTime passes _flyTime the factor stays at 1,
            // which keeps the object at its final offset.
            if (_vctCurrentPos.y >= _const_hideHigh)
            {
                _callback();
                break;
            }
            _factor = Mathf.Clamp01(_curTime / _flyTime);
            Fly();
            yield return new WaitForEndOfFrame();
        }
    }

    private void Fly()
    {
        _vctMovePos.x = _animationCurveX.Evaluate(_factor) * _totallMovePosX;
        _vctMovePos.y = _animationCurveY.Evaluate(_factor) * _totallMovePosY;
        _vctMovePos.z = _animationCurveZ.Evaluate(_factor) * _totallMovePosZ;
        _vctCurrentPos = _vctMovePos + _vctStartPos;

        // Adds how far the target has moved in z since the flight began. For example, a car that
        // advanced 12 units pushes the thrown object 12 units further along z on top of the curve
        // offset.
        _vctCurrentPos.z += _targetTransform.position.z - _vctStartTargetPos.z;

        _roateTransform.position = _vctCurrentPos;
        // The spin per frame is _vctRoate * deltaTime * _roateSpeed. With (720, 360, 0), 0.02 s
        // and a speed of 5, that is 72 degrees about x and 36 about y.
        _roateTransform.Rotate(_vctRoate * Time.deltaTime * _roateSpeed);
    }

    private bool SetDataByDirection(MyTools.MyCollisionDirection direction)
    {
        int startTrackNum, endTrackNum, curTrackNum;
        switch (direction)
        {
            case MyTools.MyCollisionDirection.Forward:
                curTrackNum = GameInfo.getTrackIndexFromPos(mPlayer.getCarRealRacePosX());
                // Compares the track counts on each side of the car's current track. For example,
                // with start index 0, end index 4 and the car on track 1, the start side is 1 and
                // the end side is 3, so the object flies with a negative x offset.
                endTrackNum = GameInfo.endTranckIndex - curTrackNum;
                startTrackNum = curTrackNum - GameInfo.startTranckIndex;
                if (startTrackNum == endTrackNum)
                {
                    // Equal counts pick a side with a 50/50 random roll.
                    if (Random.Range(0, 100) < 50)
                    {
                        SetFlyDataIsLeftOrRight(true);
                    }
                    else
                    {
                        SetFlyDataIsLeftOrRight(false);
                    }
                }
                else if (startTrackNum < endTrackNum)
                {
                    SetFlyDataIsLeftOrRight(true);
                }
                else
                {
                    SetFlyDataIsLeftOrRight(false);
                }
                break;
            case MyTools.MyCollisionDirection.Left:
                SetFlyDataIsLeftOrRight(true);
                break;
            case MyTools.MyCollisionDirection.Right:
                SetFlyDataIsLeftOrRight(false);
                break;
            // Any other direction leaves the fly data unchanged and makes Open do nothing.
            default:
                return false;
        }

        _moveDirection = direction;
        _targetTransform = mPlayer.getCarTransform();
        _vctStartPos = _roateTransform.position;
        _vctCurrentPos = _vctStartPos;
        _vctStartTargetPos = _targetTransform.position;
        _vctMovePos = Vector3.zero;

        return true;
    }

    private void SetFlyDataIsLeftOrRight(bool isLeft)
    {
        if (isLeft)
        {
            // Left gives x -30 to -20, y 20 to 25 and z 20 to 30. Right gives x 20 to 30, y 20 to
            // 30 and z 20 to 30. The spin axes also differ by side.
            SetFlyInfo(Random.Range(-30.0f, -20.0f), Random.Range(5.0f, 10.0f) + _const_hideHigh, Random.Range(20.0f, 30.0f), new Vector3(720.0f, 360.0f, 0.0f));
        }
        else
        {
            SetFlyInfo(Random.Range(20.0f, 30.0f), Random.Range(5.0f, _const_hideHigh) + _const_hideHigh, Random.Range(20.0f, 30.0f), new Vector3(0.0f, 360.0f, 720.0f));
        }
    }

    private void SetFlyInfo(float x, float y, float z, Vector3 roate)
    {
        _totallMovePosX = x;
        _totallMovePosY = y;
        _totallMovePosZ = z;
        _vctRoate = roate;
    }

    public void Open(MyTools.MyCollisionDirection direction, Callback callback)
    {
        if (SetDataByDirection(direction))
        {
            // Stopping first restarts the flight from the new start data if one is already
            // running; the interrupted flight's callback is never called.
            StopCoroutine("CarFlyThread");
            _callback = callback;
            StartCoroutine("CarFlyThread");
        }
    }

    public void Close()
    {
        StopCoroutine("CarFlyThread");
    }
}
