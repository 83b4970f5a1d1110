/*
 * Sends analytics events through Umeng's GA.Event, each with a fixed event name and a single label
 * string.
 */
using UnityEngine;
using Umeng;

//统计 (友盟): 各个事件交给 Umeng
public class StatisticalManager {

	public enum SendOpenPanelEventMode {
		copilot,
		prop,
		gold,
		gem,
		rally,
		compitition,
	}

	public static void SendOpenPanelEvent(SendOpenPanelEventMode mode) {
		// The label is the enum member's name, for example 'gold'.
		GA.Event("OpenPanel", mode.ToString());
	}

	public static void SendBuyCarEvent(string carPk, string carName) {
		// Two values are joined with '|' into one label, because each event carries a single label
		// string.
		GA.Event("BuyCar", carPk + "|" + carName);
	}

	public static void SendBuyCopilotEvent(string copilotName) {
		GA.Event("BuyCopilot", copilotName);
	}

	public static void SendBuyTiliEvent(string tiliName) {
		GA.Event("BuyTili", tiliName);
	}

	public static void SendEnterFubenEvent(string fuben) {
		GA.Event("EnterFuben", fuben);
	}

	public static void SendLostFubenEvent(string fuben) {
		GA.Event("LostFuben", fuben);
	}

	public static void SendUpdateCarLevelEvent(string carName, string level) {
		GA.Event("UpdateCarLevel", carName + "|" + level);
	}
}
