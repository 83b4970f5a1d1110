/*
 * Shows a rally tip message with a show clip, holds it for a set time, then plays a hide clip.
 * showTips sets the text and starts the show clip. showAnimFinish2Do starts the hold timer, which
 * Update counts against playT before playing the hide clip. hideAnimFinish2Do clears the flags so
 * the next tip can replace the text.
 */
using UnityEngine;

public class MyUIRallyTipsController : MonoBehaviour
{
    public Animation animConp;
    public UISprite bg;
    public UILabel msg;

    private bool isPlaying = false;
    private float delayT = 0;
    private bool isPlayHide = false;
    /// <summary>
    /// While true, showTips keeps the current message and timing; only hideAnimFinish2Do clears it.
    /// </summary>
    private bool isPlayOnce = false;
    private float playT = 2;

    private void setIsPlayOnce(bool b)
    {
        if (isPlayOnce)
        {
            return;
        }
        isPlayOnce = b;
    }

    public void showTips(string msgStr, float displayTime = 0, bool isOnce = true)
    {
        if (!isPlayOnce)
        {
            setIsPlayOnce(isOnce);
            msg.text = msgStr;
            delayT = 0;
            playT = displayTime;
            if (displayTime <= 0)
            {
                playT = 2;
            }
        }
        if (!isPlaying)
        {
            isPlaying = true;
            playShowAnim();
        }
    }

    public void hideTips()
    {
        if (isPlaying)
        {
            // Blocks new messages until the hide clip finishes. Clearing isPlayHide stops Update
            // from playing the hide clip a second time.
            isPlayOnce = true;
            isPlayHide = false;
            playHideAnim();
        }
    }

    private void playShowAnim()
    {
        animConp["UI_Game_RallyTipsShowAnimClip"].speed = 0.5f;
        animConp.Play("UI_Game_RallyTipsShowAnimClip");
    }

    private void playHideAnim()
    {
        animConp["UI_Game_RallyTipsHideAnimClip"].speed = 0.5f;
        animConp.Play("UI_Game_RallyTipsHideAnimClip");
    }

    private void showAnimFinish2Do()
    {
        isPlayHide = true;
        delayT = 0;
    }

    private void hideAnimFinish2Do()
    {
        isPlaying = false;
        isPlayOnce = false;
    }

    void Update()
    {
        if (isPlayHide)
        {
            delayT += Time.deltaTime;
            if (delayT >= playT)
            {
                playHideAnim();
                isPlayHide = false;
            }
        }
    }
}
