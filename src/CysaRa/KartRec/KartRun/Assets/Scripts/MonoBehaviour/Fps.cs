/*
 * Counts frames and, once more than updateInterval (one second) of unscaled real time has passed,
 * divides the count by the elapsed time, shows the rate with two decimals on the sibling UILabel
 * and restarts counting.
 */
using UnityEngine;

public class Fps : MonoBehaviour {
	
	private float _fps;
	private float updateInterval = 1F;
    private float lastInterval; 	// Last interval end time
    private int frames = 0; 		// Frames over current interval
	
	private UILabel _uiLabel;
	
	
	void Awake(){
		_uiLabel = gameObject.GetComponent<UILabel>();
	}
	void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
	
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval) 
        {
            _fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;

            _uiLabel.text = _fps.ToString("f2") + "FPS\n";
        }
    }
}
