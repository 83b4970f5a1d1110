/*
 * Runs a subclass's blocking work on a background thread and hands the result back on the Unity
 * main thread: doThread stores into threadResultObj, a coroutine on mono polls the
 * ManualResetEventSlim, then doFinish copies the result to resultObj and its return value picks
 * the success or fail callback. initWithMonoBehaviour has to be called before run, because run
 * starts the coroutine on mono.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

//网络动作的基类: doThread() 在后台线程里跑 (阻塞的 HTTP 请求),
//完成后 doFinish() 在主线程 (MonoBehaviour 的协程) 里跑, 再按结果回调
public class MyControllerAction {

    public delegate void SuccessCallBack(MyControllerAction action);
    public delegate void FailCallBack(MyControllerAction action);

    public SuccessCallBack successCallBackFunc;
    public FailCallBack failCallBackFunc;

    public object resultObj;
    public object threadResultObj;

    protected MonoBehaviour mono;
    private ManualResetEventSlim threadDone = new ManualResetEventSlim(false);

    public MyControllerAction() {

    }

    public void initWithMonoBehaviour(MonoBehaviour p) {
        mono = p;
    }

    public virtual void doThread() {

    }

    public virtual bool doFinish() {
        resultObj = threadResultObj;
        return resultObj != null;
    }

    public void run() {
        // Clearing the signal lets the same action be run again after an earlier run.
        threadDone.Reset();
        Thread thread = new Thread(runThread);
        thread.IsBackground = true;
        thread.Start();
        mono.StartCoroutine(waitAndFinish());
    }

    private void runThread() {
        try {
            doThread();
        }
        catch (Exception e) {
            Debug.LogError("MyControllerAction " + GetType().Name + " doThread error: " + e);
            // A throwing doThread leaves a null result, so the base doFinish returns false and the
            // fail callback runs.
            threadResultObj = null;
        }
        threadDone.Set();
    }

    private IEnumerator waitAndFinish() {
        //先让出一帧: 回调不会在 run() 返回之前发生 (调用方在 run() 之后才上锁)
        yield return null;
        //每帧最多等一帧的时间 (约 16 毫秒)
        while (!threadDone.Wait(16)) {
            yield return null;
        }
        bool ok = false;
        bool finished = false;
        try {
            ok = doFinish();
            finished = true;
        }
        catch (Exception e) {
            Debug.LogError("MyControllerAction " + GetType().Name + " doFinish error: " + e);
        }
        // If doFinish threw, the coroutine ends here and neither callback is called.
        if (!finished) {
            yield break;
        }
        if (ok) {
            if (successCallBackFunc != null) {
                successCallBackFunc(this);
            }
        }
        else {
            if (failCallBackFunc != null) {
                failCallBackFunc(this);
            }
        }
    }
}
