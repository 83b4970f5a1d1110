/*
 * Moves an object along a three-point curved path with iTween. PlayAnimation reads the start from
 * MovingObject, swaps its sprite atlas and builds a raised midpoint. It writes start, middle and
 * DynamicEndPos into the first three path transforms, attaches a copy of the particle effect, and
 * passes the finish target and settings to MovingFinishCallBackController and to static iTween
 * fields. Only then does it call MoveTo, so the waypoints and callback data are in place before
 * the tween reads them.
 */
using UnityEngine;
using System.Collections;


public class DynamicPathController : MonoBehaviour 
{

    /// <summary>
    /// Path waypoints. The array needs at least three entries because DynamicSetPos writes indices
    /// 0, 1 and 2, and the same array is both the iTween path and the editor gizmo.
    /// </summary>
    public Transform[] Transform;

    [HideInInspector]
    public Vector3 DynamicStartPos;

    [HideInInspector]
    public Vector3 DynamicProcessPos;

    public Vector3 DynamicEndPos;

    /// <summary>
    /// 绘制路劲的偏离值
    /// </summary>
    public float DeltarData;

    /// <summary>
    /// 运行的物体
    /// </summary>
    public GameObject MovingObject;

    /// <summary>
    /// 运动结束脚本返回脚本
    /// </summary>
    public MovingFinishCallBackController MovingObjectFinishCallBackFunctionObject;

    [HideInInspector]
    public string MovingObjectFinishCallBackFunctionName = "OnMovingFinish";

    public float MovingSpeed;

    /// <summary>
    /// 也就是CopyShine
    /// </summary>
    public ParticleSystem InstantiateObject;

    /// <summary>
    /// 通信Alpha的消息反馈
    /// </summary>
    public GameObject AnimationFinishCallBackFunctionObejct;

    /// <summary>
    /// 消息反馈的方法名
    /// </summary>
    public string AnimationFinishCallBackFunctionName;

    public float AutoDestoryShineInstanceTime;

    public bool IsNeedAutoDestoryInstanceObject = true;

    private Vector3 ThisComPos;


    /// <summary>
    /// 主要是为了防止再一次加载
    /// </summary>
    public GameObject ChangeMaterialPrefab;
    /// <summary>
    /// 动画播放函数
    /// </summary>
    public void PlayAnimation()
    {
        // The tween always starts where MovingObject already is, and its atlas is swapped before
        // anything moves.
        GetTheStartPosFromMovingObject();

        ChangeMovingMaterial();

        CurrentComPos();

        DynamicSetPos();

        if (MovingObject == null)
        {
            Debug.LogError("[DynamicPathController][MovingObjectAnimation] MovingObject is Null");
            return;
        }
        // The tween follows the waypoint array at MovingSpeed with easeOutCirc easing.
        Hashtable iHashtable = new Hashtable();
        iHashtable.Add("path", Transform);
        iHashtable.Add("easeType", iTween.EaseType.easeOutCirc);
        iHashtable.Add("speed", MovingSpeed);
        iHashtable.Add("movetopath", true);

        // The effect copy and the finish controller's settings are prepared before MoveTo starts
        // the move.
        CopyEffectItemToMovingObject();
        SetMovingFinishInformation();

        // 记录运行条的物体以及结束条件的反馈函数名
        iTween.MovingObject = MovingObject;
        // These iTween fields are static and shared, so each PlayAnimation call overwrites the
        // target and callback left by any earlier call.
        iTween.OnFinishCallBackFunctionObject = MovingObjectFinishCallBackFunctionObject.gameObject;
        iTween.OnFinishCallBackFunctionFunctionName = MovingObjectFinishCallBackFunctionName;
        iTween.IsNeedAutoDestoryInstanceObject = IsNeedAutoDestoryInstanceObject;

        iTween.MoveTo(MovingObject, iHashtable);

    }

