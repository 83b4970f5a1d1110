/*
 * Plays the combo pop-up. The object hides itself at Start. Play reactivates it, sets the fade
 * delay, stops and restarts three animations and writes the combo number. Stop also cancels any
 * pending fade.
 */
using UnityEngine;

public class ComboUIController : MonoBehaviour {

    public Animation HightLight = null;
    public Animation LineLight = null;
    public Animation ComboPic = null;
    public UILabel ComboLabel = null;

    public ComboAnimationEvent ComboAnimationEvent = null;

	// Use this for initialization
	void Start () 
    {
        this.gameObject.SetActive(false);
	}
	
    public void Play(string vNumber, float vTime)
    {
        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }

        // Init runs before Stop; Stop cancels only the scheduled fade, so the newly computed delay
        // is kept.
        this.Init(vTime);

        // Stopping first clears a fade still pending from the previous combo before the clips play
        // again.
        this.Stop();
        this.HightLight.Play();
        this.LineLight.Play();
        this.ComboPic.Play();

        if (this.ComboLabel != null)
        {
            this.ComboLabel.text = vNumber;
        }
    }

    public void  Stop () 
    {
        this.HightLight.Stop();
        this.LineLight.Stop();
        this.ComboPic.Stop();
        this.ComboAnimationEvent.CancelAllTheTimeCalculate();
	}

    public void Init (float vTime) 
    {
        this.ComboAnimationEvent.InitAlphaTime(vTime);
	}
}
