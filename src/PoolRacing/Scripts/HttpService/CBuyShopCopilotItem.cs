/*
 * Holds the string fields of one copilot shop purchase: user, item, copilot key, count, gold and
 * gem.
 */
using UnityEngine;

public class CBuyShopCopilotItem
{
	public string user_id;
	public string id;
	public string Copilotpk;
	public string num;
	public string gold;
	public string gem;
}
