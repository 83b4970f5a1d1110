// 我的挑战Item的状态
public enum MyChallengeItemType
{
	/// <summary>
	/// The implicit values run from 0 for Close to 4 for JoinerContinue.
	/// </summary>
	Close,
	Finish,
	Wait,
	CreaterContinue,
	JoinerContinue
}
