/*
 * Expands and collapses a clipped NGUI list. Start records the collapsed clip range, panel
 * position and background width, and each item click toggles between a fixed expanded layout and
 * those recorded values.
 */
using UnityEngine;

public class MyUIDropDownPanel : MonoBehaviour
{
    public UIPanel draggablePanel;

    public GameObject grid;

    public UISprite bg;

    private Vector4 curPanelRange;
    private Vector3 curPanelPos;
    private float curBgScaleX;
    private bool isShow = false;

	void Start () {
        curPanelRange = this.draggablePanel.clipRange;
        curPanelPos = this.draggablePanel.transform.localPosition;
        curBgScaleX = this.bg.transform.localScale.x;
	}

    private void dropDownListItemOnClick(GameObject obj)
    {
        displayDropDownList();
    }

    private void displayDropDownList()
    {
        this.isShow = this.isShow ? false : true;
        if (this.isShow)
        {
            // The expanded view keeps the clip's x and width, sets its centre y to -100 and its
            // height to 200, widens the background to 245 and asks the draggable panel to
            // reposition its clipping.
            Vector4 newVec = new Vector4(this.draggablePanel.clipRange.x, -100, this.draggablePanel.clipRange.z, 200);
            this.draggablePanel.clipRange = newVec;
            this.bg.transform.localScale = new Vector3(245, this.bg.transform.localScale.y, this.bg.transform.localScale.z);
            this.draggablePanel.GetComponent<UIDraggablePanel>().repositionClipping = true;
        }
        else {
            // Collapsing restores all three recorded values, including the panel position, which
            // scrolling may have moved.
            this.bg.transform.localScale = new Vector3(this.curBgScaleX, this.bg.transform.localScale.y, this.bg.transform.localScale.z);
            this.draggablePanel.transform.localPosition = this.curPanelPos;
            this.draggablePanel.clipRange = this.curPanelRange;
        }
    }
}
