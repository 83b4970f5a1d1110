/*
 * Ping-pongs the renderer's material color between beginColor and endColor, taking duration
 * seconds each way; for example, with duration 2, the lerp at 3 s is 0.5. The color is computed in
 * Update and applied in FixedUpdate.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    public Color beginColor;
    public Color endColor;
    public float duration = 1.0f;

    private float lerp = 0;
    private Color curColor;
    private Material mat;


    void Awake()
    {
        mat = renderer.material;
        curColor = beginColor;
    }

    void Update()
    {
        lerp = Mathf.PingPong(Time.time, duration) / duration;
        curColor = Color.Lerp(beginColor, endColor, lerp);
    }

    void FixedUpdate()
    {
        mat.color = curColor;
    }
}
