/*
 * Averages frames per second over windows of roughly one second of real time.
 */
using UnityEngine;

public class MyFPS : MonoBehaviour {
	private float _fps;

	private float lastInterval;
	private int frames;
	private float updateInterval = 1f;

	void Start() {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	public float getFps() {
		// Each call counts as one frame, so call this once per frame; for example, 61 calls over
		// 1.02 s yield about 59.8.
		frames++;
		float timeNow = Time.realtimeSinceStartup;
		if(timeNow > lastInterval + updateInterval) {
			this._fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}

		return _fps;
	}
}
