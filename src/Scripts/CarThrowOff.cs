/*
 * Scatters the parts of a wrecked car. Awake collects every descendant transform, hides it and
 * disables the component. PlayAni shows the parts at the root with random force and spin and can
 * place an item at the spot. While enabled, Update moves each part on x linearly, on y by
 * animationCurve and on z along with the player's car. StopAni, scheduled duration seconds later,
 * hides the parts and returns the object to the MyReusableGObjManager pool.
 */
using UnityEngine;

public class CarThrowOff : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1.0f), new Keyframe(1.0f, 1.0f, 1.0f, 0.0f));
    public System.Collections.Generic.List<Transform> arrCarThrowOff = new System.Collections.Generic.List<Transform>();
    
    public float duration = 2.0f;

    private Vector3 vctTemp = Vector3.zero;
    private float curTime = 0;
    private int totallObjNumber = 0;

    private Vector3[] arrStartPos;
    private Vector3[] arrForce;
    private Vector3[] arrRoate;
    private MyPlayer mPlayer;
    private Transform _tr;

    private float fTemp;
    private float playerPosZ;
    private float stepZ;

    void Awake()
    {
        _tr = transform;
        mPlayer = FindObjectOfType(typeof(MyPlayer)) as MyPlayer;
        // GetComponentsInChildren includes this transform, which is skipped, and also
        // grandchildren, each of which becomes a separate part.
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child == transform)
            {
                continue;
            }
            child.gameObject.SetActive(false);
            arrCarThrowOff.Add(child);
        }
        totallObjNumber = arrCarThrowOff.Count;
        arrStartPos = new Vector3[totallObjNumber];
        arrForce = new Vector3[totallObjNumber];
        arrRoate = new Vector3[totallObjNumber];

        // Update stays off until a caller enables the component before calling PlayAni.
        enabled = false;
    }

    void Update()
    {
        // Nothing moves while Time.timeScale is 0.
        if (Time.timeScale == 0)
        {
            return;
        }

        curTime += Time.deltaTime;
        playerPosZ = mPlayer.getCarRealRacePosZ();

#region 车散落
        fTemp = Mathf.Clamp01(curTime / duration);
        for (int i = 0; i < totallObjNumber; i++)
        {
            vctTemp.x = arrStartPos[i].x + arrForce[i].x * fTemp;
            vctTemp.y = arrStartPos[i].y + arrForce[i].y * animationCurve.Evaluate(fTemp);
            // z is rebuilt each frame from the player's current z plus stepZ, the start offset set
            // in PlayAni. Parts therefore keep their starting distance from the car and drift
            // forward only by force z times progress.
            vctTemp.z = playerPosZ + arrForce[i].z * fTemp + stepZ;
            arrCarThrowOff[i].position = vctTemp;
            arrCarThrowOff[i].Rotate(arrRoate[i]);
        }
#endregion
    }

    public void PlayAni(bool isMakeItem, GameInfo.GoodsType goodsType)
    {
        // Invoke runs on scaled time, so a pause also delays StopAni.
        Invoke("StopAni", duration);

        for (int i = 0; i < totallObjNumber; i++)
        {
            arrCarThrowOff[i].localPosition = Vector3.zero;
            arrCarThrowOff[i].localRotation = Quaternion.identity;
            arrCarThrowOff[i].gameObject.SetActive(true);
            arrStartPos[i] = arrCarThrowOff[i].position;
            arrForce[i] = new Vector3(Random.Range(-8.0f, 8.0f), Random.Range(1.5f, 2.0f), Random.Range(0.5f, 1.0f));
            arrRoate[i] = new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f), Random.Range(-5.0f, 5.0f));
        }
        stepZ = _tr.position.z - mPlayer.getCarRealRacePosZ();
        curTime = 0;

        if (isMakeItem)
        {
            // No item is placed while GameInfo.IsTeachLevelCurFuben is true.
            if (GameInfo.IsTeachLevelCurFuben)
            {
                return;
            }

            if (goodsType != GameInfo.GoodsType.None)
            {
                LoopMakeRoad.myLoopMakeRoad.PaveExplosionItem(_tr.position, goodsType);
            }
            else
            {
                // Without a given type, one entry of GameInfo.arrGiftList is picked using the
                // weights in giftProportion; picking None places nothing.
                int giftIndex = GameInfo.GetRandomNumByProportion(GameInfo.arrGiftList, GameInfo.giftProportion);
                if (GameInfo.arrGiftList[giftIndex] == GameInfo.GoodsType.None)
                {
                    return;
                }
                LoopMakeRoad.myLoopMakeRoad.PaveExplosionItem(_tr.position, GameInfo.arrGiftList[giftIndex]);
            }
        }

    }

    private void StopAni()
    {
        foreach (Transform t in arrCarThrowOff)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.gameObject.SetActive(false);
        }
        MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.CarThrowOff_Effect, gameObject);
        enabled = false;
    }
}
