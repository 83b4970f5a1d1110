/*
 * Readies a sphere collider for a player: openChecker keeps the first player given, resizes the
 * collider while it is switched off, and enables the calculator.
 */
using UnityEngine;

[RequireComponent (typeof(SphereCollider))]
[RequireComponent (typeof(RegenerateSystem))]
public class MyCarTractionChecker : MonoBehaviour {
	public SphereCollider myCollider;
	public RegenerateSystem mCalculator;
	public MyPlayer mPlayer;
	public float checkeRadius;

	void Start() {
		if(mCalculator) {
			mCalculator.enabled = true;
		}
	}

	public void openChecker(MyPlayer player) {
		if(mPlayer == null) {
			mPlayer = player;
		}

		// The collider stays off until timeFinishToOpenCollider turns it back on.
		myCollider.enabled = false;
		myCollider.radius = checkeRadius;

		if(mCalculator) {
			mCalculator.enabled = true;
		}
	}

	void timeFinishToOpenCollider() {
		myCollider.enabled = true;
	}

}
