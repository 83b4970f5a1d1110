/*
 * Shows a timed panel offering one or two of the player's rally items, with a bar that empties
 * over the given time. show picks the items the player actually has: one item is centred on a
 * narrow background, and two sit side by side on a wide one. Tapping an item calls
 * setItemNumByType for it with 1 and runs that side's one-shot callback. It then either hides the
 * panel or re-centres the remaining icon. If the bar empties first, the finish callback runs and
 * the panel hides.
 */
using UnityEngine;

public class MyUIGameUserItemController : MonoBehaviour
{

    public UISprite bg;
    public UISlider timeProgress;
    public UISprite iconLeft;
    public UISprite iconRight;

    public MyTools.btnActionDelegate onLeftItemOnClickEvent;
    public MyTools.btnActionDelegate onRightItemOnClickEvent;
    public MyTools.MyDelegateVoidVoid onTimeProgressFinish2DoEvent;

    /// <summary>
    /// The types behind the left and right icons; the click handlers pass them to setItemNumByType.
    /// </summary>
    private GameInfo.GoodsType _leftItemType;
    private GameInfo.GoodsType _rightItemType;

    private bool bCountDown = false;
    private float fCountDownTime = 0;
    private float fShowTime=3;

    void LateUpdate()
    {
        // Paused frames, where deltaTime is 0, do not advance the countdown.
        if (Time.deltaTime == 0) { return; }
        countDownToSetTimeProgress();
    }

    private void setCountDownParam(bool isCountDown,float showTime,float countDownTime,float tpValue)
    {
        bCountDown = isCountDown;
        fCountDownTime = countDownTime;
        fShowTime = showTime;
        timeProgress.sliderValue = tpValue;
    }

    private void countDownToSetTimeProgress()
    {
        if (!bCountDown)
        {
            return;
        }
        fCountDownTime += Time.deltaTime;
        // Each frame takes deltaTime / fShowTime off a full bar; with 2 seconds at 50 frames a
        // second that is 0.01 per frame, reaching 0 after 100 frames.
        float sh = 1 / (fShowTime / Time.deltaTime);
        timeProgress.sliderValue -= sh;
        if (fCountDownTime >= fShowTime)
        {
            onTimeProgressFinish2Do();
        }
    }

    /// <summary>
    /// The single-item form. It returns false and shows nothing when the player lacks the item.
    /// </summary>
    public bool show(GameInfo.GoodsType itemType, float sTime)
    {
        if (AppUserDataManager.curUserRallyItemList().checkItemInList(itemType))
        {
            _leftItemType = itemType;
            showOneItem(itemType, sTime, iconLeft, iconRight);
            return true;
        }
        Debug.Log("item no in userItemList or item count is 0");
        return false;
    }

