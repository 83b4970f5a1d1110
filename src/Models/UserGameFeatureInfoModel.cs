/*
 * Result of checkUserOpenFeature: state 0 below the level threshold, otherwise 1.
 */
using UnityEngine;

public class UserGameFeatureInfoModel {

	public int state;
	public string msg;
	public UserGameFeatureInfoModel ()
	{
	}
}
