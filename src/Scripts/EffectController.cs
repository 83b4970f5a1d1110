/*
 * Static helpers that take an object of a given GoodsType from MyReusableGObjManager at a position
 * and start the effect component on it. Each one checks for the expected component and returns the
 * object to the pool at once if it is missing, so nothing plays. The particle and score helpers
 * also parent the object to a given transform.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
    //---------------------------------------------- Basic Explosion

    public static void PlayExplosion(Vector3 playPos)
    {
        GameObject go = MyReusableGObjManager.SpawnObj(GameInfo.GoodsType.Explosion_Effect, playPos, Quaternion.identity);
        HTExplosion comp = go.GetComponent<HTExplosion>();
        // A component converts to false in Unity when GetComponent found none.
        if (comp)
        {
            comp.InitValue();
            comp.enabled = true;
        }
        else
        {
            MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.Explosion_Effect, go);
        }
    }
    //---------------------------------------------- CarPartsThrowOff Explosion

    public static void PlayCarPartsThrowOff(Vector3 playPos, bool isMakeItem = false, GameInfo.GoodsType goodsType = GameInfo.GoodsType.None)
    {
        GameObject go = MyReusableGObjManager.SpawnObj(GameInfo.GoodsType.CarThrowOff_Effect, playPos, Quaternion.identity);
        CarThrowOff comp = go.GetComponent<CarThrowOff>();
        if (comp)
        {
            // Enabling is needed because CarThrowOff disables itself in Awake and in StopAni;
            // PlayAni then places the parts and schedules the return to the pool.
            comp.enabled = true;
            comp.PlayAni(isMakeItem, goodsType);
        }
        else
        {
            MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.CarThrowOff_Effect, go);
        }
    }
    //---------------------------------------------- PartsThrowOff Explosion

    public static void PlayPartsThrowOff(Vector3 playPos, GameInfo.GoodsType type)
    {
        GameObject go = MyReusableGObjManager.SpawnObj(type, playPos, Quaternion.identity);
        CGoodsThorwOff comp = go.GetComponent<CGoodsThorwOff>();
        if (comp)
        {
            comp.enabled = true;
            comp.PlayAni();
        }
        else
        {
            MyReusableGObjManager.UnspawnObj(type, go);
        }
    }
    //---------------------------------------------- particle Explosion

    public static void PlayParticleEffect(GameInfo.GoodsType type, Transform trParant, Vector3 playPos, bool isLocal = true)
    {
        Vector3 pos = playPos;
        // With isLocal, playPos is an offset added to the parent's world position, not rotated or
        // scaled by it. For example, a parent at (0, 0, 50) and an offset of (0, 2, 0) spawn the
        // object at (0, 2, 50).
        if (isLocal)
        {
            pos = trParant.position + playPos;
        }
        GameObject go = MyReusableGObjManager.SpawnObj(type, pos, Quaternion.identity);
        ParticleSystem comp = go.GetComponent<ParticleSystem>();
        if (comp)
        {
            // Parenting after the spawn keeps the world position, and from then on the particles
            // move with trParant.
            go.transform.parent = trParant;
            comp.Play();
        }
        else
        {
            MyReusableGObjManager.UnspawnObj(type, go);
        }
    }
    //---------------------------------------------- Score Explosion

    public static void PlayAddScoreEffect(string str, Transform trParant, Vector3 playPos, bool isLocal = true)
    {
        Vector3 pos = playPos;
        if (isLocal)
        {
            pos = trParant.position + playPos;
        }
        GameObject go = MyReusableGObjManager.SpawnObj(GameInfo.GoodsType.AddScore_Effect, pos, Quaternion.identity);
        Animation comp = go.GetComponent<Animation>();
        if (comp)
        {
            go.transform.parent = trParant;
            // The score object must also carry a UILabel, since only the Animation component is
            // checked.
            go.GetComponent<UILabel>().text = str;
            comp.Play();
        }
        else
        {
            MyReusableGObjManager.UnspawnObj(GameInfo.GoodsType.AddScore_Effect, go);
        }
    }
    //----------------------------------------------
}
