/*
 * Runs a throw sequence for a vehicle. Init resets both doors and every child of goodsParant, then
 * starts the throwGoods coroutine, which opens the doors, swings them while releasing GoodsMove
 * items one after another, and closes them again. Awake collects the GoodsMove children once, and
 * the coroutine cycles through that list from a random start. The public flags start, ThrowOver
 * and matchPlayerSpeed expose the state, and EndThrow stops the coroutine by name at any point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyThrowGoodsCar : MonoBehaviour
{
    public Transform leftDoor;
    public Transform rightDoor;
    public Transform goodsParant;

    public float throwTime = 3f;            //投掷间隔。
    public float openDoorTime = 1f;
    public float closeDoorTime = 1f;
    public bool start;
    public bool matchPlayerSpeed;
    public List<GoodsMove> arrGoodsList = new List<GoodsMove>();

    public bool ThrowOver;

    private int index;
    private int throwTimes;
    private int m_nDoorStatus;

    void Awake()
    {
        Transform arrChildList = goodsParant.GetComponent<Transform>();

        foreach (Transform child in arrChildList)
        {
            GoodsMove goodMove = child.gameObject.GetComponent<GoodsMove>();
            if (goodMove)
            {
                arrGoodsList.Add(goodMove);
            }
        }
    }

    public void Init()
    {
        start = true;
        ThrowOver = false;
        matchPlayerSpeed = true;

        // A random item is thrown first; after that the list is walked in order and wraps around.
        index = Random.Range(0, arrGoodsList.Count);
        // Three throws; with throwTime 3 the throw phase lasts (3 - 1) * 3 = 6 seconds.
        throwTimes = 3;
        Hide();
        // Started by name so that EndThrow can stop it with StopCoroutine("throwGoods").
        StartCoroutine("throwGoods");
    }


    public void Hide()
    {
        leftDoor.localRotation = Quaternion.identity;
        rightDoor.localRotation = Quaternion.identity;

        Transform arrChildList = goodsParant.GetComponent<Transform>();
        foreach (Transform child in arrChildList)
        {
            // Every child, with or without GoodsMove, is put back at the parent's origin and
            // hidden until thrown.
            child.localPosition = Vector3.zero;
            child.localRotation = Quaternion.identity;
            child.gameObject.SetActive(false);
        }
    }

    public void EndThrow()
    {
        start = false;
        ThrowOver = true;
        matchPlayerSpeed = false;
        leftDoor.localRotation = Quaternion.identity;
        rightDoor.localRotation = Quaternion.identity;
        StopCoroutine("throwGoods");
    }

    IEnumerator throwGoods()
    {
        float time = Time.time;         //时间基数。
        float passTime = 0;             //经过时间。
        float roateAngle = 0;           //门前后转动的角度。
        float changeAngleSpeed = 1f;    //转动速度。
        float nextThrowTime = 0;        //下一次的投掷时间。

        // Throws fall at passTime 0, throwTime, 2 * throwTime and so on. The phase ends at
        // (throwTimes - 1) * throwTime, so the last throw lands on the same frame that ends it.
        float throwToatlTime = (throwTimes - 1) * throwTime;
        int step = 0;                   //步骤。

        while (true)
        {
            if (MyGame.isGameEnding())
                break;

            // Step 3 is the end state: ThrowOver is set and the doors are reset every frame until
            // the game ends or EndThrow stops the coroutine.
            if (step == 3)
            {
                ThrowOver = true;
                leftDoor.localRotation = Quaternion.identity;
                rightDoor.localRotation = Quaternion.identity;
                yield return 0;
            }
            // matchPlayerSpeed stays true only while the doors are opening.
            if (matchPlayerSpeed && step > 0)
            {
                matchPlayerSpeed = false;
            }
            switch (step)
            {
                case 0:    // 打开门。
                    passTime = Time.time - time;
                    // Over openDoorTime the left door turns from 0 to 90 degrees and the right
                    // door from 360 to 270.
                    roateAngle = 90 * Mathf.Clamp01(passTime / openDoorTime);
                    leftDoor.localRotation = Quaternion.Euler(new Vector3(0, roateAngle, 0));
                    rightDoor.localRotation = Quaternion.Euler(new Vector3(0, 360 - roateAngle, 0));
                    if (passTime >= openDoorTime)
                    {
                        time = Time.time;
                        step++;
                        roateAngle = 0;
                    }
                    break;
                case 1:     // 投掷。
                    passTime = Time.time - time;
                    // The angle moves by 1 per frame between -20 and 20, so the swing speed
                    // depends on frame rate; the doors swing around 80 and 260 degrees.
                    roateAngle += changeAngleSpeed;
                    if (roateAngle >= 20 || roateAngle <= -20)
                    {
                        changeAngleSpeed = -1 * changeAngleSpeed;
                    }
                    leftDoor.localRotation = Quaternion.Euler(new Vector3(0, 80 + roateAngle, 0));
                    rightDoor.localRotation = Quaternion.Euler(new Vector3(0, 260 + roateAngle, 0));

                    if (passTime > nextThrowTime)
                    {
                        nextThrowTime += throwTime;
                        // The item is reset, starts at height 0 at this vehicle's x, and is shown.
                        arrGoodsList[index].InitValue();
                        arrGoodsList[index].high = 0;
                        arrGoodsList[index].vctStart = new Vector3(transform.position.x, 0, 0);
                        arrGoodsList[index].gameObject.SetActive(true);
                        index = (index + 1) % arrGoodsList.Count;
                    }
                    if (passTime >= throwToatlTime)
                    {
                        time = Time.time;
                        step++;
                    }
                    break;
                case 2:     // 关门。
                    passTime = Time.time - time;
                    roateAngle = 90 * Mathf.Clamp01(passTime / openDoorTime);
                    leftDoor.localRotation = Quaternion.Euler(new Vector3(0, 90 - roateAngle, 0));
                    rightDoor.localRotation = Quaternion.Euler(new Vector3(0, 270 + roateAngle, 0));
                    if (passTime >= closeDoorTime)
                    {
                        time = Time.time;
                        step++;
                    }
                    break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
