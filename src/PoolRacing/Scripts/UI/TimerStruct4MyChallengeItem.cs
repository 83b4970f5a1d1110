/*
 * Holds a timer's length, its step and the label that shows it. The constructor sets the length to
 * 5 * 60 = 300 and the step to 1.
 */
using UnityEngine;



public class TimerStruct4MyChallengeItem
{
    public float            TimeLength;
    public float            TimeStep;
    public UILabel          CalculateTimeString;

    public TimerStruct4MyChallengeItem()
    { 
        this.TimeLength = 5 * 60;
        this.TimeStep = 1;
    }
}
