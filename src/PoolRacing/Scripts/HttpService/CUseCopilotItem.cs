/*
 * Holds three string identifiers, for a user, a car and a copilot.
 */
using UnityEngine;

public class CUseCopilotItem
{
	/************** 用户ID ***************/
	public string userId;
	/************** 气泡id ***************/
	public string carId;
	/************** 报告长官 ***************/
	public string copilotId;
}
