using UnityEngine;
using System.Collections;

public class CarTailWindController : MonoBehaviour
{
    public GameObject windObject;

    protected bool _isHoldEffect;
    protected int _callerCount;
    protected float _effectLiveTime;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        _isHoldEffect = false;
        _callerCount = 0;
        windObject.SetActive(false);
    }

    IEnumerator HoldEffect()
    {
        _isHoldEffect = true;
        while (_effectLiveTime > 0)
        {
            _effectLiveTime -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        Close(false);
        _isHoldEffect = false;
    }

    public void OpenWithLiveTime(float lTime)
    {
        if (_effectLiveTime > lTime)
        {
            return;
        }

        _effectLiveTime = lTime;

        if (!_isHoldEffect)
        {
            Open();
            StartCoroutine("HoldEffect");
        }
    }

    public void Open()
    {
        _callerCount += 1;
        windObject.SetActive(true);
    }

    public void Close(bool killAll = false)
    {
        _callerCount -= 1;
        if (_callerCount <= 0 || killAll)
        {
            windObject.SetActive(false);
            _callerCount = 0;
        }
    }
}
