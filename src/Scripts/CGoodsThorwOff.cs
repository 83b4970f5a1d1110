/*
 * Plays a short scatter animation for broken goods. Awake takes the direct children as pieces,
 * hides them, sizes the per-piece arrays to match and disables the component. PlayAni resets each
 * piece, picks a random drift and spin for it, and schedules StopAni after duration seconds.
 * Update moves the pieces only while the component is enabled. StopAni puts every piece back,
 * hides it, disables the component and hands the object to MyGoodsProperty.Reclaim.
 */
using UnityEngine;

/// <summary>
/// 货物（箱子、南瓜、西瓜等）被撞碎后碎片四散的动画，播放完毕后回收到对象池（类型取自MyGoodsProperty）
/// </summary>
public class CGoodsThorwOff : MonoBehaviour
{
    public float duration = 1.5f;

    private System.Collections.Generic.List<Transform> arrParts = new System.Collections.Generic.List<Transform>();
    private Vector3[] arrStartPos;
    private Vector3[] arrForce;
    private Vector3[] arrRoate;
    private float curTime;

    void Awake()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
            arrParts.Add(child);
        }
        // The arrays are sized once from the children found in Awake, so children added later are
        // never animated.
        arrStartPos = new Vector3[arrParts.Count];
        arrForce = new Vector3[arrParts.Count];
        arrRoate = new Vector3[arrParts.Count];

        enabled = false;
    }

    void Update()
    {
        curTime += Time.deltaTime;
        // Clamping to 1 holds the pieces at their final pose if Update runs again before the
        // Invoke of StopAni fires.
        float f = Mathf.Clamp01(curTime / duration);
        for (int i = 0; i < arrParts.Count; i++)
        {
            // 水平匀速散开，竖直方向先升后落
            arrParts[i].position = new Vector3(arrStartPos[i].x + arrForce[i].x * f,
                                               arrStartPos[i].y + arrForce[i].y * 4 * f * (1 - f),
                                               arrStartPos[i].z + arrForce[i].z * f);
            // The spin is the same few degrees on each axis for each Update, with no deltaTime
            // factor.
            arrParts[i].Rotate(arrRoate[i]);
        }
    }

    public void PlayAni()
    {
        Invoke("StopAni", duration);

        for (int i = 0; i < arrParts.Count; i++)
        {
            // The local pose is reset before the world position is read, so each piece starts from
            // where it sits in the parent's rest pose.
            arrParts[i].localPosition = Vector3.zero;
            arrParts[i].localRotation = Quaternion.identity;
            arrParts[i].gameObject.SetActive(true);
            arrStartPos[i] = arrParts[i].position;
            arrForce[i] = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(1.0f, 2.0f), Random.Range(2.0f, 5.0f));
            arrRoate[i] = new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f));
        }
        // Restarting the clock makes a replay begin its arc from f = 0 again.
        curTime = 0;
    }

    private void StopAni()
    {
        foreach (Transform t in arrParts)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.gameObject.SetActive(false);
        }
        enabled = false;
        // Needs a MyGoodsProperty on the same object; without one GetComponent returns null and
        // this call throws.
        GetComponent<MyGoodsProperty>().Reclaim();
    }
}
