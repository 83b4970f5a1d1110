/*
 * Shows the copilot head on a button. With no copilot, it hides the head, shows an add placeholder
 * and plays the attached animation. Otherwise, it stops that animation, picks a frame sprite from
 * the copilot's color code, and falls back to default sprites whenever the atlas lacks the named
 * one.
 */
using UnityEngine;

public class MyMenuCopilotShowBtnController : MonoBehaviour
{
    //头像
    public UISprite headFg;
    public GameObject headPovit;
    public GameObject headbottomPovit;
    public UISprite headBg;

    //没有副驾驶时
    public GameObject bodyPovit;
    public GameObject hlPovit;


    public void updateHead(CopilotInfoModel copilotInfo)
    {
        // headbottomPovit and hlPovit are not checked here, yet both are toggled below, so they
        // must be assigned.
        if (!headFg || !headPovit || !headBg)
        {
            Debug.LogWarning("MyMenuCopilotShowBtnController null obj!!!");
            return;
        }

        if (copilotInfo == null)
        {
            Debug.LogWarning("show copilot btn copilotInfo is null!!!");
            headPovit.SetActive(false);
			headbottomPovit.SetActive(false);
            headBg.spriteName = "icon_addgirl";
            hlPovit.SetActive(true);
            animation.Play();
            headBg.MakePixelPerfect();
            return;
        }

        //headPovit
        hlPovit.SetActive(false);
        animation.Stop();
        headPovit.SetActive(true);
		headbottomPovit.SetActive(true);
        switch (copilotInfo.color)
        {
            case 1:
                headBg.spriteName = "frame_Sgirl_Y";
                break;
            case 2:
                headBg.spriteName = "frame_Sgirl_B";
                break;
            case 3:
                headBg.spriteName = "frame_Sgirl_G";
                break;
            case 4:
                headBg.spriteName = "frame_Sgirl_P";
                break;
            default:
                break;

        }
        // A color outside 1–4 keeps whatever spriteName headBg already had. If that name, or the
        // chosen one, is missing from the atlas, the blue frame is used.
        if (headBg.GetAtlasSprite() == null)
        {
            headBg.spriteName = "frame_Sgirl_B";
        }

        // copilotInfo.head is used as a sprite name; a name absent from the atlas falls back to
        // "Character_01".
        headFg.spriteName = copilotInfo.head;
        if (headFg.GetAtlasSprite() == null)
        {
            headFg.spriteName = "Character_01";
        }
        headFg.MakePixelPerfect();
        headBg.MakePixelPerfect();
    }
}
