using UnityEngine;

// CompititionResultInterface 发起挑战时的下注面板 (就是 BetModule)
public class BetPanel : BetModule
{
	public void InitDataBetInfo()
	{
		gameObject.SetActive(true);
		InitBetModule();
	}
}