    /// <summary>
    /// Narrows the background to 160, hides the other icon and centres this one at x 0. A type with
    /// no sprite name keeps whatever sprite the icon had before.
    /// </summary>
    private void showOneItem(GameInfo.GoodsType itemType, float sTime,UISprite showIcon,UISprite hideIcon)
    {
        bg.transform.localScale = new Vector3(160, bg.transform.localScale.y, bg.transform.localScale.z);
        hideIcon.gameObject.SetActive(false);
        showIcon.gameObject.SetActive(true);
        showIcon.transform.localPosition = new Vector3(0, showIcon.transform.localPosition.y, showIcon.transform.localPosition.z);
        if (getIconSpriteNameByType(itemType) != string.Empty)
        {
            showIcon.spriteName = getIconSpriteNameByType(itemType);
            showIcon.MakePixelPerfect();
        }
        setCountDownParam(true, sTime, 0, 1);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Both stored types are updated even when nothing is shown. When only the right item is owned,
    /// it is shown alone in the right icon, which is why onRightItemOnClick still uses
    /// _rightItemType.
    /// </summary>
    public bool show(GameInfo.GoodsType leftItemType, GameInfo.GoodsType rightItemType, float sTime)
    {
        _leftItemType = leftItemType;
        _rightItemType = rightItemType;
        bool leftItemIsCanUse = false;
        bool rightItemIsCanUse = false;

        if (AppUserDataManager.curUserRallyItemList().checkItemInList(leftItemType))
        {
            leftItemIsCanUse = true;
        }
        if (AppUserDataManager.curUserRallyItemList().checkItemInList(rightItemType))
        {
            rightItemIsCanUse = true;
        }

        if (leftItemIsCanUse && rightItemIsCanUse)
        {
            // Two items use a 280-wide background, with the icons at -65 and 65.
            bg.transform.localScale = new Vector3(280, bg.transform.localScale.y, bg.transform.localScale.z);
            iconLeft.gameObject.SetActive(true);
            iconRight.gameObject.SetActive(true);
            iconLeft.transform.localPosition = new Vector3(-65, iconLeft.transform.localPosition.y, iconLeft.transform.localPosition.z);
            iconRight.transform.localPosition = new Vector3(65, iconRight.transform.localPosition.y, iconRight.transform.localPosition.z);

            if (getIconSpriteNameByType(leftItemType) != string.Empty)
            {
                iconLeft.spriteName = getIconSpriteNameByType(leftItemType);
                iconLeft.MakePixelPerfect();
            }
            if (getIconSpriteNameByType(rightItemType) != string.Empty)
            {
                iconRight.spriteName = getIconSpriteNameByType(rightItemType);
                iconRight.MakePixelPerfect();
            }

            setCountDownParam(true, sTime, 0, 1);
            this.gameObject.SetActive(true);
            return true;
        }
        else if (leftItemIsCanUse && (!rightItemIsCanUse))
        {
            showOneItem(leftItemType, sTime, iconLeft, iconRight);
            return true;
        }
        else if (rightItemIsCanUse && (!leftItemIsCanUse))
        {
            showOneItem(rightItemType, sTime, iconRight, iconLeft);
            return true;
        }
        Debug.Log("item no in userItemList or item count is 0");
        return false;
    }

    private string getIconSpriteNameByType(GameInfo.GoodsType t)
    {
        string s = string.Empty;
        switch (t)
        {
            case GameInfo.GoodsType.ProtectShield:
                s = "itemShiled";
                break;
            case GameInfo.GoodsType.ItemStartboots:
                s = "itemStartboots";
                break;
            case GameInfo.GoodsType.ItemAddgasoline:
                s = "itemAddgasoline";
                break;
            default:
                s = string.Empty;
                break;
        }
        return s;
    }

    /// <summary>
    /// Resets the countdown and clears the finish callback before deactivating, so no stale timer
    /// or callback carries into a later show. The click callbacks are not cleared here.
    /// </summary>
    public void hide()
    {
        setCountDownParam(false, 0, 0, 0);
        onTimeProgressFinish2DoEvent = null;
        this.gameObject.SetActive(false);
    }

    private void onTimeProgressFinish2Do()
    {
        if (onTimeProgressFinish2DoEvent != null)
        {
            onTimeProgressFinish2DoEvent();
        }
        hide();
    }

    /// <summary>
    /// If the other icon is already hidden, this was the last item, so the panel hides. Otherwise
    /// only the tapped icon hides and the remaining one is centred on the narrow background while
    /// the countdown keeps running. The callback is cleared after its first call.
    /// </summary>
    private void onLeftItemOnClick(GameObject obj)
    {
        AppUserDataManager.curUserRallyItemList().setItemNumByType(_leftItemType, 1);
        if (!iconRight.gameObject.activeSelf)
        {
            hide();
        }
        else
        {
            obj.gameObject.SetActive(false);
            bg.transform.localScale = new Vector3(160, bg.transform.localScale.y, bg.transform.localScale.z);
            iconRight.transform.localPosition = new Vector3(0, iconRight.transform.localPosition.y, iconRight.transform.localPosition.z);
        }
        if (onLeftItemOnClickEvent != null)
        {
            onLeftItemOnClickEvent();
            onLeftItemOnClickEvent = null;
        }
    }

    /// <summary>
    /// Mirror of onLeftItemOnClick for the right icon.
    /// </summary>
    private void onRightItemOnClick(GameObject obj)
    {
        AppUserDataManager.curUserRallyItemList().setItemNumByType(_rightItemType, 1);
        if (!iconLeft.gameObject.activeSelf)
        {
            hide();
        }
        else
        {
            obj.gameObject.SetActive(false);
            bg.transform.localScale = new Vector3(160, bg.transform.localScale.y, bg.transform.localScale.z);
            iconLeft.transform.localPosition = new Vector3(0, iconLeft.transform.localPosition.y, iconLeft.transform.localPosition.z);
        }
        if (onRightItemOnClickEvent != null)
        {
            onRightItemOnClickEvent();
            onRightItemOnClickEvent = null;
        }
    }
}
