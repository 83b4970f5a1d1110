/*
 * Counts destroyTime down each frame and destroys the whole GameObject once it reaches zero.
 */
using UnityEngine;

public class DestroyOnTime : MonoBehaviour
{
    public float destroyTime = 1.0f;

    void Update()
    {
        destroyTime -= Time.deltaTime;
        if (destroyTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