    /// <summary>
    /// 设置动画路径坐标
    /// </summary>
    private void DynamicSetPos()
    {
        SetPos(DynamicStartPos);
        SetPos(DynamicEndPos);

        // The midpoint is raised. With start (0,0,0), end (10,0,0) and DeltarData 2, SetCenterPos
        // gives (5,0,0) and CorrectionFunction gives (7,6,0).
        DynamicProcessPos = SetCenterPos();
        DynamicProcessPos = CorrectionFunction();

        // Waypoint order (start, middle, end) defines the curve iTween follows.
        Transform[0].position = DynamicStartPos;
        Transform[1].position = DynamicProcessPos;
        Transform[2].position = DynamicEndPos;

    }

    private void SetPos(Vector3 TransformPos)
    {
        TransformPos.x = ThisComPos.x - TransformPos.x;
        TransformPos.y = ThisComPos.y - TransformPos.y;
        TransformPos.z = ThisComPos.z - TransformPos.z;
    }

    private Vector3 SetCenterPos()
    {
        Vector3 vDynamicStartPos = DynamicStartPos;
        Vector3 vDynamicEndPos = DynamicEndPos;

        Vector3 vCenterPos = new Vector3((vDynamicStartPos.x + vDynamicEndPos.x) / 2, (vDynamicStartPos.y + vDynamicEndPos.y) / 2, (vDynamicStartPos.z + vDynamicEndPos.z) * 0.5f);
        return vCenterPos;
    }

    private Vector3 CorrectionFunction()
    {
        // x gains DeltarData, y gains DeltarData plus twice DeltarData (three times the offset),
        // and z keeps the midpoint's z.
        Vector3 vReCalculateObjectTranform = new Vector3(DynamicProcessPos.x + DeltarData, DynamicProcessPos.y + DeltarData + DeltarData * 2, DynamicProcessPos.z);

        return vReCalculateObjectTranform;
    }

    private void OnDrawGizmos()
    {
        // Draws the current waypoints in red in the Scene view, so it shows whatever PlayAnimation
        // last wrote into them.
        iTween.DrawPath(Transform, Color.red);
    }

    /// <summary>
    /// 将Shine 复制到运动条上
    /// </summary>
    private void CopyEffectItemToMovingObject()
    {
        // The copy becomes a child of MovingObject, so it travels with it. It starts at zero
        // scale, 20 units back on local z.
        GameObject vEffect = Instantiate(InstantiateObject.gameObject) as GameObject;
        vEffect.transform.parent = MovingObject.transform;
        vEffect.transform.localScale = Vector3.zero;
        vEffect.transform.localPosition = new Vector3(0f, 0f, -20f);
    }

    private void SetMovingFinishInformation()
    {
        // Hands the message target, method name and destroy delay to the finish controller that
        // iTween is told to notify.
        MovingObjectFinishCallBackFunctionObject.AlphaFinishSendMessageObject         = AnimationFinishCallBackFunctionObejct;
        MovingObjectFinishCallBackFunctionObject.AlphaFinishSendMessageFunctionName   = AnimationFinishCallBackFunctionName;
        MovingObjectFinishCallBackFunctionObject.AutoDestoryShineInstanceTime         = AutoDestoryShineInstanceTime;
    }
    /// <summary>
    /// 获取当前该物体坐标
    /// </summary>
    private void CurrentComPos()
    {
        // Cached world position of this component's object, read by SetPos.
        ThisComPos = this.gameObject.transform.position;
    }

    /// <summary>
    /// 从该物体中获取运动的起始坐标
    /// </summary>
    private void GetTheStartPosFromMovingObject()
    {
        DynamicStartPos = MovingObject.transform.position;
    }

    /// <summary>
    /// 改变运动物体的图标
    /// </summary>
    private void ChangeMovingMaterial()
    {
        // Needs a UISprite on MovingObject and a UIAtlas on ChangeMaterialPrefab; otherwise
        // GetComponent returns null and this line throws.
        MovingObject.GetComponent<UISprite>().atlas = ChangeMaterialPrefab.GetComponent<UIAtlas>();
    }
}
