/*
 * Moves the object toward a target transform at a fixed speed each frame, and does nothing while
 * no target is set.
 */
using UnityEngine;

/// <summary>
/// 让物体以speed飞向目标towardObj（爆出的奖励、被磁铁吸引的金币飞向玩家车）；铺设道具时会被关闭
/// </summary>
public class MoveFowardObj : MonoBehaviour
{
    public Transform towardObj;
    public float speed;

    void Update()
    {
        if (towardObj == null)
        {
            return;
        }
        Vector3 dir = towardObj.position - transform.position;
        float step = speed * Time.deltaTime;
        // Snapping to the target when it is within one step stops the object from overshooting and
        // jittering around it.
        if (dir.magnitude <= step)
        {
            transform.position = towardObj.position;
        }
        else
        {
            transform.position = transform.position + dir.normalized * step;
        }
    }
}
