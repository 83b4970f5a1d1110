/*
 * Sizes a sliced panel background from the screen's aspect, then fits the soft-clip scroll panels
 * and the bottom anchor to that height. The background's localScale.y is the shared value.
 * initSlicedBg sets it, and initClipPanel and initPanel read it, so the order of calls in Awake
 * matters. MyPanelAnimaController also calls initClipPanel again before each show.
 */
using UnityEngine;

public class MyPanelController : MonoBehaviour
{
    public UISprite SlicedPanelBg;
    public UISprite SlicedPanelChildrenBg;
    public UISprite SlicedPanelBarBg;
    public float SlicedPanelBarBgOffsetY;
    public float SlicedPanelChildrenBgOffsetY = 50f;
    public GameObject PanelBottomItemPoivt;
    public UIPanel clipPanel;
    public UIPanel clipChildrenPanel;
    public bool isInitPanelPos;
    private Transform tr;
    public float normalWidth = 640f;
    public float deltaHeight = 406f;
    public float clipPanelPosY = -135f;
    public float offsetSizeY = 218f;
    public float offsetCenterY = 20f;

    private void Awake()
    {
        this.tr = base.transform;
        this.initSlicedBg();
        this.initClipPanel();
        this.initPanel();
    }

    private void initPanel()
    {
        if (this.isInitPanelPos)
        {
            // Raises the panel to y equal to the background height, keeping x and z: a height of
            // 300 puts it at y 300.
            this.tr.localPosition = new Vector3(this.tr.localPosition.x, this.SlicedPanelBg.gameObject.transform.localScale.y, this.tr.localPosition.z);
        }
    }

    public void initClipPanel()
    {
        // Only soft-clipped panels are adjusted. The clip height is the background height minus
        // offsetSizeY, and the clip center is -(half that height minus offsetCenterY). A
        // background of 634 gives a height of 416 and a center of -(208-20) = -188.
        if (this.clipPanel && (this.clipPanel.clipping == UIDrawCall.Clipping.SoftClip))
        {
            this.clipPanel.gameObject.transform.localPosition = new Vector3(this.clipPanel.gameObject.transform.localPosition.x, this.clipPanelPosY, this.clipPanel.gameObject.transform.localPosition.z);
            float num = this.SlicedPanelBg.gameObject.transform.localScale.y - this.offsetSizeY;
            float num2 = -((num / 2f) - this.offsetCenterY);
            this.clipPanel.clipRange = new Vector4(0f, num2, this.clipPanel.clipRange.z, num);
        }
        if (this.clipChildrenPanel && (this.clipChildrenPanel.clipping == UIDrawCall.Clipping.SoftClip))
        {
            // The children panel copies the main clip panel's x, y and clip range, so it reads
            // clipPanel, which must be set as well.
            this.clipChildrenPanel.gameObject.transform.localPosition = new Vector3(this.clipPanel.gameObject.transform.localPosition.x, this.clipPanel.gameObject.transform.localPosition.y, this.clipChildrenPanel.gameObject.transform.localPosition.z);
            this.clipChildrenPanel.clipRange = this.clipPanel.clipRange;
        }
        if (this.PanelBottomItemPoivt)
        {
            // The bottom pivot goes to the sprite's outer height minus the stretched height, which
            // is negative once the background is taller than its sprite.
            this.PanelBottomItemPoivt.transform.localPosition = new Vector3(this.PanelBottomItemPoivt.transform.localPosition.x, (float) (this.SlicedPanelBg.GetAtlasSprite().outer.height - this.SlicedPanelBg.gameObject.transform.localScale.y), this.PanelBottomItemPoivt.transform.localPosition.z);
        }
    }

    public void ChangeClipPanel()
    {
    }

    private void initSlicedBg()
    {
        // Converts the screen height into UI units at a fixed width of normalWidth, then subtracts
        // deltaHeight. At 640x1136 this gives 1136-406 = 730. At 1080x1920 it gives about
        // 1137.8-406 = 731.8.
        float num = ((this.normalWidth / ((float) Screen.width)) * Screen.height) - this.deltaHeight;
        this.SlicedPanelBg.gameObject.transform.localScale = new Vector3(this.SlicedPanelBg.gameObject.transform.localScale.x, num, this.SlicedPanelBg.gameObject.transform.localScale.z);
        if (this.SlicedPanelChildrenBg)
        {
            // The child and bar backgrounds are shortened from that height by their own offsets.
            this.SlicedPanelChildrenBg.gameObject.transform.localScale = new Vector3(this.SlicedPanelChildrenBg.gameObject.transform.localScale.x, num - this.SlicedPanelChildrenBgOffsetY, this.SlicedPanelChildrenBg.gameObject.transform.localScale.z);
        }
        if (this.SlicedPanelBarBg)
        {
            this.SlicedPanelBarBg.gameObject.transform.localScale = new Vector3(this.SlicedPanelBarBg.gameObject.transform.localScale.x, num - this.SlicedPanelBarBgOffsetY, this.SlicedPanelBarBg.gameObject.transform.localScale.z);
        }
    }
}
