/*
 * Turns FingerGestures events into hit-object lookups and broadcasts them to listener objects.
 * Each handler packs the finger data into a new InputControllModel and uses SendMessage with
 * DontRequireReceiver to pass it to every object in ClickReceiverList (long press, tap,
 * stationary) or DragReceiverList (swipe, drag). OnEnable subscribes all nine handlers and
 * OnDisable removes them, so events flow only while the component is enabled. Drag and stationary
 * sequences resolve their object once, at the Begin event, and reuse it. The Move, End and
 * Stationary models therefore carry that object even if the finger has since moved off it.
 */
using UnityEngine;

/// <summary>
/// Data carrier passed to receivers. Each event fills only its own fields; the rest keep defaults
/// (null, 0, zero vectors).
/// </summary>
public class InputControllModel
{
    private GameObject obj;
    private int fingerIndex;
    private Vector2 fingerPos;
    private int tapCount;
    private Vector2 startPos;
    private FingerGestures.SwipeDirection direction;
    private float velocity;
    private Vector2 delta;
    private float elapsedTime;

    #region get/set
    public GameObject Obj
    {
        get { return obj; }
        set { obj = value; }
    }
    public Vector2 Delta
    {
        get { return delta; }
        set { delta = value; }
    }
    public FingerGestures.SwipeDirection Direction
    {
        get { return direction; }
        set { direction = value; }
    }
    public int FingerIndex
    {
        get { return fingerIndex; }
        set { fingerIndex = value; }
    }
    public Vector2 FingerPos
    {
        get { return fingerPos; }
        set { fingerPos = value; }
    }
    public Vector2 StartPos
    {
        get { return startPos; }
        set { startPos = value; }
    }
    public int TapCount
    {
        get { return tapCount; }
        set { tapCount = value; }
    }
    public float Velocity
    {
        get { return velocity; }
        set { velocity = value; }
    }
    public float ElapsedTime
    {
        get { return elapsedTime; }
        set { elapsedTime = value; }
    }
    #endregion

}
/// <summary>
/// 添加手势监听
/// <para>加入此Script 的时候, 需要相对应调整在「MyUIRoot」位置、一併调整在「avoid children receive events」的多点操作, 否则在手机上无法解析触发事件</para>
/// <para>若此Script位置变动，需要调整在「MyUIRoot」内的脚本顺序</para>
/// <para>3.5版，调整UI由原先的NGUI -> UGUI ，改变此动作就要设定对应的范围类型</para>
/// </summary>
public class InputController : MonoBehaviour {

    /// <summary>
    /// Every entry must be assigned, because each one gets SendMessage; receivers without the named
    /// method are skipped silently.
    /// </summary>
    public GameObject[] ClickReceiverList;
    public GameObject[] DragReceiverList;
    /// <summary>
    /// .<para>若是在2D状态下的UI，请将摄影机丢进这</para>
    /// </summary>
    public Camera camera2d;
    /// <summary>
    /// .<para>若是在3D状态下的UI，请将摄影机丢进这</para>
    /// </summary>
    public Camera camera3d;
    
    /// <summary>
    /// Single slots shared by all fingers: a second finger's drag or stationary begin overwrites
    /// the object held for the first.
    /// </summary>
    private GameObject draggableObj;
    private GameObject stationaryObj;

    /// <summary>
    /// 判斷打到甚麼物件
    /// </summary>
    /// <param name="inputPos"></param>
    /// <returns></returns>
    GameObject checkHitObject(Vector2 inputPos) {

        Ray ray;
        RaycastHit hit;
        LayerMask mask;

        //2D
        if (camera2d)
        {
            // The 2D camera is tried first; if it hits anything, the 3D camera is never checked.
            ray = camera2d.ScreenPointToRay(inputPos);
            // Only the camera object's own layer is hit; for example, layer 5 gives mask 1 << 5 =
            // 32. Physics.Raycast sees only 3D colliders.
            mask = 1 << camera2d.gameObject.layer;
            if (Physics.Raycast(ray,out hit, Mathf.Infinity, mask))
            {
                return hit.transform.gameObject;
            }
        }

        //3D
        if (camera3d)
        {
            ray = camera3d.ScreenPointToRay(inputPos);
            mask = 1 << camera3d.gameObject.layer;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
            {
                return hit.transform.gameObject;
            }
        }
        // Null when neither camera is set or neither ray hits a collider on its layer.
        return null;
    }

    Vector3 viewPointToScreenPoint(Vector2 pos) { 
        // Moves the origin to the screen centre: on 1920x1080, (960,540) becomes (0,0) and (0,0)
        // becomes (-960,-540).
        float x = pos.x - Screen.width*0.5f;
        float y = pos.y - Screen.height*0.5f;
        return new Vector3(x, y, 0);
    }

