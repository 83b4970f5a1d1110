/*
 * Moves a thrown item along an arc each frame, from the InitValue call until duration has passed,
 * then disables itself.
 */
using UnityEngine;

/// <summary>
/// 物品被抛出的弧线运动：duration秒内从vctStart的高度抛起（最高多出high）落到minHigh，
/// 车道对齐vctStart.x，同时以speed向前移动；落地后停止
/// </summary>
public class GoodsMove : MonoBehaviour
{
    public float duration = 1.0f;
    public float speed;
    public float high;
    public float minHigh;
    public Vector3 vctStart = Vector3.zero;

    private float m_fStartTime;

    public void InitValue()
    {
        m_fStartTime = Time.time;
        enabled = true;
    }

    void Update()
    {
        float v = Mathf.Clamp01((Time.time - m_fStartTime) / duration);
        Vector3 pos = transform.position;
        pos.x = vctStart.x;
        // The height blends from the start height to minHigh and adds the parabola 4·high·v·(1−v).
        // That term is 0 at both ends and equals high at v = 0.5.
        pos.y = Mathf.Lerp(vctStart.y, minHigh, v) + high * 4 * v * (1 - v);
        pos.z += speed * Time.deltaTime;
        transform.position = pos;
        if (v >= 1)
        {
            enabled = false;
        }
    }
}
