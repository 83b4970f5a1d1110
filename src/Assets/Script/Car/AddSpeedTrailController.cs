/*
 * Shows two speed-line trails at a car's pipes. Awake caches both TrailRenderers and hides the
 * trails, and it must run before InitSpeedLine, which writes to those renderers. InitSpeedLine
 * attaches the trails to the car's pipes and sets their lifetime from the top speed, and Open and
 * Close toggle both trails at once.
 */
using UnityEngine;

public class AddSpeedTrailController : MonoBehaviour
{
    public GameObject leftSpeedLineTrailObj;
    public GameObject rightSpeedLineTrailObj;

    TrailRenderer _leftTrailRenderer;
    TrailRenderer _rightTrailRenderer;
    private const float _const_max_trailLightLen = 2.5f;

    void Awake()
    {
        _leftTrailRenderer = leftSpeedLineTrailObj.GetComponent<TrailRenderer>();
        _rightTrailRenderer = rightSpeedLineTrailObj.GetComponent<TrailRenderer>();
        SetAllObjActive(false);
    }
    void Start()
    {

    }
    public void InitSpeedLine(MyCarPartsController carParts)
    {
        if (carParts.isPlus)
        {
            leftSpeedLineTrailObj.transform.parent = carParts.carLeftPipe_plus.transform;
            rightSpeedLineTrailObj.transform.parent = carParts.carRightPipe_plus.transform;
        }
        else
        {
            leftSpeedLineTrailObj.transform.parent = carParts.carLeftPipe.transform;
            rightSpeedLineTrailObj.transform.parent = carParts.carRightPipe.transform;
        }
        // Setting parent keeps the world position, so zeroing the local position is what puts each
        // trail on its pipe.
        leftSpeedLineTrailObj.transform.localPosition = Vector3.zero;
        rightSpeedLineTrailObj.transform.localPosition = Vector3.zero;

        float maxSpeed = MyGame.m_Game.mPlayer.getCarTopSpeed();
        //最大亮度
        float lightLen = _const_max_trailLightLen / maxSpeed;
        // Both trails get the same time, and faster cars get shorter trails: a top speed of 250
        // gives 2.5 / 250 = 0.01 seconds.
        _leftTrailRenderer.time = lightLen;
        _rightTrailRenderer.time = lightLen;
    }
   
    public void Open()
    {
        SetAllObjActive(true);
    }

    public void Close()
    {
        SetAllObjActive(false);
    }

    void SetAllObjActive(bool active)
    {
        leftSpeedLineTrailObj.SetActive(active);
        rightSpeedLineTrailObj.SetActive(active);
    }
}