    void OnEnable()
    {
        // The events are static, so these subscriptions outlive the component unless OnDisable
        // removes them.
        FingerGestures.OnFingerLongPress += FingerGestures_OnFingerLongPress;
        FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
        FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;
        FingerGestures.OnFingerStationaryBegin += FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += FingerGestures_OnFingerStationaryEnd;
    }

    void OnDisable()
    {
        // Removes the same method groups; without this, a disabled or destroyed controller would
        // keep getting callbacks.
        FingerGestures.OnFingerLongPress -= FingerGestures_OnFingerLongPress;
        FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
        FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
        FingerGestures.OnFingerDragBegin -= FingerGestures_OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= FingerGestures_OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= FingerGestures_OnFingerDragEnd;
        FingerGestures.OnFingerStationaryBegin -= FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= FingerGestures_OnFingerStationaryEnd;
    }


    void FingerGestures_OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
    {
        // The object under the press position; may be null, and receivers get it as is.
        GameObject hitObj = checkHitObject(fingerPos);
        //传值到Controller
        InputControllModel model = new InputControllModel();
        model.Obj = hitObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;
        foreach (GameObject obj in ClickReceiverList)
        {
            obj.SendMessage("OnFingerLongPress", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
        // The tap count from FingerGestures is forwarded unchanged, so receivers tell single from
        // double taps themselves.
        GameObject hitObj = checkHitObject(fingerPos);
        //传值到Controller
        InputControllModel model = new InputControllModel();
        model.Obj = hitObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;
        model.TapCount = tapCount;

        foreach (GameObject obj in ClickReceiverList)
        {
            obj.SendMessage("OnFingerTap", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        // The lookup uses the swipe's start position, so the object is the one the swipe began on,
        // not the one it ended on.
        GameObject hitObj = checkHitObject(startPos);
        //传值到Controller
        InputControllModel model = new InputControllModel();
        model.Obj = hitObj;
        model.FingerIndex = fingerIndex;
        model.StartPos = startPos;
        model.Direction = direction;
        model.Velocity = velocity;

        // Swipes go to the drag receivers, not the click receivers.
        foreach (GameObject obj in DragReceiverList)
        {
            obj.SendMessage("OnFingerSwipe", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        // The hit is taken at the current position when the drag is recognised, not at startPos,
        // and kept for Move and End.
        GameObject hitObj = checkHitObject(fingerPos);
        draggableObj = hitObj; //保留
        //传值到Controller
        InputControllModel model = new InputControllModel();
        model.Obj = hitObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;
        model.StartPos = startPos;

        foreach (GameObject obj in DragReceiverList)
        {
            obj.SendMessage("OnFingerDragBegin", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        //传值到Controller
        InputControllModel model = new InputControllModel();
        // No raycast here; the object kept at drag begin is reused, and may be null.
        model.Obj = draggableObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;
        model.Delta = delta;

        foreach (GameObject obj in DragReceiverList)
        {
            obj.SendMessage("OnFingerDragMove", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        //传值到Controller
        InputControllModel model = new InputControllModel();
        // The slot is not cleared after the end event, so it keeps the last dragged object until
        // the next drag begins.
        model.Obj = draggableObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;

        foreach (GameObject obj in DragReceiverList)
        {
            obj.SendMessage("OnFingerDragEnd", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
    {
        GameObject hitObj = checkHitObject(fingerPos);
        // Kept so that Stationary and StationaryEnd report the object pressed at the start of the
        // hold.
        stationaryObj = hitObj; //保留
        //传值到Controller
        InputControllModel model = new InputControllModel();
        model.Obj = hitObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;

        foreach (GameObject obj in ClickReceiverList)
        {
            obj.SendMessage("OnFingerStationaryBegin", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
        //传值到Controller
        InputControllModel model = new InputControllModel();
        // ElapsedTime is the only field this event adds over the begin event.
        model.Obj = stationaryObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;
        model.ElapsedTime = elapsedTime;

        foreach (GameObject obj in ClickReceiverList)
        {
            obj.SendMessage("OnFingerStationary", model, SendMessageOptions.DontRequireReceiver);
        }
    }

    void FingerGestures_OnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
        //传值到Controller
        InputControllModel model = new InputControllModel();
        model.Obj = stationaryObj;
        model.FingerIndex = fingerIndex;
        model.FingerPos = fingerPos;
        model.ElapsedTime = elapsedTime;

        foreach (GameObject obj in ClickReceiverList)
        {
            obj.SendMessage("OnFingerStationaryEnd", model, SendMessageOptions.DontRequireReceiver);
        }
    }

}
